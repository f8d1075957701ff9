/*
 * Shop row for renaming the player nickname or the club. It hides or disables buying when there is
 * no name, or when a club member is not the leader; a disabled virtual collider then takes the
 * click and explains why. A cooldown from the player's event schedule keeps buying locked, and
 * FixedUpdate polls the progress bar until it fills and unlocks the button.
 */
using System;
using UnityEngine;

     public class FunctionListItem_ChangeName : FunctionListItem
     {
		/// <summary>
		/// 604800 seconds, or 7 days; the club cooldown is four times that, 28 days.
		/// </summary>
		public const uint NickNameChangeCooTimeSec = 60 * 60 * 24 * 7;
		public const uint ClubNameChangeCooTimeSec = 60 * 60 * 24 * 7 * 4;
		
         public eNameCategory m_Type;
         public GameObject m_NameObj;
         public UILabel m_NameLabel;
         public Collider m_VirtualBuyBtnCol;
         public GameObject m_RemainTimeObj;
         public UISlider m_RemainTimeProgressBar;
         public UILabel m_RemainTimeLabel;
         private DateTime m_EndTime = DateTime.MaxValue;
 
         public override int Cost { get { return (m_Type == eNameCategory.NICKNAME) ? MsgBoxYN_ChangeName.NickNameChangeCost : MsgBoxYN_ChangeName.ClubNameChangeCost; } }
         private uint CoolTimeSec { get { return (uint)((m_Type == eNameCategory.NICKNAME) ? NickNameChangeCooTimeSec : ClubNameChangeCooTimeSec); } }
 
         public override void Init()
         {
             // The virtual collider stays off unless a locked club case below turns it on.
             if (m_VirtualBuyBtnCol != null) { m_VirtualBuyBtnCol.enabled = false; }
 
             string name = (m_Type == eNameCategory.NICKNAME) ? SingletonBehaviour<PlayerAssetManager>.Instance.NickName : Singleton<ClubManager>.Instance.GetClubName();
 
                 // With no name the row is locked; for clubs the virtual collider then handles the
                 // tap.
                 if (string.IsNullOrEmpty(name))
                 {
                     m_NameObj.SetActive(false);
                     m_RemainTimeObj.SetActive(false);
                     SetEnableBuyBtn(false);
                     if((m_Type == eNameCategory.CLUBNAME) && (m_VirtualBuyBtnCol != null))
                     {
                         m_VirtualBuyBtnCol.enabled = true;
                     }
                     return;
                 }
 
             m_NameObj.SetActive(true);
             m_NameLabel.text = name;
 
             // Only the club leader may rename the club, so other members get a locked row.
             if ((m_Type == eNameCategory.CLUBNAME) && (!(Singleton<ClubManager>.Instance.IsClubLeader())))
             {
                 m_RemainTimeObj.SetActive(false);
                 SetEnableBuyBtn(false);
                 if (m_VirtualBuyBtnCol != null)
                 {
                     m_VirtualBuyBtnCol.enabled = true;
                 }
                 return;
             }
 
             EventDate eventInfo = SingletonBehaviour<PlayerAssetManager>.Instance.GetEventDateInfo((m_Type == eNameCategory.NICKNAME) ? eSCHEDULE.CHANGE_NICKNAME_COOLTIME : eSCHEDULE.CHANGE_CLUBNAME_COOLTIME);
             // No schedule entry means no cooldown, so buying is allowed at once.
             if (eventInfo == null)
             {
                 m_EndTime = DateTime.MaxValue;
                 m_RemainTimeObj.SetActive(false);
                 SetEnableBuyBtn(true);
             }
             else
             {
                 m_EndTime = eventInfo.EndTime;
                 m_RemainTimeObj.SetActive(true);
                 // Buying stays locked while the cooldown has not run out.
                 if (false == UpdateEndTime()) { SetEnableBuyBtn(false); }
             }
         }
 
         private void SetEnableBuyBtn(bool bEnable)
         {
             if (bEnable)
             {
                 ResetCostLabel();
             }
             else
             {
                 // A locked button replaces the price with the text for
                 // ui_inapp_break_purchase_title.
                 m_CostLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_inapp_break_purchase_title");
             }
 
             m_BuyBtn.SetEnableWithLabel(bEnable);
         }
 
         private bool UpdateEndTime()
         {
             UIUtil.SetRemainTime(m_RemainTimeProgressBar, m_EndTime, CoolTimeSec, false);
             m_RemainTimeLabel.text = UIUtil.ConvertToRemainTime(m_EndTime, "ui_store_left_days", "ui_store_left_ours", "ui_store_left_mins");
             // The bar reaching 1.0 marks the end of the cooldown, which hides the timer and
             // unlocks buying.
             if (1.0f <= m_RemainTimeProgressBar.sliderValue)
             {
                 m_RemainTimeObj.SetActive(false);
                 SetEnableBuyBtn(true);
 
                 return true;
             }
 
             return false;
         }
 
         private void FixedUpdate()
         {
             // Polls only while the timer is visible, so polling stops once the cooldown ends.
             if (m_RemainTimeObj.activeSelf) { UpdateEndTime(); }
         }
 
         protected override void OnClickBuyBtn()
         {
             MsgBoxManager.Instance.MsgBoxChangeName.Open(m_Type);
         }
 
         private void OnClickVirtualBuyBtn()
         {
             if (MsgBoxManager.Instance != null)
             {
                 // A player already in a club gets an error notice; one without a club goes to the
                 // rename dialog.
                 if (Singleton<ClubManager>.Instance.IsMyClubExist)
                 {
                     MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_cashshop_change_clubname_title", "ui_cashshop_change_clubname_error2");
                 }
                 else
                 {
                     MsgBoxManager.Instance.MsgBoxChangeName.Open(m_Type);
                 }
             }
         }
     }
