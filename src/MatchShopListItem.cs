/*
 * Shows one entry in the match shop list. SetData fills in the count, price, match name colours
 * and card art from a market record, then picks one of three buy-button states from the remaining
 * count and the cooldown. While a cooldown runs, it stores an absolute reset time and starts
 * UpdateCoolTime. That coroutine ticks the countdown label and, once time is up, zeroes
 * remain_second and calls SetData again, so the item rebuilds as purchasable. Buy clicks check
 * gold or cash against the price, and item clicks open card info for the ace character stored by
 * SetCard.
 */
using UnityEngine;
using System.Collections;

public class MatchShopListItem : MonoBehaviour
{
    /// <summary>
    /// Cap on remain_count plus count; above it the entry is disabled and shows an excess notice.
    /// </summary>
    const int MAX_REMAIN_COUNT = 99;
    public UILabel m_LabelCount;
    public UILabel m_LabelCost;
    
    // 인포 관련.
    public UISprite m_Frame;
    public GameObject m_CardInfoObj;
    public GameObject m_RarityStarObj;
    public UITexture m_CardImgTexture;
    public UILabel m_MatchName;
    public UISprite m_SprCardBg;
    // 구매 버튼
    public GameObject m_BuyBtn;
    // 비활성화 된 구매버튼
    public GameObject m_DisBuyBtn;
    public UILabel m_DisNotice;

    // 시간제한 매치 커버.
    public GameObject m_Cover;
    public GameObject m_RemainTime;
    public UILabel m_RemainTimeSec;

    BasicMatchMakret m_Info;
    private Character m_Character;
    /// <summary>
    /// Absolute moment the cooldown ends; set only when remain_second is positive.
    /// </summary>
    System.DateTime?    m_ResetTime;

    public void SetData(BasicMatchMakret data)
    {
        m_Info = data;
        m_LabelCount.text = string.Format("*{0}", UIUtil.ConvertToNumStrWithComma(m_Info.count));
        // price_type 1 is gold and 2 is the cash currency; any other value leaves the cost label
        // as it was.
        if (data.price_type == 1)
        {
            m_LabelCost.text = string.Format(DBManager.Instance.GetText("dailyevent_reward_Gold"), UIUtil.ConvertToNumStrWithComma(m_Info.price));
        }
        else if (data.price_type == 2)
        {
            m_LabelCost.text = string.Format(DBManager.Instance.GetText("dailyevent_reward_CRY"), UIUtil.ConvertToNumStrWithComma(m_Info.price));
        }

        Match match = DBManager.Instance.GetGameMatch(data.match_id);
        m_MatchName.text = DBManager.Instance.GetText(match.match_na_id);
        // The match's ace character drives the name colours and, through SetCard, the card art and
        // frame.
        Character charData = DBManager.Instance.GetCharacter(match.match_player_ace);
        m_MatchName.effectColor = ResourceManager.Instance.GetMatchTextEffColor(charData.Ch_Element);
        m_MatchName.color = ResourceManager.Instance.GetMatchTextColor(charData.Ch_Element);

        // The cover shows if either condition holds; e.g. remain_count 95 plus count 5 gives 100 >
        // 99, so the entry is covered even with no cooldown.
        bool    bCoolTimeOrOverCount = m_Info.remain_second > 0 || m_Info.remain_count + m_Info.count > MAX_REMAIN_COUNT;

        m_Cover.SetActive(bCoolTimeOrOverCount);
        // Over-count is tested first, so it wins over a running cooldown.
        if (m_Info.remain_count + m_Info.count > MAX_REMAIN_COUNT)
        {
            m_BuyBtn.SetActive(false);
            m_DisBuyBtn.SetActive(true);
            m_DisNotice.text = DBManager.Instance.GetText("ui_cashshop_quest_excess");
        }
        else if (m_Info.remain_second > 0)
        {
            // During a cooldown the buy button stays visible but disabled, until UpdateCoolTime
            // runs SetData again.
            m_BuyBtn.SetActive(true);
            m_BuyBtn.GetComponent<UIButton>().SetEnableWithOtherWidgets(false);
            m_DisBuyBtn.SetActive(false);
        }
        else
        {
            m_DisBuyBtn.SetActive(false);
            m_BuyBtn.SetActive(true);
            m_BuyBtn.GetComponent<UIButton>().SetEnableWithOtherWidgets(true);
        }

        // 리필 시간 정보 표시.
        m_RemainTime.SetActive(m_Info.remain_second > 0);
        if (m_Info.remain_second > 0)
        {
            // Turning the seconds into an absolute time keeps the countdown accurate however long
            // frames take.
            m_ResetTime = System.DateTime.Now + new System.TimeSpan(0, 0, m_Info.remain_second);
            StartCoroutine(UpdateCoolTime());
        }

        SetCard(charData);
    }

    void OnClickMatchShop()
    {
        this.MatchShopLongPress();
    }

