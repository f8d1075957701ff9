/*
 * Fills a popup's name and description labels with a skill's symbol text and its level-based
 * description, and updates a skill slot if one is assigned. Awake caches both labels by child
 * name, so the popup needs LabelName and LabelDesc children before any Set call. One overload
 * reads the main skill of the card behind a skill-bar entry; the other takes a skill id and levels
 * directly. An unknown skill id leaves the labels unchanged.
 */
using UnityEngine;

public class SkillBarInfoPopup : MonoBehaviour {


    Transform m_transform;

    private UILabel LabelName;
    private UILabel LabelDesc;

	public SkillSlotBehaviour SkillSlot;


    void Awake()
    {
        m_transform = transform;
        LabelName = m_transform.Find("LabelName").GetComponent<UILabel>();
        LabelDesc = m_transform.Find("LabelDesc").GetComponent<UILabel>();
    }


    void Start()
    {
    }

    public void SetSkillInfoPopup(CBattleSkillBar SkillBarInfo)
    {
        // A bar entry with no card leaves the popup unchanged.
        if (SkillBarInfo.BattleCardInfo == null)
            return;

        Card CardInfo = SkillBarInfo.BattleCardInfo.m_CardInfo;

        Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(CardInfo.data.CharInfo.Skill_Main_ID);
        if (SkillData != null)
        {
            LabelName.text = SingletonBehaviour<DBManager>.Instance.GetText(SkillData.Sk_na_id_Symbol);
            LabelDesc.text = SkillData.GetDescStr(CardInfo.data.Lv, CardInfo.data.MainSkLv);

			if( SkillSlot != null )
			{
				// The slot gets card level 1 here, while the description above uses the card's
				// real level.
				SkillSlot.SetSkill(CardInfo.data.CharInfo.Skill_Main_ID, 1, CardInfo.data.MainSkLv);
			}
        }
    }

    public void SetSkillInfoPopup(int SkillId, int CardLv, int SkillLv)
    {
        Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(SkillId);
        if (SkillData != null)
        {
            LabelName.text = SingletonBehaviour<DBManager>.Instance.GetText(SkillData.Sk_na_id_Symbol);
            LabelDesc.text = SkillData.GetDescStr(CardLv, SkillLv);

			if( SkillSlot != null )
			{
				SkillSlot.SetSkill(SkillId, CardLv, SkillLv);
			}
        }
    }
}
