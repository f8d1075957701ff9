/*
 * Fills one store package entry from a BasicCash record and passes the record back to a buy
 * callback when its buy button is clicked. SetData writes the price, crystal and dimension stone
 * labels. It then shows or hides one child object per reward kind: buff, st, bp, ticket, gold, gp,
 * cards, item boxes and card boxes. A reward with a zero count is hidden. A shown reward gets its
 * count, and for buffs, cards and boxes also its DB text and image. The reward objects are found
 * by child names such as "CntLabel", "NameLabel", "AmountLabel" and "Buff", so the prefab has to
 * supply them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PackageItem : MonoBehaviour
{
    public UILabel m_SetNumLabel;
    public UILabel m_CrystalCntLabel;
    public UIGrid m_BonusGrid;

    public GameObject m_BuffObj;
    public GameObject m_StObj;
    public GameObject m_BpObj;
    public GameObject m_TicketObj;
    public GameObject m_GoldObj;
    public GameObject m_GpObj;
    public UILabel m_PriceLabel;
    public UILabel m_DimensionStoneCntLabel;

    //아이템 오브젝트 리스트
    public List<GameObject> m_CardObjList = new List<GameObject>();
    public List<GameObject> m_ItemBoxObjList = new List<GameObject>();
    public List<GameObject> m_CardBoxObjList = new List<GameObject>();

    public BasicCash ItemInfo { get; private set; }
    public Action<BasicCash> OnBuyFunc { get; private set; }

    /// <summary>
    /// idx only feeds the one-based set number label; the three start indices offset into the slot
    /// lists, not into the record's arrays.
    /// </summary>
    public void SetData(BasicCash info, Action<BasicCash> onBuyFunc = null, int idx = 0
        , int cardStartIdx = 0, int cardBoxStartIdx = 0, int itemBoxStartIdx = 0)
    {
        ItemInfo = info;
        // ItemInfo is set before this check, so a null record clears ItemInfo and returns.
        // OnBuyFunc and every label keep what they showed before.
        if (info == null) return;
        OnBuyFunc = onBuyFunc;

        if (m_SetNumLabel != null)
        {
            m_SetNumLabel.text = (idx + 1).ToString();
        }
        m_CrystalCntLabel.text = UIUtil.ConvertToNumStrWithComma(info.stone);
        m_PriceLabel.text = UIUtil.GetPriceText(info.id);
        if (m_DimensionStoneCntLabel != null)
        {
            // A positive chawonsuk is shown on its own with a "+" prefix. Otherwise the label is
            // filled from stone plus bonus, e.g. stone 100 and bonus 20 pass 120.
            if (info.chawonsuk > 0)
            {
                //MergeItem.ssv
                m_DimensionStoneCntLabel.text = "+" + info.chawonsuk.ToString();
            }
            else
            {
                UIUtil.SetDimensionStoneCnt(info.stone + info.bonus, m_DimensionStoneCntLabel);
            }
        }

        SetBuff(m_BuffObj, (int)info.buff, info.buff_cnt);
        SetAmountAndCnt(m_StObj, info.st, info.st_cnt);
        SetAmountAndCnt(m_BpObj, info.bp, info.bp_cnt);
        SetValueWithMultiSign(m_TicketObj, info.ticket);
        SetValueWithComma(m_GoldObj, info.gold);
        SetValueWithComma(m_GpObj, info.gp);
        //카드, 아이템 박스, 카드 박스.
        for (int i = 0; i + cardStartIdx < m_CardObjList.Count; i++)
        {
            SetCard(m_CardObjList[i + cardStartIdx], (int)info.card_id[i], info.card_cnt[i]);
        }
        for (int i = 0; i + itemBoxStartIdx < m_ItemBoxObjList.Count; i++)
        {
            SetItemBox(m_ItemBoxObjList[i + itemBoxStartIdx], (int)info.item_box[i], info.item_box_count[i]);
        }
        for (int i = 0; i + cardBoxStartIdx < m_CardBoxObjList.Count; i++)
        {
            SetCardBox(m_CardBoxObjList[i + cardBoxStartIdx], (int)info.card_box[i], info.card_box_count[i]);
        }

        // Re-centres the bonus grid after the reward objects have been shown or hidden.
        if(m_BonusGrid != null)
        {
            m_BonusGrid.SetPosCenter();
        }
    }

    /// <summary>
    /// Every Set... helper below gates on this: a null object returns false, and a zero value hides
    /// the object. The return value tells the caller whether to fill in more details.
    /// </summary>
    bool SetActiveWithValue(GameObject obj, uint val)
    {
        if (obj == null) return false;
        bool active = (val != 0);
        obj.SetActive(active);
        return active;
    }

    bool SetValueWithComma(GameObject obj, uint val)
    {
        if (SetActiveWithValue(obj, val))
        {
            // Assumes the object has a "CntLabel" child with a UILabel; without it this line
            // throws.
            obj.transform.Find("CntLabel").GetComponent<UILabel>().text = UIUtil.ConvertToNumStrWithComma(val);
            return true;
        }
        return false;
    }

    bool SetValueWithMultiSign(GameObject obj, uint val)
    {
        if (SetActiveWithValue(obj, val))
        {
            // Counts are shown as "*" followed by the value, e.g. 3 becomes "*3".
            obj.transform.Find("CntLabel").GetComponent<UILabel>().text = string.Format("*{0}", val);
            return true;
        }
        return false;
    }

    private void SetNameText(GameObject obj, string name)
    {
        // A missing "NameLabel" child is skipped quietly, unlike the count labels, which must
        // exist.
        Transform labelTr = obj.transform.Find("NameLabel");
        if (labelTr != null)
        {
            UILabel label = obj.transform.Find("NameLabel").GetComponent<UILabel>();
            if (label != null)
                label.text = name;
        }
    }

    private void SetBuff(GameObject obj, int buffID, uint cnt)
    {
        // A buff ID of 0 forces the count to 0, so the buff object is hidden even when buff_cnt is
        // set.
        if (buffID == 0)
        {
            cnt = 0;
        }
        if (SetValueWithMultiSign(obj, cnt))
        {
            BuffItem buff = SingletonBehaviour<DBManager>.Instance.GetBuffItem(buffID);
            if (buff != null)
            {
                Transform buffTr = obj.transform.Find("Buff");
                UILabel dayLbl = buffTr.Find("LabelDay").GetComponent<UILabel>();
                // buff_time is divided by 24 with integer division for the day label, e.g. 72
                // gives 3 and 30 gives 1.
                dayLbl.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_buffevent_day_title"), buff.buff_time / 24);
                UILabel doubleLbl = buffTr.Find("LabelDouble").GetComponent<UILabel>();
                doubleLbl.text = string.Format("x{0}", buff.buff_multiple);
                //기본 모션 끄기
                foreach (Transform child in buffTr.Find("Type"))
                    child.gameObject.SetActive(false);
                //타입에 따라 모션 켜기
                buffTr.Find("Type").Find(buff.buff_type.ToString()).gameObject.SetActive(true);
            }
        }
    }

    private void SetAmountAndCnt(GameObject obj, uint amount, uint cnt)
    {
        if (SetValueWithMultiSign(obj, cnt))
        {
            // The count goes to CntLabel with "*", and the amount goes to AmountLabel as a plain
            // number.
            obj.transform.Find("AmountLabel").GetComponent<UILabel>().text = amount.ToString();
        }
    }

    private void SetCard(GameObject obj, int cardID, uint cnt)
    {
        if (SetValueWithMultiSign(obj, cnt))
        {
            Character character = SingletonBehaviour<DBManager>.Instance.GetCharacter(cardID);
            if (character != null)
            {
                // Builds a throwaway InvenCard carrying only cardID with zeroed fields, because
                // the thumbnail loader takes a card rather than an ID.
                Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(obj.transform.Find("Img").GetComponent<UISprite>(), new InvenCard((long)0, cardID, (ushort)1, (int)0, (ushort)0, (ushort)0, (ushort)0, (ushort)0, (ushort)0, (byte)0, (byte[])null, (long[])null, (byte)0, (byte)0, (ushort)0, (int)0, (long)0, (bool)false), true);
                SetNameText(obj, SingletonBehaviour<DBManager>.Instance.GetText(character.Ch_Name_ID_Symbol));
            }
        }
    }

    private void SetItemBox(GameObject obj, int itemboxID, uint cnt)
    {
        if (SetValueWithMultiSign(obj, cnt))
        {

            SetNameText(obj, SingletonBehaviour<DBManager>.Instance.GetText(string.Format("box_name_item_{0}", itemboxID)));
        }
    }
    private void SetCardBox(GameObject obj, int cardboxID, uint cnt)
    {
        if (SetValueWithMultiSign(obj, cnt))
        {
            SetNameText(obj, SingletonBehaviour<DBManager>.Instance.GetText(string.Format("box_name_character_{0}", cardboxID)));
        }
    }

    void OnClickBuyBtn()
    {
        // Does nothing if SetData got no callback. Otherwise the record from the last non-null
        // SetData is passed back.
        if (OnBuyFunc != null)
        {
            OnBuyFunc(ItemInfo);
        }
    }
}
