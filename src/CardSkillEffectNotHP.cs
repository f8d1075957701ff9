/*
 * Shows a floating buff or debuff marker for a skill effect on a battle card, appearing after a
 * delay set by its index and removed when its sprite animation ends. SetEffect stores the owner,
 * index, effect type and skill id, shows either the buff or the debuff parent, and writes the
 * skill's symbol text into that parent's hidden value label. Start reads m_Index when it launches
 * the coroutine, so SetEffect has to be called before Start runs. The animation's pause callback
 * reveals the label, and its end callback takes this object out of the owner's list and destroys
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CardSkillEffectNotHP : MonoBehaviour {

    const float c_fInterval = 0.5f;
    public int m_SkillId { get; set; }

    eSKEFFECT m_type;

    public Transform m_Parent;

    public Transform m_ParentBuff;
    public Transform m_ParentDeBuff;

    int m_Index;

    BattleCard m_OwnCard;


    // Use this for initialization
    void Start () {
        m_Parent.gameObject.SetActive(false);
        StartCoroutine(ShowCoroutine());
    }


    public void SetEffect(BattleCard BattleOwnCard, int Index, eSKEFFECT type, int SkillId)
    {
        m_OwnCard = BattleOwnCard;

        m_Index = Index;
        m_type = type;
        m_SkillId = SkillId;

        bool bCheckBuff = BattleSkillManager.Instance.IsSkillEffectBuff(m_type);
        m_ParentBuff.gameObject.SetActive(bCheckBuff);
        m_ParentDeBuff.gameObject.SetActive(!bCheckBuff);

        Skill Skdata = SingletonBehaviour<DBManager>.Instance.GetSkill(SkillId);

        var _parent = bCheckBuff ? m_ParentBuff : m_ParentDeBuff;
        // The label stays hidden until the sprite animation reaches its pause point and
        // PauseSprAnim turns it on.
        _parent.Find("LabelValue").GetComponent<UILabel>().gameObject.SetActive(false);
        var Temp = SingletonBehaviour<DBManager>.Instance.GetText(Skdata.Sk_na_id_Symbol);
        _parent.Find("LabelValue").GetComponent<UILabel>().text = UIUtil.GetRemoveEncode(Temp);
        _parent.Find("ImgBack").GetComponent<UIPauseSpriteAnimation>().Reset();
        _parent.Find("ImgBack").GetComponent<UIPauseSpriteAnimation>().SetActionLastIndex(EndSprAnim, PauseSprAnim);
    }

    IEnumerator ShowCoroutine()
    {
        // The delay is half a second per index: index 0 shows at once, and index 3 waits 1.5 s.
        yield return new WaitForSeconds(m_Index * c_fInterval);
        m_Parent.gameObject.SetActive(true);
    }

    void EndSprAnim()
    {
        if (m_OwnCard != null) 
        { 
            m_OwnCard.CardSkillEffectNotHPList.Remove(this);
        }
        Destroy(gameObject);
    }

    void PauseSprAnim()
    {
        // The buff check is recomputed from m_type, so it picks the same parent SetEffect chose as
        // long as m_type is unchanged.
        bool bCheckBuff = BattleSkillManager.Instance.IsSkillEffectBuff(m_type);
        var _parent = bCheckBuff ? m_ParentBuff : m_ParentDeBuff;
        _parent.Find("LabelValue").GetComponent<UILabel>().gameObject.SetActive(true);
    }
}
