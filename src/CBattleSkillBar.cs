/*
 * Shows the name and trigger chance of a battle card's main skill. The labels are found under the
 * "BattleSkillBar" child in Awake, so SetBattleSkillBar only works after Awake has run.
 */
using UnityEngine;

public class CBattleSkillBar : MonoBehaviour
{
	private const float NormalMoveTime = 0.1f;

	private Transform m_transform;
	public BattleCard BattleCardInfo;
	private UILabel LabelSkillName;
	private UILabel LabelPercent;

	// Use this for initialization
	private void Awake ()
	{
		m_transform = transform;
		Transform BarTrans = m_transform.Find ("BattleSkillBar");
		LabelSkillName = BarTrans.Find ("LabelSkillName").GetComponent<UILabel> ();
		LabelPercent = BarTrans.Find ("LabelPercent").GetComponent<UILabel> ();
	}

	private void Start ()
	{
		
	}
	
	public void SetBattleSkillBar (BattleCard CardInfo)
	{
		BattleCardInfo = CardInfo;

		Skill PassiveSkill = null;
		if (BattleCardInfo == null)
		{
			PassiveSkill = null;
		}
		else
		{
			PassiveSkill = SingletonBehaviour<DBManager>.Instance.GetSkill (BattleCardInfo.m_CardInfo.data.CharInfo.Skill_Main_ID);
		}

		// A null card, or no skill found for its main skill ID, leaves both labels empty.
		if (PassiveSkill == null)
		{
			LabelSkillName.text = string.Empty;
			LabelPercent.text = string.Empty;
		}
		else
		{
			LabelSkillName.text = SingletonBehaviour<DBManager>.Instance.GetText (PassiveSkill.Sk_na_id);
			float fSkillProbability = BattleSkillManager.Instance.GetSkillProbability (CardInfo.m_CardInfo, PassiveSkill) * 100;
			// The cast drops the fraction: a probability of 0.375 becomes 37.5, then 37, and shows
			// as "37%".
			LabelPercent.text = (int)fSkillProbability + "%";
		}
	}
}
