/*
 * Fills a skill info panel from a Skill: its type, level, name, description, cooldown and a row of
 * spirit bars. Most labels are optional, but m_DescLabel must be assigned. A null skill blanks the
 * panel.
 */
using UnityEngine;

public class SkillInfoBehaviour : MonoBehaviour {
    public UILabel m_SkillTypeLabel;
    public UILabel m_LvLabel;
    public UILabel m_NameLabel;
    public UILabel m_DescLabel;
    public UILabel m_CooltimeLabel;
    public GameObject m_SpiritsObj;
    public SkillSlotBehaviour m_SkillSlot;

    public void SetSkill(Skill skillInfo, int cardLv, int skLv, int? skLvForDisplay = null, Card CardInfo = null) {
        if (skillInfo == null) {
            if (m_SkillSlot != null)
                m_SkillSlot.SetSkill(0, 0, 0);
            if (m_LvLabel != null)
                m_LvLabel.text = string.Empty;
            if (m_NameLabel != null)
                m_NameLabel.text = string.Empty;
            m_DescLabel.text = string.Empty;
            if (m_CooltimeLabel != null)
                m_CooltimeLabel.text = string.Empty;
            if (m_SpiritsObj != null)
                m_SpiritsObj.SetActive(false);
        }
        else {
            if (m_SkillTypeLabel != null) {
                if (skillInfo.Sk_Type == eSkType.active) {
                    m_SkillTypeLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_title_active");
                }
                if (skillInfo.Sk_Type == eSkType.passive) {
                    m_SkillTypeLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_title_passive");
                }
            }
            if (m_SkillSlot != null) {
                m_SkillSlot.SetSkill(skillInfo.Key, cardLv, skLv);
            }
            if (m_LvLabel != null) {
                // When skLvForDisplay is given it changes only the number shown; the slot and the
                // description still use skLv.
                m_LvLabel.text = (skLvForDisplay == null) ? skLv.ToString() : skLvForDisplay.Value.ToString();
            }
            if (m_NameLabel != null) {
                m_NameLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(skillInfo.Sk_na_id_Symbol);
            }
            m_DescLabel.text = skillInfo.GetDescStr(cardLv, skLv);
            bool isActive = skillInfo.Sk_Type == eSkType.active;
            if (m_CooltimeLabel != null) {
                    // A given card's CoolTime takes the place of the table's Sk_Cool, and passive
                    // skills show no cooldown.
                    if(CardInfo != null)
                        m_CooltimeLabel.text = isActive ? string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_talant_cooltime"),CardInfo.CoolTime) : string.Empty;
                    else
                        m_CooltimeLabel.text = isActive ? string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_talant_cooltime"),skillInfo.Sk_Cool) : string.Empty;
            }
            if (m_SpiritsObj != null) {
                m_SpiritsObj.SetActive(isActive);
                if (isActive) {
                    Transform sprRoot = m_SpiritsObj.transform.Find("Spirits");
                    float skillMaxLv = skillInfo.Sk_Max_Level;
                    for (int i = 0; i < sprRoot.childCount; ++i) {
                        // Children must be named Spr0, Spr1, … up to childCount.
                        GameObject sprObj = sprRoot.Find(string.Format("Spr{0}", i)).gameObject;
                        // A bar shows only when i is below Sk_Max_Level. Full bars are 34 wide and
                        // the last may be partial; e.g. a max of 2.5 shows Spr0 and Spr1 at 34 and
                        // Spr2 at 17, and hides Spr3.
                        bool activeFlag = i <= skillMaxLv ? true : false;
                        sprObj.SetActive(activeFlag);
                        if(activeFlag && (skillMaxLv - i) > 0)
                        {
							float width = System.Math.Min((skillMaxLv - i) * 34 , 34);
                            sprObj.GetComponent<UISprite>().transform.localScale = Vector3.right * width + Vector3.up * 10;
                        }
                        else
                        {
                            sprObj.SetActive(false);
                        }
                    }
                }
            }
        }
    }
}
