/*
 * Fills one recall entry row from a card: its 1-based number, the before thumbnail, stats, and an
 * after thumbnail chosen from the reward character. Zero counts and the no-upgrade text use the
 * grey ZeroValueColorFormat markup. A rewardID of 0 keeps the card's own thumbnail but sets its
 * effAlpha to 0 and shows the empty icon instead.
 */
using UnityEngine;

/// <summary>
/// リコールカードのエントリー。
/// </summary>
public class RecallCharContent : MonoBehaviour {
	private const string ZeroValueColorFormat = "[D8C8B1]{0}[-]";

	/// <summary>番号。</summary>
	public UILabel m_IndexLabel;
	/// <summary>エントリー前のカードサムネ。</summary>
	public UISprite m_BeforeCharImg;
	/// <summary>エントリー後のカードサムネ。</summary>
	public UISprite m_AfterCharImg;
	/// <summary>エントリー後がない場合の無し表示。</summary>
	public GameObject m_AfterEmptyIconObj;
	/// <summary>シーズン。</summary>
	public UILabel m_SeasonValueLabel;
	/// <summary>Lv。</summary>
	public UILabel m_LvValueLabel;
	/// <summary>限界突破。</summary>
	public UILabel m_LimitBreakValueLabel;
	/// <summary>プラス。</summary>
	public UILabel m_PlusValueLabel;
	/// <summary>進化値。</summary>
	public UILabel m_UpgradedValueLabel;
	/// <summary>クローバー。</summary>
	public UILabel m_CloverValueLabel;


	/// <summary>
	/// カードのデータ設定
	/// </summary>
	public void SetData(int index, InvenCard fromCard, int rewardID) {
		m_IndexLabel.text = (index + 1).ToString();

		Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(m_BeforeCharImg, fromCard);

		m_SeasonValueLabel.text = fromCard.CharInfo.Ch_Appear.ToString();
		m_LvValueLabel.text = fromCard.Lv.ToString();
		m_LimitBreakValueLabel.text = GetValueText(fromCard.LimitBreakCnt);
		m_PlusValueLabel.text = GetValueText(fromCard.TotalPlusCnt);
		m_UpgradedValueLabel.text = fromCard.UpgradedValueCnt > 0 ? 
			SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_recall_process_detail10") :
			string.Format(ZeroValueColorFormat, SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_recall_process_detail11"));
		m_CloverValueLabel.text = fromCard.CloverCnt.ToString();

		if (rewardID == 0) {
			Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(m_AfterCharImg, fromCard);
			m_AfterCharImg.effAlpha = 0.0f;
			m_AfterEmptyIconObj.SetActive(true);
		}

		else {
			var charData = SingletonBehaviour<DBManager>.Instance.GetCharacter(rewardID);
			var beforeEvolNo = fromCard.CharInfo.GetCurEvolStep();
			// 進化途中の場合、付け替わるカードが進化前カードになる可能性があるので戻しながらチェックする(ex.カグヤ=>ミミ)
			var afterCardThumbData = default(Character);
			// GetEvolChar is called before the decrement, so the first try uses the card's own
			// step; e.g. from step 2 with no match the next try is step 1.
			do {
				afterCardThumbData = charData.GetEvolChar(beforeEvolNo);
				beforeEvolNo--;
			}
			while (afterCardThumbData == null);
			m_AfterCharImg.effAlpha = 1f;
			m_AfterEmptyIconObj.SetActive(false);
			Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(m_AfterCharImg, afterCardThumbData,
				(int)fromCard.UpgradedValueCnt);
		}
	}

	/// <summary>
	/// valが0ならグレーカラーでテキスト返却
	/// </summary>
	private string GetValueText(int val) {
		// E.g. 0 becomes the grey-marked "0" text, while 3 stays plain "3".
		return val == 0 ? string.Format(ZeroValueColorFormat, val) : val.ToString();
	}
}
