/*
 * Popup comparing four player limits between two ranks. Awake caches the transform, fills the
 * static captions from DBManager text keys and hides the popup. SetRankReward shows it and fills
 * each row from the two Rank records, and the OK or back button destroys it. While enabled, it is
 * registered with AppBackButtonManager.
 */
using UnityEngine;

public class RankUpRewardPopup : MonoBehaviour
{
    private Transform m_transform;

    public Transform m_ParentStamina;
    public Transform m_ParentFriend;
    public Transform m_ParentCost;
    public Transform m_ParentBP;

    void OnEnable()
    {
        AppBackButtonManager.Instance.AddObject(this);
    }

    void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }

    void Awake()
    {
        this.m_transform = this.transform;

        SetStaticText();
        this.gameObject.SetActive(false);
    }

    void SetStaticText()
    {
        // Child names such as BtnOk/Label and each row's LabelText must exist in the hierarchy;
        // otherwise Find returns null and the GetComponent call on it throws.
        UILabel uiLabel = this.m_transform.Find("BtnOk").Find("Label").GetComponent<UILabel>();
        uiLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_array_confirm");

        UILabel uiTextLabel = null;
        uiTextLabel = m_ParentStamina.Find("LabelText").GetComponent<UILabel>();
        uiTextLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_rankup_stamina");
        uiTextLabel = m_ParentFriend.Find("LabelText").GetComponent<UILabel>();
        uiTextLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_rankup_friend");
        uiTextLabel = m_ParentCost.Find("LabelText").GetComponent<UILabel>();
        uiTextLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_rankup_cost");
        uiTextLabel = m_ParentBP.Find("LabelText").GetComponent<UILabel>();
        uiTextLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_rankup_bp");
    }

    /// <summary>
    /// Both ranks are looked up in DBManager, each row gets the previous and next limit, and
    /// nNextRank is shown as the new rank.
    /// </summary>
    public void SetRankReward(int nPrevRank, int nNextRank)
    {
        this.gameObject.SetActive(true);

        Rank prevRank = SingletonBehaviour<DBManager>.Instance.GetRank(nPrevRank);
        Rank nextRank = SingletonBehaviour<DBManager>.Instance.GetRank(nNextRank);

        SetValue(m_ParentStamina, prevRank.Pl_Max_St, nextRank.Pl_Max_St);
        SetValue(m_ParentFriend, prevRank.Pl_Max_Friend, nextRank.Pl_Max_Friend);
        SetValue(m_ParentCost, prevRank.Pl_Max_Cost, nextRank.Pl_Max_Cost);
        SetValue(m_ParentBP, prevRank.Pl_Max_Sp, nextRank.Pl_Max_Sp);

        UILabel uiLabel = this.m_transform.Find("LabelRank").GetComponent<UILabel>();
        uiLabel.text = nNextRank.ToString();
    }

    /// <summary>
    /// Writes the previous value, the next value and their difference. For example, 50 and 55 show
    /// 5 and enable the flash on the next value. Equal values show 0, dim the next value to half
    /// alpha and turn the flash off.
    /// </summary>
    private void SetValue(Transform Parent, int nPrevValue, int nNextValue)
    {
        UILabel uiPrevValue = Parent.Find("LabelPrevValue").GetComponent<UILabel>();
        uiPrevValue.text = nPrevValue.ToString();
        UILabel uiNextValue = Parent.Find("LabelNextValue").GetComponent<UILabel>();
        uiNextValue.text = nNextValue.ToString();
        UILabel uiAddValue = Parent.Find("LabelValue").GetComponent<UILabel>();
        uiAddValue.text = (nNextValue - nPrevValue).ToString();

        if (nPrevValue == nNextValue)
        {
            uiNextValue.alpha = 0.5f;
            uiNextValue.GetComponent<CLabelColorAlphaFlash>().enabled = false;
        }
        else
        {
            uiNextValue.GetComponent<CLabelColorAlphaFlash>().enabled = true;
        }
    }

    private void OkBtnClick()
    {
        // Destroys the popup and clears PopupPanelManager's reference to it.
        this.gameObject.SetActive(false);
        Destroy(this.gameObject);
        PopupPanelManager.Instance.TransformRankupReward = null;
    }

    /// <summary>
    /// The back button closes the popup the same way the OK button does.
    /// </summary>
    public void AppBackButtonClick()
    {
        OkBtnClick();
    }
}
