/*
 * Shows a one-time welcome reward popup to new players. OnEnable registers the popup with the
 * back-button manager and finds the first WelcomeGiftDB entry whose date range contains the server
 * time. It fills four notice items from that entry, marks the reward as seen in PlayerPrefs, and
 * queues itself with MainDirectShowPopupManager. IsValidShow decides beforehand whether the popup
 * may appear, checking tutorial state, home level and the saved flag.
 */
using System;
using System.Globalization;
using UnityEngine;
using System.Collections.Generic;

public class NewuserRewardNoticePopup : MonoBehaviour
{
    /// <summary>
    /// Key format for the PlayerPrefs flag; the user handle fills {0}, so each account on a device
    /// gets its own flag.
    /// </summary>
    private const string c_strSaveNewuser = "NewuserRewardNotice{0}";

    // ÀüÀåÇÏ±â
    public List<NewuserRewardNoticeItem> m_NoticeItems;

    public System.Action ActClosePopup { get; set; }

    //Á¤º¸ ÀúÀå ÁÖ¼Ò
    public string SaveNewuserReward
    {
        // The key is rebuilt through PlayerAssetManager on every read, so it follows whichever
        // user is current.
        get { return string.Format(c_strSaveNewuser, SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle); }
    }

    private void OnEnable()
    {
        AppBackButtonManager.Instance.AddObject(this);

        WelcomeGiftDB welcomDB = GetWelcomeDB();

        // µ¥ÀÌÅÍ ¾øÀ¸¸é ´Ý±â
        if (welcomDB == null)
        {
            // With no running gift, the popup closes itself at once, which also advances the popup
            // queue and fires ActClosePopup.
            CloseBtnClick();
            return;
        }

        // ÀüÀåÇÏ±â
        m_NoticeItems[0].SetData((eRankupRewardType)welcomDB.new_user_reward_value1, welcomDB.new_user_reward_id1, welcomDB.new_user_reward_number1);
        m_NoticeItems[1].SetData((eRankupRewardType)welcomDB.new_user_reward_value2, welcomDB.new_user_reward_id2, welcomDB.new_user_reward_number2);
        m_NoticeItems[2].SetData((eRankupRewardType)welcomDB.new_user_reward_value3, welcomDB.new_user_reward_id3, welcomDB.new_user_reward_number3);
        m_NoticeItems[3].SetData((eRankupRewardType)welcomDB.new_user_reward_value4, welcomDB.new_user_reward_id4, welcomDB.new_user_reward_number4);

        // º¸»ó ÀúÀå
        SaveReward();

        // The flag is saved before the popup is queued, so once it has been enabled IsValidShow
        // will not allow it again for this user.
        SingletonBehaviour<MainDirectShowPopupManager>.Instance.AddObject(gameObject, 10);
        SingletonBehaviour<MainDirectShowPopupManager>.Instance.PlayShowPopup();
    }

    private WelcomeGiftDB GetWelcomeDB()
    {
        List<WelcomeGiftDB> listWelcomeGift = SingletonBehaviour<DBManager>.Instance.WelcomeGiftList;

        for (int i = 0; i < listWelcomeGift.Count; i++)
        {
            WelcomeGiftDB giftDB = listWelcomeGift[i];

            // Dates are parsed as yyyyMMdd with en-US culture; a malformed day string makes
            // ParseExact throw a FormatException.
            DateTime startTime = DateTime.ParseExact(giftDB.new_user_start_day, "yyyyMMdd", new CultureInfo("en-US"));
            DateTime endTime = DateTime.ParseExact(giftDB.new_user_end_day, "yyyyMMdd", new CultureInfo("en-US"));

            // The first match in list order is returned, and later overlapping entries are
            // ignored.
            if (Util.IsValidDateTime(NetworkManager.Instance.m_ServerTime, startTime, endTime))
            {
                return listWelcomeGift[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Àüºñ ÇÊ¿äÇÑ Á¶°Ç ÆÇ´Ü
    /// </summary>
    public bool IsValidShow()
    {
        // ÀÌº¥Æ® º¸»ó ´ë·« ÂÊ ÀÖÀ¸¸é False
        if (SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL) || SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.TRIGGER))
        {
            return false;
        }

        if (!SingletonBehaviour<TutorialManager>.Instance.IsCompleteNormalStep())
        {
            return false;
        }

        // Only players at home level 1 can see the popup, and only while the stored value differs
        // from the marker.
        if (SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv == 1)
        {
            // ±¸Æá ÀúÀå ÇÃ·¡±Ø !
            string strSaveNewuLocalSave = "NewuserRewardNotice";
            // A missing key does not equal the marker, so a first-time user passes this check.
            if (PlayerPrefs.GetString(SaveNewuserReward) != strSaveNewuLocalSave)
                return true;
            else
                return false;
        }

        return false;
    }

    /// <summary>
    /// Á¾·á ½Ã º¸»ó ÇÃ·¡±×
    /// </summary>
    private void SaveReward()
    {
        // The marker must match the string compared in IsValidShow, or the popup would count as
        // unseen.
        string strSaveNewuLocalSave = "NewuserRewardNotice";

        PlayerPrefs.SetString(SaveNewuserReward, strSaveNewuLocalSave);
    }

    private void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }

    private void CloseBtnClick()
    {
        // Deactivating triggers OnDisable, which removes the popup from the back-button manager
        // before the next queued popup is shown.
        gameObject.SetActive(false);
        SingletonBehaviour<MainDirectShowPopupManager>.Instance.ShowNextPopup(gameObject);

        if (ActClosePopup != null)
            ActClosePopup();
    }

    public void AppBackButtonClick()
    {
        CloseBtnClick();
    }
}   // end class NewuserRewardNoticePopup
