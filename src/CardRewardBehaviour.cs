/*
 * Shows one reward card: a character thumbnail, a level badge whose colour and font follow the
 * card's element, an optional name, a "+n" upgrade count, a "new" marker and an optional "*n"
 * quantity that takes the place of the level badge. Assigning CardInfo stores the card and fills
 * the visuals through SetData. IsNew and CardCnt each switch their own part of the UI. Element
 * fonts and colours come from two static caches shared by every instance and filled once by Init
 * from ResourceManager. Both Awake and SetData call Init, so the lookups work even when data is
 * assigned before Awake has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardRewardBehaviour : BaseRewardBehaviour
{
    public UISprite m_CharImg;
    public UISprite m_LevelSpr;
    public UILabel m_LevelValLabel;
    public UILabel m_NameLabel;
    public GameObject m_IsNewObj;

    public UILabel m_PlusCntLabel;
    public UILabel m_CardCntLabel;

    InvenCard m_CardInfo;
    bool m_IsNew;

    ushort m_CardCnt;

    /// <summary>
    /// Static per-element caches filled by Init; every element except nothing and MAX gets an
    /// entry.
    /// </summary>
    static Dictionary<eChElement, UIFont> m_ElementFontDic = new Dictionary<eChElement, UIFont>();
    static Dictionary<eChElement, Color> m_ElementColorDic = new Dictionary<eChElement, Color>();

    public static Dictionary<eChElement, UIFont> ElementFontDic { get { return m_ElementFontDic; } }
    public static Dictionary<eChElement, Color> ElementColorDic { get { return m_ElementColorDic; } }

    public InvenCard CardInfo
    {
        get { return m_CardInfo; }
        set
        {
            m_CardInfo = value;
            SetData(value);
        }
    }

    public bool IsNew
    {
        get { return m_IsNew; }
        set
        {
            m_IsNew = value;

            // The "new" marker object must carry a TweenAlpha. Showing the marker restarts its
            // fade, and hiding it disables the tween.
            var tween = m_IsNewObj.GetComponent<TweenAlpha>();
            if(value == true)
            {
                m_IsNewObj.SetActive(true);
                tween.Play(true);
                tween.Reset();
            }
            else
            {
                m_IsNewObj.SetActive(false);
                tween.enabled = false;
            }
        }
    }

    public ushort CardCnt
    {
        get { return m_CardCnt; }
        set
        {
            m_CardCnt = value;

            if (m_CardCntLabel != null)
            {
                // Only runs when a count label exists. A count of zero keeps the level badge. Any
                // positive count hides the "LevelSpr" child and the level value and shows the
                // quantity instead, so 5 becomes "*5".
                bool isShowCnt = m_CardCnt > 0;

                var currentCharLvUI = transform.Find("LevelSpr");
                if (currentCharLvUI != null)
                {
                    currentCharLvUI.gameObject.SetActive(!isShowCnt);
                }

                if (m_LevelValLabel != null)
                {
                    m_LevelValLabel.gameObject.SetActive(!isShowCnt);
                }

                m_CardCntLabel.gameObject.SetActive(isShowCnt);
                if (isShowCnt == true)
                {
                    m_CardCntLabel.text = string.Format("*{0}", m_CardCnt);
                }
            }
        }
    }

    public static void Init()
    {
        // Returns at once after both caches hold entries, so the repeated calls from Awake and
        // SetData refill nothing.
        if(m_ElementFontDic.Count > 0 && m_ElementColorDic.Count > 0) return;

        var elementValues = System.Enum.GetValues(typeof(eChElement));
        foreach (eChElement element in elementValues)
        {
            if (element == eChElement.nothing || element == eChElement.MAX) continue;

            m_ElementFontDic.Add(element, Singleton<ResourceManager>.Instance.GetElementNumFont(element));
            m_ElementColorDic.Add(element, Singleton<ResourceManager>.Instance.GetElementColor(element));
        }
    }

    void Awake()
    {
        Init();
    }

    public override void SetData(InvenCard card)
    {
        Init();

        Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(m_CharImg, card);

        // The card's element must be one of the cached elements; nothing or MAX has no entry, so
        // this lookup throws for them.
        m_LevelSpr.color = m_ElementColorDic[card.CharInfo.Ch_Element];

        m_LevelValLabel.font = m_ElementFontDic[card.CharInfo.Ch_Element];
        m_LevelValLabel.text = card.Lv.ToString();

        if (m_NameLabel != null)
        {
            m_NameLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(card.CharInfo.Ch_Name_ID_Symbol);
        }

        if (m_PlusCntLabel != null)
        {
            PrintPlusCnt(card.TotalPlusCnt);
        }
    }

    void PrintPlusCnt(int cnt)
    {
        if (m_PlusCntLabel != null)
        {
            // A count of 3 shows "+3" with its fade restarted; zero or less clears the text and
            // stops the tween.
            m_PlusCntLabel.text = cnt <= 0 ? string.Empty : string.Format("+{0}", cnt);

            var tween = m_PlusCntLabel.GetComponent<TweenAlpha>();

            if (cnt > 0)
            {
                tween.Play(true);
                tween.Reset();
            }
            else
            {
                tween.enabled = false;
            }
        }
    }
}