    void MatchShopLongPress()
    {
        MsgBoxManager.Instance.CardInfoPopup.Open(new InvenCard(0, m_Character.Ch_ID, 1), false, true, null, true);
    }

    IEnumerator UpdateCoolTime()
    {
        while (true)
        {
            // m_ResetTime is set just before this coroutine is started, so Value is present here.
            var ts = m_ResetTime.Value - System.DateTime.Now;
            if (ts.TotalSeconds <= 0)
            {
                break;
            }

            // The cast truncates, so 12.7 seconds left shows as 12; the label refreshes once per
            // frame.
            m_RemainTimeSec.text = UIUtil.ConvertToCoolTimeStr((int)ts.TotalSeconds, false);
            yield return new WaitForEndOfFrame();
        }

        // Zeroing remain_second first makes SetData take the no-cooldown path and not start
        // another coroutine.
        m_Info.remain_second = 0;
        SetData(m_Info);
    }

    void OnClickBuyBtn()
    {
        // If the player lacks the currency, a dialog offering the shop opens; otherwise the
        // purchase box opens. Price types other than 1 and 2 do nothing.
        if (m_Info.price_type == 2)
        {
            if (PlayerAssetManager.Instance.AssetInfo.Cash < m_Info.price)
            {
                // 상점 페이지 이동.
                MsgBoxManager.Instance.MsgBoxYN.OpenGotoShopForBuyCash("ui_cashshop_quest_complete_title", "ui_cashshop_chrono_shortage");
            }
            else
            {
                MsgBoxManager.Instance.MsgBoxYN_Shop.OpenBuyMatch(m_Info);
                return;
            }
        }
        else if (m_Info.price_type == 1)
        {
            if (PlayerAssetManager.Instance.AssetInfo.Gold < m_Info.price)
            {
                // 상점 페이지 이동.
                MsgBoxManager.Instance.MsgBoxYN.OpenGotoShopForBuyGold("ui_ch_upg_run_fail_buy_title", "ui_ch_upg_run_fail_buy");
            }
            else
            {
                MsgBoxManager.Instance.MsgBoxYN_Shop.OpenBuyMatch(m_Info);
                return;
            }
        }
    }

    void SetCard(Character character)
    {
        m_Character = character;
        // A null character gets an empty frame and hidden card info, and skips the image load.
        if (character == null)
        {
            m_Frame.spriteName = "cardM_frame_nothing";
            m_CardInfoObj.SetActive(false);
            return;
        }

        m_CardInfoObj.SetActive(true);
        m_Frame.spriteName = ResourceManager.Instance.GetFriendElementFrameSprName(character.Ch_Element);
        m_LabelCount.font = ResourceManager.Instance.GetElementNumFont(character.Ch_Element);
        SetRarityStar(character.Ch_Value, 0);

        string imgPath = ResourceManager.Instance.GetCardImageCSName(character, 0);

        // The texture stays hidden until the asset bundle load fills it.
        m_CardImgTexture.enabled = false;
        AssetBundleManager.Instance.ExecutePlayTextureAssetLoad(m_CardImgTexture.gameObject, imgPath, typeof(UITexture));
        ResourceManager.Instance.AdjustPositionFriendListCardImg(m_CardImgTexture.transform, character, null);

        m_SprCardBg.spriteName = ResourceManager.Instance.GetCardFrameBackSpriteName(character.Ch_Element, character.Ch_Value);
    }


    /// <summary>
    /// Static, so it is measured once from the first item's grid and shared by every item.
    /// </summary>
    private static float m_WidthPerStar = 0f;


    void SetRarityStar(int cnt, int evolStep)
    {
        if (m_WidthPerStar == 0f)
        {
            // Negative half a cell width; e.g. a cellWidth of 40 gives -20.
            m_WidthPerStar = m_RarityStarObj.GetComponent<UIGrid>().cellWidth / -2;
        }
        string bgSprName = ResourceManager.Instance.GetFullSizeCardStarSprName(evolStep);

        Transform itemParentTrans = m_RarityStarObj.transform;
        for (int i = 0; i < itemParentTrans.childCount; i++)
        {
            Transform itemTrans = itemParentTrans.GetChild(i);

            // Star children must be named by their integer index; star i shows when i < cnt, so
            // cnt 3 shows stars 0, 1 and 2.
            int starIndex = int.Parse(itemTrans.name);
            bool activeValue = starIndex < cnt;

            itemTrans.gameObject.SetActive(activeValue);

            if (activeValue)
            {
                // 배경 이미지 지정.
                itemTrans.Find("Bg").GetComponent<UISprite>().spriteName = bgSprName;
            }
        }

        if (cnt > 0)
        {
            Vector3 localPos = itemParentTrans.localPosition;
            // Shifts the star row left by half a cell per extra star to centre it; with cnt 3 and
            // cellWidth 40, x becomes -40.
            localPos.x = m_WidthPerStar * (cnt - 1);
            itemParentTrans.localPosition = localPos;
        }
    }


}
