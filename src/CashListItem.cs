/*
 * Fills one crystal-shop row with a package's count, price and bonus, and keeps the bonus badge in
 * step with a crystal-sale event. SetData stores the package and its slot index, then forces a
 * bonus redraw. FixedUpdate re-checks every step but redraws only when the event bonus changes.
 * The buy button shows a notice instead of buying while IsBillingTargetLebi holds and a
 * BAN_LEBI_BILLING schedule is running. Otherwise it hands the package to the shop confirmation
 * box.
 */
using UnityEngine;
using System;

public class CashListItem : MonoBehaviour
{
    public UILabel m_CntLabel;
    public UISprite m_CashIcon;
    public UILabel m_CostLabel;
    public Transform m_ParentBonus;
    public FlashColorEffect m_BonusFlashEff;
    public UILabel m_DimensionStoneCntLabel;

    int m_Idx;
    BasicCash m_Info;
    /// <summary>
    /// Last event bonus drawn, compared each step to skip redundant label updates.
    /// </summary>
    uint m_EventBonus;

    public void SetData(BasicCash data, int idx)
    {
        m_Idx = idx;
        m_Info = data;

        m_CntLabel.text = data.stone.ToString();
        m_CostLabel.text = UIUtil.GetPriceText(data.id);

        if (m_DimensionStoneCntLabel != null)
        {
            UIUtil.SetDimensionStoneCnt(data.stone + data.bonus, m_DimensionStoneCntLabel);
        }

        UpdateBonus(true);
    }

    void FixedUpdate()
    {
        UpdateBonus(false);
    }

    public void UpdateBonus(bool bForce)
    {
        // Rows never given data through SetData stay untouched.
        if (m_Info == null)
        {
            return;
        }

        uint eventAdd = 0;

        EventDate eventInfo = SingletonBehaviour<PlayerAssetManager>.Instance.GetEventDateInfo(eSCHEDULE.SALE_CRYSTAL);
        if (eventInfo != null)
        {
            // Server time is estimated by adding the stored server time offset to the local clock.
            DateTime serverTime = DateTime.Now.AddSeconds(SingletonBehaviour<NetworkManager>.Instance.m_ServerTimeSpan.TotalSeconds);
            if (SpecialScheduleItem.IsValidDate(eventInfo.StartTime, eventInfo.EndTime, serverTime))
            {
                // The event's param list is indexed by this row's slot, so row i receives the i-th
                // event bonus.
                eventAdd = (uint)eventInfo.EventDateInfo.param[m_Idx];
            }
        }

        if (!bForce && eventAdd == m_EventBonus)
        {
            return;
        }
        m_EventBonus = eventAdd;

        // If both the base bonus and the event bonus are zero, the badge is hidden. With a base of
        // 5 and an event bonus of 3, the label argument is "5+3"; with no base it is "+3", and in
        // both cases the badge flashes. With no event bonus, only the base number shows and
        // flashing stops.
        bool valid = (m_Info.bonus + eventAdd > 0);
        m_ParentBonus.gameObject.SetActive(valid);
        if (valid)
        {
            UILabel label = m_ParentBonus.Find("LabelAdd1").GetComponent<UILabel>();
            if (eventAdd > 0)
            {
                string addStr = m_Info.bonus > 0 ? string.Format("{0}+{1}", m_Info.bonus, eventAdd) : string.Format("+{0}", eventAdd);
                label.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_cashshop_chrono_add_2"), addStr);
                m_BonusFlashEff.StartFlash();
            }
            else
            {
                label.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_cashshop_chrono_add_2"), m_Info.bonus);
                m_BonusFlashEff.Stop();
            }
        }
    }

    void OnClickBuyBtn()
    {
        // lebi 일 경우, 상점 구입 불가능 (ban_lebi_billing)
        if (SingletonBehaviour<C2SInAppPurchaseManager>.Instance.IsBillingTargetLebi
            && SingletonBehaviour<PlayerAssetManager>.Instance.IsIngEventSchedule(eSCHEDULE.BAN_LEBI_BILLING, SingletonBehaviour<NetworkManager>.Instance.GetNowServerTime()))
        {
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_ch_skin_notice", "ui_crystal_zh_cn_error");
            return;
        }

        MsgBoxManager.Instance.MsgBoxYN_Shop.OpenBuyCash(m_Info);
    }
}
