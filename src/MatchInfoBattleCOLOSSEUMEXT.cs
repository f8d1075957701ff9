/*
 * Shows the BP cost and the three entry conditions of an extended colosseum match, and checks that
 * the player has enough BP to start it. It ignores its arguments and loads the match named by
 * ColosseumExtManager into m_MatchData. IsValidBattleGO reads that field afterwards, so setup must
 * come first.
 */
using UnityEngine;

public class MatchInfoBattleCOLOSSEUMEXT : MatchInfoBattle
{
	public Transform	ParentRank;
	public UILabel[]	LabelCond;
	
	public Transform	m_ParentBPNormal;
	public Transform	m_ParentBPDec;
	public UILabel		LabelBPNormal;
	public UILabel		LabelBPDec;
	public UILabel		LabelBPLine;

	public override void SetMatchInfoBattle(Chapter ChapterData, Match MatchData)
	{
		// 챕터 정보
		m_ChapterData = null;
		
		// 매치 정보
		m_MatchData = SingletonBehaviour<DBManager>.Instance.GetGameMatch(Singleton<ColosseumExtManager>.Instance.Match);
		
		C2Match matchInfo = m_MatchData as C2Match;
		
		LabelBPNormal.gameObject.SetActive(true);
		LabelBPDec.gameObject.SetActive(false);
		LabelBPLine.gameObject.SetActive(false);
		
		m_ParentBPNormal.GetComponent<UIPanel>().alpha = 1f;
		m_ParentBPNormal.GetComponent<TweenAlpha>().Initialize();
		m_ParentBPDec.GetComponent<TweenAlpha>().Initialize();
		
		LabelBPNormal.text = matchInfo.match_req_bp.ToString();
		int DecBP = Singleton<MatchManager>.Instance.GetConsumeBP(matchInfo.match_req_bp);
		// When GetConsumeBP returns a value different from the listed cost, both numbers are
		// shown: the listed one gets a strike line, and both panels start their fade tweens.
		if (matchInfo.match_req_bp != DecBP)
		{
			LabelBPDec.gameObject.SetActive(true);
			LabelBPLine.gameObject.SetActive(true);
			
			// The strike line's x scale grows with the digit count. Cost text "120" with a label x
			// scale of 1 gives 3 × 1 × 2 = 6. The y scale is kept and z is set to 1.
			LabelBPLine.transform.localScale = new Vector3(LabelBPNormal.text.Length * LabelBPNormal.transform.localScale.x * 2f, LabelBPLine.transform.localScale.y, 1f);
			LabelBPDec.text = DecBP.ToString();
			
			m_ParentBPNormal.GetComponent<TweenAlpha>().Play();
			m_ParentBPDec.GetComponent<TweenAlpha>().Play();
		}

		//Limit[CUSTOM MATCH]
		LabelCond[0].text = Singleton<ColosseumExtManager>.Instance.GetConditionText((eC2MATCHTYPE)matchInfo.match_condition1, matchInfo.match_condition1_value1, matchInfo.match_condition1_value2);
		// Each row's condition type is cast to eC2MATCHTYPE and passed with its two values, and
		// LabelCond must hold at least three labels.
		LabelCond[1].text = Singleton<ColosseumExtManager>.Instance.GetConditionText((eC2MATCHTYPE)matchInfo.match_condition2, matchInfo.match_condition2_value1, matchInfo.match_condition2_value2);
		LabelCond[2].text = Singleton<ColosseumExtManager>.Instance.GetConditionText((eC2MATCHTYPE)matchInfo.match_condition3, matchInfo.match_condition3_value1, matchInfo.match_condition3_value2);

		// A condition whose text is null or empty hides the label's parent row. A row with text
		// is shown again.
		foreach (UILabel item in LabelCond)
		{
			item.transform.parent.gameObject.SetActive(!string.IsNullOrEmpty(item.text));
		}
	}
	
	public override bool IsValidBattleGO()
	{
		C2Match matchInfo = m_MatchData as C2Match;
		if (Singleton<MatchManager>.Instance.GetConsumeBP(matchInfo.match_req_bp) > SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Spirit)
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(MsgBoxShopBP, "ui_arena_start_fail_title", "ui_arena_start_fail");
			
			return false;
		}
		
		return true;
	}
	
	void MsgBoxShopBP()
	{
		MsgBoxManager.Instance.MsgBoxYN_Shop.OpenBuyOther(eShopCategory.BP);
	}
}
