/*
 * Shows the rank-up reward notice list and decides when it may appear. OnEnable walks NewUserList
 * alongside m_NoticeItems and marks which rows are reached, just reached or next. It then stores
 * the player's HomeLv in PlayerPrefs and joins the main auto-popup queue. IsValidShow allows one
 * automatic show for each HomeLv that appears in the list, and IsValidShowBtn reports whether any
 * listed rank is still at or above HomeLv. DirectClick switches to the marking rules for a manual
 * open and is cleared on close.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class RankupRewardNoticePopup : MonoBehaviour
{
    const string c_strSaveRank = "RankupRewardNotice{0}";

    public List<RankupRewardNoticeItem> m_NoticeItems;

    /// <summary>
    /// Invoked on close, before the popup queue moves on.
    /// </summary>
    public Action ActClosePopup { get; set; }

    public bool DirectClick { get; set; }

    public string SaveUserRankupReward
    {
        get { return string.Format(c_strSaveRank, SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle); }
    }

    void OnEnable()
    {
        AppBackButtonManager.Instance.AddObject(this);

        List<NewUser> userDatas = SingletonBehaviour<DBManager>.Instance.NewUserList;

        bool isAchieve = false;

        int recentHile = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv;

        string saveDay = "RankupRewardNotice_" + recentHile;

        bool directClick = DirectClick;

        // NewUserList is read by row position, so row i always shows list entry i.
        for (int i = 0; i < m_NoticeItems.Count; i++)
        {
            NewUser userData = userDatas[i];

            // On a manual open no row gets the just-achieved marker, and the first rank strictly
            // above HomeLv gets the upcoming marker. With ranks 5, 10 and 15 and HomeLv 10, rows 5
            // and 10 show achieved and row 15 shows upcoming.
            if (directClick)
            {
                if (!isAchieve && userData.new_rank_value > recentHile)
                {
                    isAchieve = true;
                    // Raising recentHile to int.MaxValue stops any later row from matching.
                    recentHile = int.MaxValue;
                }

                m_NoticeItems[i].SetData(userData, false, isAchieve);
            }
            else
            {
                // On an automatic open the first rank at or above HomeLv is flagged, and because
                // firstAch is true a rank equal to HomeLv shows just-achieved. With ranks 5, 10
                // and 15 and HomeLv 10, row 10 shows just-achieved and row 15 shows no marker.
                if (!isAchieve && userData.new_rank_value >= recentHile)
                {
                    isAchieve = true;
                    // 이후는 무조건 회색 처리
                    recentHile = int.MaxValue;
                }

                m_NoticeItems[i].SetData(userData, true, isAchieve);
            }

            // The flag is cleared on each pass, so only the row that matched receives true.
            isAchieve = false;
        }

        // Recording HomeLv here is what makes IsValidShow return false until the level changes.
        SaveRankupReward();

        // 메인 자동 팝업 큐에 넣음
        SingletonBehaviour<MainDirectShowPopupManager>.Instance.AddObject(this.gameObject, (int)MainDirectShowPopupManager.ePopupIndex.RANKUP_REWARD);
        SingletonBehaviour<MainDirectShowPopupManager>.Instance.PlayShowPopup();
    }

    public bool IsValidShow()
    {
        if (SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL) || SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.TRIGGER))
            return false;

        List<NewUser> userDatas = SingletonBehaviour<DBManager>.Instance.NewUserList;
        bool isAchieve = false;

        int recentHile = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv;
        for (int i = 0; i < m_NoticeItems.Count; i++)
        {
            NewUser userData = userDatas[i];
            // Only an exact HomeLv match in the list allows an automatic show; levels between
            // listed ranks never trigger it.
            if (userData.new_rank_value == recentHile)
            {
                isAchieve = true;
                break;
            }
        }

        if (isAchieve)
        {
            string saveDay = "RankupRewardNotice_" + recentHile;
            if (PlayerPrefs.GetString(SaveUserRankupReward) != saveDay)
            {
                return true;
            }
            return false;
        }

        return false;
    }

    public bool IsValidShowBtn()
    {
        if (SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL) || SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.TRIGGER))
            return false;

        // True only after the normal tutorial steps are complete and some listed rank is at or
        // above HomeLv.
        if (!SingletonBehaviour<TutorialManager>.Instance.IsCompleteNormalStep())
            return false;

        List<NewUser> userDatas = SingletonBehaviour<DBManager>.Instance.NewUserList;
        bool isAchieve = false;

        int recentHile = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv;
        for (int i = 0; i < m_NoticeItems.Count; i++)
        {
            NewUser userData = userDatas[i];
            if (userData.new_rank_value >= recentHile)
            {
                isAchieve = true;
                break;
            }
        }

        return isAchieve;
    }

    void SaveRankupReward()
    {
        string saveDay = "RankupRewardNotice_" + SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv;
        PlayerPrefs.SetString(SaveUserRankupReward, saveDay);
    }

    void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }

    void CloseBtnClick()
    {
        this.gameObject.SetActive(false);
        if (ActClosePopup != null)
            ActClosePopup();

        // DirectClick is reset so the next open uses the automatic rules unless the caller sets it
        // again.
        DirectClick = false;

        SingletonBehaviour<MainDirectShowPopupManager>.Instance.ShowNextPopup(this.gameObject);
    }

    /// <summary>
    /// 하드웨어 백키
    /// </summary>
    public void AppBackButtonClick()
    {
        CloseBtnClick();
    }
}
