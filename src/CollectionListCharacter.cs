/*
 * Fills one slot of the character collection list from a ColPlayerInfo and a state byte, and opens
 * the card info popup on click. State 0 dims the slot and hides affection. State 2 uses the
 * evolved character number and the highlighted evolution spot and color. A temporary InvenCard is
 * built to look up the character. Its owner is NONE only for the thumbnail lookup and USER
 * afterwards, and OnClick passes that same card to the popup.
 */
using UnityEngine;

public class CollectionListCharacter : MonoBehaviour
{
    public GameObject m_CharImgParentObj;
    public UISprite m_CharImg;
    public UISprite m_EvolutionSpot;
    public UILabel m_EvolutionLabel;

    public GameObject m_AffectionParentObj;
    public UISprite m_AffectionGauge;
    public TweenScale m_TwAffectionGauge;
    public UILabel m_AffectionLabel;

    const int MIN_UNKNOWN_ID = 100001;
    const int MAX_UNKNOWN_ID = 100010;


    static Color EvolutionColor = new Color(0.99607843f, 0.47058824f, 0.039215688f);
    static Color NormalColor = new Color(0.5803922f, 0.54901963f, 0.5176471f);

    private InvenCard  m_CardInfo;
    private byte m_State;
    private GameObject m_LegendParentObj;

    public void SetData(ref ColPlayerInfo info, byte state)
    {
        // The Legend child is looked up on every call, before the empty-slot check.
        m_LegendParentObj = transform.Find("Legend").gameObject;

        // A Col_Player_N of zero means no character: the slot is hidden, and m_CardInfo and
        // m_State keep their previous values.
        if (info.Col_Player_N == 0)
        {
            gameObject.SetActive(false);
            return;
        }

        gameObject.SetActive(true);

        m_CardInfo = new InvenCard(0, (state == 2) ? info.Col_Player_E : info.Col_Player_N, 1, 0, 0, 0, 0, 0, 0, 0, null, null, 0, 0, 0, 0, 0, true);
        m_State = state;
        m_CardInfo.CardOwner = eINVENCARD_OWN.NONE;
        Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(m_CharImg, m_CardInfo);
        m_CardInfo.CardOwner = eINVENCARD_OWN.USER;

        foreach (var uiWidget in m_CharImgParentObj.GetComponentsInChildren<UIWidget>(true))
        {
            uiWidget.alpha = (state == 0) ? 0.3f : 1.0f;
        }

        // Locked characters and managers get no affection gauge. In this branch the legend mark is
        // drawn at half alpha.
        if (state == 0 || eChPositionExt.IsManager(m_CardInfo.CharInfo.Ch_Position))
        {
            m_TwAffectionGauge.enabled = false;
            m_AffectionParentObj.SetActive(false);

            m_LegendParentObj.SetActive(false);
            m_LegendParentObj.SetActive(m_CardInfo.CharInfo.IsLegend);
            if (m_CardInfo.CharInfo.IsLegend)
                m_LegendParentObj.GetComponentInChildren<UILocalizeSprite>().alpha = 0.5f;
        }
        else
        {
            m_AffectionParentObj.SetActive(true);

            // A missing affection record counts as level 0.
            var basicInfo = SingletonBehaviour<PlayerAssetManager>.Instance.GetBasicTeamAffection(m_CardInfo.CharInfo.Ch_Number);
            int affectionLv = basicInfo == null ? 0 : basicInfo.love;
            
            // The gauge fills over 30 levels, so love 15 gives 0.5. At 30 or more, the number is
            // hidden and the scale tween plays. Below 30, the tween stops at its from scale, and
            // level 0 shows no number.
            m_AffectionGauge.fillAmount = affectionLv / 30.0f;
            
            if (affectionLv >= 30)
            {
                m_AffectionLabel.text = string.Empty;
                m_TwAffectionGauge.Play(true);
                m_TwAffectionGauge.Reset();
            }
            else
            {
                m_AffectionLabel.text = (affectionLv == 0) ? string.Empty : affectionLv.ToString();
                m_TwAffectionGauge.scale = m_TwAffectionGauge.from;
                m_TwAffectionGauge.enabled = false;
            }

            m_LegendParentObj.SetActive(false);
            m_LegendParentObj.SetActive(m_CardInfo.CharInfo.IsLegend);
            if (m_CardInfo.CharInfo.IsLegend)
                m_LegendParentObj.GetComponentInChildren<UILocalizeSprite>().alpha = 1.0f;
        }

        m_EvolutionSpot.spriteName = (state == 2) ? "limitBreak_point_sel" : "limitBreak_point_dis";
        m_EvolutionLabel.color = (state == 2) ? EvolutionColor : NormalColor;
    }

    void OnClick()
    {
        if (MenuMain.instance != null && m_CardInfo != null)
        {
            var cardInfoPopup = MsgBoxManager.Instance.CardInfoPopup;
            // State 0 allows evolve and enforce; any other state allows limit break instead.
            bool canEvol = m_State == 0;
            bool canEnforce = m_State == 0;
            bool canLimitbreak = m_State != 0;
            // isCollection is false only for Ch_ID 100001 to 100010 inclusive.
            bool isCollection = m_CardInfo.CharInfo.Ch_ID < MIN_UNKNOWN_ID || m_CardInfo.CharInfo.Ch_ID > MAX_UNKNOWN_ID;
            cardInfoPopup.Open(m_CardInfo, false, true, null, canEvol, canEnforce, true, canLimitbreak, isCollection);

            // Opening a card while tutorial trigger 8 is active moves the tutorial to its next
            // step.
            if (SingletonBehaviour<TutorialManager>.Instance.IsTriggerState(8))
                SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
        }
    }
}
