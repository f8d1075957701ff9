/*
 * A skill detail popup. Open turns it on and fills the reused specialize slot, the next-level
 * text, a cooldown in the regular or manager label, an optional vertical position and a row of
 * skill-spirit bars. While enabled it is registered with AppBackButtonManager, whose back press
 * closes it the same way as Cancel. The use button runs the stored callback and then closes the
 * popup.
 */
using UnityEngine;

public class SkillInfoPopupBehaviour : MonoBehaviour {
    public SpecializeSlotBehaviour m_Slot; // specialize와 보는 레이아웃이 굉장히 비슷해서 재활용
    public UISprite m_Bg;
    public UILabel m_NextDescLabel;
    public UILabel m_CooltimeLabel;
    public UILabel m_ManagerCooltimeLabel;

    public const float MaxSpiritWidth = 34f;
    public const float SprSpiritHeight = 10f;

    Skill SkillInfo;
    bool IsManager;
    System.Action m_OnClickUseBtnFunc;

    void OnEnable() {
        AppBackButtonManager.Instance.AddObject(this);
    }

    void OnDisable() {
        AppBackButtonManager.Instance.RemoveObject(this);
    }

    public void Open(Skill skInfo, byte skLv, ushort cardLv, System.Nullable<float> bottomY = null, System.Action onClickUseBtnFunc = null, bool bFlickerSpirits = true, bool isManager = false, System.Nullable<byte> skLvForDisplay = null, Skill nextSkInfo=null, Card CardInfo = null) {
        // The popup is turned on first, so even a null skill goes through OnEnable registration
        // before Close turns it off.
        gameObject.SetActive(true);
        
        if (skInfo == null) {
            Close();
            return;
        }
        
        IsManager = isManager;
        
        SkillInfo = skInfo;
        m_Slot.SetData(skInfo, skLv, cardLv, isManager, skLvForDisplay, nextSkInfo);
        
        if (m_NextDescLabel != null) {
            // At max level only the max text shows. Otherwise it shows the next skill's level-1
            // description, or this skill's description at skLv + 1.
            m_NextDescLabel.text = m_Slot.IsMaxLv
                    ? SingletonBehaviour<DBManager>.Instance.GetText("ui_talant_maxlevel")
                    : string.Format("[FFFFD0][{0}][-] {1}",
                                    SingletonBehaviour<DBManager>.Instance.GetText("ui_talant_nextlevel"),
                                    nextSkInfo == null ? skInfo.GetDescStr(cardLv, (ushort)(skLv + 1)) : nextSkInfo.GetDescStr(cardLv, 1));
        }

        bool isActive = skInfo.Sk_Type == eSkType.active;
        // The card's CoolTime is used only when a BattlePlayManager instance exists and a card is
        // given.
        if (BattlePlayManager.Instance != null && CardInfo != null)
        {
            RenderCoolTime(isActive, isManager, CardInfo.CoolTime);
        } else
        {
            RenderCoolTime(isActive, isManager, skInfo.Sk_Cool);
        }

        if (bottomY != null) {
            Vector3 pos = this.transform.localPosition;
            // Lifts the popup by half the background's height above bottomY, e.g. bottomY -200
            // with a background 300 high gives y = -50.
            pos.y = bottomY.Value + m_Bg.transform.localScale.y / 2f;
            transform.localPosition = pos;
        }
        
        m_OnClickUseBtnFunc = onClickUseBtnFunc;
        
        SetSkillSpirits(CardInfo, bFlickerSpirits);
    }

    void RenderCoolTime(bool isActive, bool isManager, int sec) {
        // Both labels are cleared first, so switching between manager and regular skills leaves no
        // old text.
        m_CooltimeLabel.text = string.Empty;
        if (m_ManagerCooltimeLabel != null) {
            m_ManagerCooltimeLabel.text = string.Empty;
        }

        UILabel cooltimeLabel = isManager ? m_ManagerCooltimeLabel : m_CooltimeLabel;
        if (cooltimeLabel != null) {
            // Managers get "@" followed by UIUtil's cooldown string; others get the localized
            // format with the raw seconds.
            cooltimeLabel.text = isActive
                    ? (isManager ? string.Format("@{0}", UIUtil.ConvertToCoolTimeStr(sec)) : string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_talant_cooltime"), sec))
                    : string.Empty;
        }
    }

    public void Close() {
        gameObject.SetActive(false);
    }

    void OnClickCacelBtn() {
        Close();
    }

    public void AppBackButtonClick()
    {
        OnClickCacelBtn();
    }
    
    void OnClickUseBtn() {
        if (m_OnClickUseBtnFunc != null)
            m_OnClickUseBtnFunc();
        Close();
    }

    void SetSkillSpirits(Card CardInfo, bool bFlicker) {
        Transform rootTr = transform.Find("Box").Find("SkillSpirits");
        Transform sprsTr = rootTr.Find("Spirits");

        // The bars appear only for active skills of non-managers.
        bool isActive = SkillInfo.Sk_Type == eSkType.active && !IsManager;
        rootTr.gameObject.SetActive(isActive);
        if (!isActive)
            return;

        // With a card, the battle manager's rate is used; otherwise Sk_Max_Level is used. Bars
        // fill in steps of 34, e.g. a rate of 1.5 gives a full Spr0 and Spr1 at 17.
        float skLimitBaseRate = CardInfo != null ? BattlePlayManager.Instance.GetRateNeedSkillSpirits(CardInfo) : SkillInfo.Sk_Max_Level;
        for (int i = 0; i < sprsTr.childCount; ++i) {
            GameObject sprObj = sprsTr.Find(string.Format("Spr{0}", i)).gameObject;
            bool activeFlag = i <= skLimitBaseRate ? true : false;
            sprObj.SetActive(activeFlag);
            if (activeFlag && (skLimitBaseRate - i) > 0) {
                float width = System.Math.Min((skLimitBaseRate - i) * MaxSpiritWidth, MaxSpiritWidth);
                sprObj.GetComponent<UISprite> ().transform.localScale = Vector3.right * width + Vector3.up * SprSpiritHeight;
            } else {
                sprObj.SetActive(false);
            }
            // The flicker is switched on every slot, hidden ones included.
            sprObj.GetComponent<CSwitchOnOff2>().enabled = bFlicker;
        }

    }


}
