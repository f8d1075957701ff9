/*
 * Shows a special match's stamina cost and notice text, and checks stamina before battle. After
 * the base setup runs, the match is read back from m_MatchData as SMatch. Its match_notice key is
 * then looked up in DBManager for the notice label.
 */
using UnityEngine;

public class MatchInfoBattleSPECIAL : MatchInfoBattle
{
	public Transform	m_ParentSTNormal;
	public Transform	m_ParentSTDec;
	public UILabel		LabelSTNormal;
	public UILabel		LabelSTDec;
	public UILabel		LabelSTLine;

	public UILabel		LabelInfo;

	public override void SetMatchInfoBattle(Chapter ChapterData, Match MatchData)
	{
		base.SetMatchInfoBattle(ChapterData, MatchData);

		// Read after the base call, so it reflects whatever that call leaves in m_MatchData.
		SMatch matchInfo = m_MatchData as SMatch;

		LabelSTNormal.gameObject.SetActive(true);
		LabelSTDec.gameObject.SetActive(false);
		LabelSTLine.gameObject.SetActive(false);
		
		m_ParentSTNormal.GetComponent<UIPanel>().alpha = 1f;
		m_ParentSTNormal.GetComponent<TweenAlpha>().Initialize();
		m_ParentSTDec.GetComponent<TweenAlpha>().Initialize();
		
		LabelSTNormal.text = MatchData.match_req_st.ToString();
		int DecST = Singleton<MatchManager>.Instance.GetConsumeST(MatchData.match_req_st);
		// Only a consume value different from the listed cost shows the second number, the strike
		// line and the fade tweens.
		if (MatchData.match_req_st != DecST)
		{
			LabelSTDec.gameObject.SetActive(true);
			LabelSTLine.gameObject.SetActive(true);
			
			LabelSTLine.transform.localScale = new Vector3(LabelSTNormal.text.Length * LabelSTNormal.transform.localScale.x * 2f, LabelSTLine.transform.localScale.y, 1f);
			LabelSTDec.text = DecST.ToString();
			
			m_ParentSTNormal.GetComponent<TweenAlpha>().Play();
			m_ParentSTDec.GetComponent<TweenAlpha>().Play();
		}

		//Notice 설정
		LabelInfo.text = SingletonBehaviour<DBManager>.Instance.GetText(matchInfo.match_notice);
	}

	public override bool IsValidBattleGO()
	{
		// The battle is blocked only when the consumed stamina exceeds the player's Stamina, and
		// the notice's callback opens the stamina shop.
		if (Singleton<MatchManager>.Instance.GetConsumeST(m_MatchData.match_req_st) > SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Stamina)
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(MsgBoxShopST, "ui_n_error_shortage_st_title", "ui_n_error_req_st");
			return false;
		}
		
		return true;
	}
	
	void MsgBoxShopST()
	{
		MsgBoxManager.Instance.MsgBoxYN_Shop.OpenBuyOther(eShopCategory.ST);
	}
}
