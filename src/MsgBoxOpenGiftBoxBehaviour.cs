/*
 * Displays the gift box track as a row of reward slots and lets the player request opening the
 * next box. Open activates the popup before calling LoadInfo, because LoadInfo returns early on an
 * inactive object. LoadInfo reads the gift box history from CashPriceManager. Slots before the
 * history count show opened rewards, the slot at the count is the current box, and later slots
 * show dimmed closed boxes. The open button only sends a use request to the server.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 선물 상자 메시지 박스
/// </summary>
public class MsgBoxOpenGiftBoxBehaviour : MonoBehaviour
{
    #region 변수 선언

    /// <summary>
    /// 보상 옵젝트들
    /// </summary>
    public List<GameObject> m_RewardObjList;

    #endregion // 변수 선언

    #region 안드로이드 백버튼 처리 관련 함수
    void OnEnable()
    {
        AppBackButtonManager.Instance.AddObject(this);
    }

    void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }
    #endregion

    #region UI 이벤트
    /// <summary>
    /// 오픈
    /// </summary>
    public void Open()
    {
        gameObject.SetActive(true);

        // Must follow SetActive(true), since LoadInfo does nothing while the object is inactive.
        LoadInfo();
    }

    public void AppBackButtonClick()
    {
        OnClickCloseBtn();
    }

    /// <summary>
    /// 닫기 버튼 클릭 이벤트
    /// </summary>
    private void OnClickCloseBtn()
    {
        // 구현부

        // 팝업 닫기
        gameObject.SetActive(false);
    }

    #endregion // UI 이벤트

    #region 내부 사용

    /// <summary>
    /// 정보 불러오기
    /// </summary>
    public void LoadInfo()
    {
        // 보는 중이지 않다면 아무행동 없음
        if (!gameObject.activeSelf)
        {
            // Because it is public and guarded, LoadInfo can be called at any time to refresh, and
            // it only redraws while the popup is showing.
            return;
        }

        List<RewardData> historyList = Singleton<CashPriceManager>.Instance.GiftBoxHistory;

        bool isNext = false;
        Transform rewardTrans = null;
        Transform infoTrans = null;

        // Example: five slots and two history entries give opened slots 0 and 1, the current box
        // at slot 2, and dimmed boxes at slots 3 and 4. When the history is as long as the slot
        // list, every slot shows a reward and no current box appears.
        for (int i = 0; i < m_RewardObjList.Count; ++i)
        {
            rewardTrans = m_RewardObjList[i].transform;

            // 보상 데이터
            if (isNext)
            {
                // 닫기
                infoTrans = UIUtil.ActivateChildWithName(rewardTrans, "NONE");
                infoTrans.Find("OpenBtn").gameObject.SetActive(false);
                UISprite iconSprite = infoTrans.Find("RewardIcon").GetComponent<UISprite>();
                iconSprite.spriteName = "giftBox_mini_off";
                iconSprite.alpha = 0.5f;
            }
            // 현재 열 박스
            else if (historyList.Count == i)
            {
                infoTrans = UIUtil.ActivateChildWithName(rewardTrans, "NONE");
                // The open button shows only when the cooldown time is at or before the current
                // time.
                infoTrans.Find("OpenBtn").gameObject.SetActive(Singleton<CashPriceManager>.Instance.GiftBoxCooldownTm.CompareTo(DateTime.Now) <= 0);
                UISprite iconSprite = infoTrans.Find("RewardIcon").GetComponent<UISprite>();
                iconSprite.spriteName = "giftBox_mini_on";
                iconSprite.alpha = 1.0f;
                
                // Once the current box is drawn, every later slot takes the closed branch.
                isNext = true;
            }
            // 열림
            else
            {
                RewardData rd = historyList[i];
                // Activates the child named after the reward type, so each reward type that is
                // shown needs a matching child under the slot.
                infoTrans = UIUtil.ActivateChildWithName(rewardTrans, rd.RewardType.ToString());

                UILabel infoLabel = infoTrans.Find("RewardLabel").GetComponent<UILabel>();

                if (infoTrans != null && infoLabel != null)
                {
                    // Reward types not listed here leave the label as it was.
                    switch (rd.RewardType)
                    {
                        case eRewardType.GOLD:
                            infoLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("dailyevent_reward_Gold"), rd.Val);
                            break;

                        case eRewardType.GP:
                            infoLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("dailyevent_reward_GP"), rd.Val);
                            break;

                        case eRewardType.CASH:
                            infoLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("dailyevent_reward_CRY"), rd.Val);
                            break;

                        case eRewardType.ITEM:
                            // 스톤이라고 가정한테
                            Item item = SingletonBehaviour<DBManager>.Instance.GetItem(rd.Val);
                            // Item rewards are drawn as a spirit stone built from the item's Key.
                            infoTrans.Find("RewardIcon").GetComponent<SpiritStoneBehaviour>().StoneInfo = new SpiritStone(0, item.Key, 1);

                            infoLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(item.It_na_id_Symbol);
                            break;

                        case eRewardType.CARD:
                            Character chData = SingletonBehaviour<DBManager>.Instance.GetCharacter(rd.Val);
                            Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(infoTrans.Find("RewardIcon").GetComponent<UISprite>(), chData, 0);
                            infoLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(chData.Ch_Name_ID_Symbol);
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 선물 상자 개봉
    /// </summary>
    private void OnClickOpenBtn()
    {
        CS_UseGiftBox reqGiftBoxOpen = new CS_UseGiftBox();
        // Only sends the request; this method does not redraw the slots.
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(reqGiftBoxOpen);
    }
    #endregion
}
