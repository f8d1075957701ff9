/*
 * Builds the result popup shown after a match. One SetMatchComplete overload exists for each
 * server completion message. Each one clears the reward list and sets the result, chapter, title,
 * exp, gold and reward entries. OnEnable then renders those fields, so an overload must run before
 * the object is enabled. Reward items are instantiated in a centred row 120 units apart. When
 * there are no rewards, the transforms in arRevisionTransforms move 50 units down. OK and the back
 * button both close the popup by handing over to MainDirectShowPopupManager and destroying this
 * object.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class MainMatchRewardPopup : MonoBehaviour
{
	/// <summary>
	/// This constant and the three below have the same values as the literals 120f, 0.6f, 0.1f and
	/// -50f used in the methods.
	/// </summary>
	private const float c_fItemWidth = 120f;

	private const float c_fIncTime = 0.6f;

	private const float c_fIncDTime = 0.1f;

	private const float c_fRevisionPosY = -50f;

	public UnityEngine.Transform ParentMatchType;

	public UnityEngine.Transform ParentRewardList;

	public UILabel LabelMatchName;

	public UILabel LabelExp;

	public UILabel LabelGold;

	/// <summary>
	/// These sprites are hidden only by SetColoExtResult.
	/// </summary>
	public UISprite[] SprDecoes = new UISprite[2];

	public UISprite SprResult;

	public UISprite SprColoExtResult;

	public GameObject PrefabRewardItem;

	/// <summary>
	/// Every element is moved by SetRevisionPosition, so each one must be assigned.
	/// </summary>
	public Transform[] arRevisionTransforms = new Transform[5];

	private int MatchId;

	private eSTAGERESULT MatchResult;

	private eCHAPTER eChapter;

	private string MatchTitleName;

	private int GainExp;

	private int GainGold;

	private List<MainMatchRewardItemData> m_RewardItemDataList = new List<MainMatchRewardItemData>();

	/// <summary>
	/// The result comes from comparing points. The chapter is SPECIAL for an SMatch and NORMAL
	/// otherwise. If the match id is unknown, eChapter and MatchTitleName keep their values from
	/// the previous call, because only the reward list is cleared.
	/// </summary>
	public void SetMatchComplete(SC_MatchComplete msg)
	{
		m_RewardItemDataList.Clear();
		MatchId = msg.match_id;
		MatchResult = GetMatchResult(msg.point, msg.lose_point);
		Match gameMatch = SingletonBehaviour<DBManager>.Instance.GetGameMatch(MatchId);
		if (gameMatch != null)
		{
			eChapter = eCHAPTER.NORMAL;
			if (gameMatch is SMatch)
			{
				eChapter = eCHAPTER.SPECIAL;
			}
			MatchTitleName = SingletonBehaviour<DBManager>.Instance.GetText(gameMatch.match_na_id_Symbol);
		}
		// The exp and gold values from the message are cast to int before they are shown.
		GainExp = (int)msg.get_exp;
		GainGold = (int)msg.get_gold;
		// Boss mileage and event mileage entries come before the card entries, and that order is
		// the order shown on screen.
		if (msg.get_boss_mileage > 0)
		{
			MainMatchRewardItemData mainMatchRewardItemData = new MainMatchRewardItemData();
			mainMatchRewardItemData.Type = eMAINMATCH_REWARD.BOSS;
			mainMatchRewardItemData.Value[0] = (int)msg.get_boss_mileage;
			m_RewardItemDataList.Add(mainMatchRewardItemData);
		}
		if (msg.get_event_mileage > 0)
		{
			MainMatchRewardItemData mainMatchRewardItemData2 = new MainMatchRewardItemData();
			mainMatchRewardItemData2.Type = eMAINMATCH_REWARD.EVENTMILEAGE;
			mainMatchRewardItemData2.Value[0] = (int)msg.get_event_mileage;
			m_RewardItemDataList.Add(mainMatchRewardItemData2);
		}
		// The reward arrays are read in parallel with get_card_id, so each one must be at least as
		// long. Zero ids are skipped, and the level value is shared by all cards. For example,
		// get_card_id {101, 0, 205} gives two entries, taken from index 0 and index 2.
		for (int i = 0; i < msg.get_card_id.Length; i++)
		{
			if (msg.get_card_id[i] != 0)
			{
				MainMatchRewardItemData mainMatchRewardItemData3 = new MainMatchRewardItemData();
				mainMatchRewardItemData3.Type = (eMAINMATCH_REWARD)msg.reward_type[i];
				mainMatchRewardItemData3.Value[0] = msg.get_card_id[i];
				mainMatchRewardItemData3.Value[1] = msg.reward_gettype[i];
				mainMatchRewardItemData3.Value[2] = msg.get_card_lv;
				mainMatchRewardItemData3.Value[3] = msg.get_card_clover[i];
				mainMatchRewardItemData3.Value[4] = msg.isnewcard[i];
				m_RewardItemDataList.Add(mainMatchRewardItemData3);
			}
		}
	}

	/// <summary>
	/// A result of 0 is a win, and any other value is a loss. The title takes the form "[" + arena
	/// title + "]" + match name.
	/// </summary>
	public void SetMatchComplete(SC_ColosseumComplete msg)
	{
		m_RewardItemDataList.Clear();
		MatchId = msg.match_id;
		MatchResult = ((msg.result != 0) ? eSTAGERESULT.LOSE : eSTAGERESULT.WIN);
		eChapter = eCHAPTER.COLOSSEUM;
		Match gameMatch = SingletonBehaviour<DBManager>.Instance.GetGameMatch(MatchId);
		if (gameMatch != null)
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append("[");
			stringBuilder.Append(SingletonBehaviour<DBManager>.Instance.GetText("ui_arena_main_title"));
			stringBuilder.Append("]");
			stringBuilder.Append(SingletonBehaviour<DBManager>.Instance.GetText(gameMatch.match_na_id_Symbol));
			MatchTitleName = stringBuilder.ToString();
		}
		GainExp = msg.get_exp;
		GainGold = 0;
		// GP is added only on a win with a positive reward. When isChamp is 0, the reward comes
		// from this match as a CMatch. Otherwise isChamp is used as a match id to look up an
		// RMatch.
		if (MatchResult == eSTAGERESULT.WIN)
		{
			int matchReward = 0;
			if (msg.isChamp == 0)
			{
				CMatch cMatch = gameMatch as CMatch;
				matchReward = cMatch.match_reward;
			}
			else
			{
				RMatch rMatch = SingletonBehaviour<DBManager>.Instance.GetGameMatch(msg.isChamp) as RMatch;
				matchReward = rMatch.match_reward;
			}
			if (matchReward > 0)
			{
				MainMatchRewardItemData mainMatchRewardItemData = new MainMatchRewardItemData();
				mainMatchRewardItemData.Type = eMAINMATCH_REWARD.GP;
				mainMatchRewardItemData.Value[0] = matchReward;
				m_RewardItemDataList.Add(mainMatchRewardItemData);
			}
		}
		if (msg.get_card_id != 0)
		{
			MainMatchRewardItemData mainMatchRewardItemData2 = new MainMatchRewardItemData();
			mainMatchRewardItemData2.Type = (eMAINMATCH_REWARD)msg.get_type;
			mainMatchRewardItemData2.Value[0] = msg.get_card_id;
			// Value[1] is set to 0 so that the card shows neither badge.
			mainMatchRewardItemData2.Value[1] = 0;
			mainMatchRewardItemData2.Value[2] = msg.get_card_lv;
			mainMatchRewardItemData2.Value[3] = msg.get_card_clover;
			mainMatchRewardItemData2.Value[4] = msg.isnewcard;
			m_RewardItemDataList.Add(mainMatchRewardItemData2);
		}
	}

	/// <summary>
	/// An is_complete_condition of 1 is a win, and anything else is a loss. The COLOSSEUMEXT
	/// chapter makes OnEnable show the clear or fail sprite instead of the normal result sprite.
	/// </summary>
	public void SetMatchComplete(SC_Hope_Complete msg)
	{
		m_RewardItemDataList.Clear();
		MatchId = msg.match_id;
		MatchResult = ((msg.is_complete_condition != 1) ? eSTAGERESULT.LOSE : eSTAGERESULT.WIN);
		eChapter = eCHAPTER.COLOSSEUMEXT;
		Match gameMatch = SingletonBehaviour<DBManager>.Instance.GetGameMatch(MatchId);
		if (gameMatch != null)
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append("[");
			stringBuilder.Append(SingletonBehaviour<DBManager>.Instance.GetText("ui_trial_colosseum_title"));
			stringBuilder.Append("]");
			stringBuilder.Append(SingletonBehaviour<DBManager>.Instance.GetText(gameMatch.match_na_id_Symbol));
			MatchTitleName = stringBuilder.ToString();
		}
		GainExp = msg.player_exp;
		GainGold = msg.get_gold;
		int get_gp = msg.get_gp;
		if (get_gp > 0)
		{
			MainMatchRewardItemData mainMatchRewardItemData = new MainMatchRewardItemData();
			mainMatchRewardItemData.Type = eMAINMATCH_REWARD.GP;
			mainMatchRewardItemData.Value[0] = get_gp;
			m_RewardItemDataList.Add(mainMatchRewardItemData);
		}
	}

	/// <summary>
	/// An arena result has no match id and uses a fixed title. A result of 1 is a win, and any
	/// other value, including 0, is a loss.
	/// </summary>
	public void SetMatchComplete(SC_ArenaMatchComplete msg)
	{
		m_RewardItemDataList.Clear();
		MatchId = 0;
		MatchResult = ((msg.result != 1) ? eSTAGERESULT.LOSE : eSTAGERESULT.WIN);
		eChapter = eCHAPTER.ARENA;
		MatchTitleName = SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_pvp_arena_title");
		GainExp = msg.earn_exp;
		GainGold = msg.earn_gold;
		if (msg.earn_gp > 0)
		{
			MainMatchRewardItemData mainMatchRewardItemData = new MainMatchRewardItemData();
			mainMatchRewardItemData.Type = eMAINMATCH_REWARD.GP;
			mainMatchRewardItemData.Value[0] = msg.earn_gp;
			m_RewardItemDataList.Add(mainMatchRewardItemData);
		}
	}

	/// <summary>
	/// This message never adds rewards and sets gold to 0. OnEnable will therefore always apply the
	/// downward shift.
	/// </summary>
	public void SetMatchComplete(SC_GalaxyMatchComplete msg)
	{
		m_RewardItemDataList.Clear();
		MatchId = 0;
		MatchResult = ((msg.result != 1) ? eSTAGERESULT.LOSE : eSTAGERESULT.WIN);
		eChapter = eCHAPTER.LEAGUE;
		MatchTitleName = SingletonBehaviour<DBManager>.Instance.GetText("ui_pvp_main_title");
		GainExp = msg.earn_exp;
		GainGold = 0;
	}

	public void SetMatchComplete(SC_GalaxyEarnMatchReward msg)
	{
		m_RewardItemDataList.Clear();
		MatchId = 0;
		// Only an error_code of 2 is a loss. Every other code, 0 included, shows a win.
		MatchResult = ((msg.error_code != 2) ? eSTAGERESULT.WIN : eSTAGERESULT.LOSE);
		eChapter = eCHAPTER.LEAGUE;
		MatchTitleName = SingletonBehaviour<DBManager>.Instance.GetText("ui_pvp_main_title");
		GainExp = msg.exp;
		GainGold = 0;
		// A positive amount is used twice. It always becomes a GP entry, and it is also shown as
		// gold when type is 1. For example, type 1 with amount 300 gives 300 gold plus a GP item
		// of 300.
		if (msg.type == 1 && msg.amount > 0)
		{
			GainGold = msg.amount;
		}
		if (msg.amount > 0)
		{
			MainMatchRewardItemData mainMatchRewardItemData = new MainMatchRewardItemData();
			mainMatchRewardItemData.Type = eMAINMATCH_REWARD.GP;
			mainMatchRewardItemData.Value[0] = msg.amount;
			m_RewardItemDataList.Add(mainMatchRewardItemData);
		}
	}

	private void OnEnable()
	{
		// Registration with the back-button manager is paired with removal in OnDisable.
		AppBackButtonManager.Instance.AddObject(this);
		SetShowMatchType();
		// Each label counts up from 0 through a newly added CGraduallyIncreaseNum component.
		IncreaseValue(LabelExp, GainExp);
		IncreaseValue(LabelGold, GainGold);
		if (eChapter == eCHAPTER.COLOSSEUMEXT)
		{
			SetColoExtResult();
		}
		else
		{
			SetMatchResult();
		}
		LabelMatchName.text = MatchTitleName;
		SetRewardList();
		// The shift happens only when SetRewardList created nothing.
		if (m_RewardItemDataList.Count == 0)
		{
			SetRevisionPosition();
		}
	}

	private void SetColoExtResult()
	{
		SprColoExtResult.gameObject.SetActive(value: true);
		SprResult.gameObject.SetActive(value: false);
		UISprite[] sprDecoes = SprDecoes;
		foreach (UISprite uISprite in sprDecoes)
		{
			uISprite.gameObject.SetActive(value: false);
		}
		// A win shows "mission_clear", and a loss or a draw shows "mission_fail".
		SprColoExtResult.spriteName = ((MatchResult != eSTAGERESULT.WIN) ? "mission_fail" : "mission_clear");
	}

	private void SetMatchResult()
	{
		SprResult.gameObject.SetActive(value: true);
		SprColoExtResult.gameObject.SetActive(value: false);
		// A draw can only come from SC_MatchComplete's point comparison.
		SprResult.spriteName = GetMatchResultSprName(MatchResult);
		SprResult.MakePixelPerfect();
	}

	private void OnDisable()
	{
		AppBackButtonManager.Instance.RemoveObject(this);
	}

	public void AppBackButtonClick()
	{
		OKBtnClick();
	}

	private void SetShowMatchType()
	{
		foreach (Transform item in ParentMatchType)
		{
			item.gameObject.SetActive(value: false);
		}
		// A ParentMatchType child must be named exactly like the eChapter string.
		ParentMatchType.Find(eChapter.ToString()).gameObject.SetActive(value: true);
		// For NORMAL matches, the grandchild named after the match's story mode is shown as well.
		// If MatchId does not resolve to a match, all grandchildren stay hidden.
		if (eChapter == eCHAPTER.NORMAL)
		{
			Transform transform = ParentMatchType.Find(eChapter.ToString());
			foreach (Transform child in transform)
			{
				child.gameObject.SetActive(value: false);
			}
			Match gameMatch = SingletonBehaviour<DBManager>.Instance.GetGameMatch(MatchId);
			if (gameMatch != null)
			{
				transform.Find(gameMatch.GetMatchStoryMode().ToString()).gameObject.SetActive(value: true);
			}
		}
	}

	private void IncreaseValue(UILabel label, int value)
	{
		CGraduallyIncreaseNum cGraduallyIncreaseNum = (CGraduallyIncreaseNum)label.gameObject.AddComponent("CGraduallyIncreaseNum");
		// These arguments have the same values as c_fIncTime and c_fIncDTime.
		cGraduallyIncreaseNum.SetIncreaseNumber(0, value, 0.6f, 0.1f);
	}

	private void SetRewardList()
	{
		// UIUtil supplies the first x position for Count items at 120 spacing. Each later item
		// sits 120 further right, at z -1.
		float firstPositionByCenterAlign = UIUtil.GetFirstPositionByCenterAlign(0f, 120f, m_RewardItemDataList.Count);
		for (int i = 0; i < m_RewardItemDataList.Count; i++)
		{
			GameObject gameObject = NGUITools.AddChild(ParentRewardList.gameObject, PrefabRewardItem);
			gameObject.transform.localPosition = new Vector3(firstPositionByCenterAlign + 120f * (float)i, 0f, -1f);
			gameObject.GetComponent<MainMatchRewardItem>().SetRewardItem(m_RewardItemDataList[i]);
		}
	}

	private void SetRevisionPosition()
	{
		Transform[] array = arRevisionTransforms;
		foreach (Transform transform in array)
		{
			// Vector3.up * -50 moves each transform 50 local units down. The move is relative, so
			// every OnEnable with no rewards shifts them another 50.
			transform.localPosition += Vector3.up * -50f;
		}
	}

	private eSTAGERESULT GetMatchResult(int UserPoint, int RivalPoint)
	{
		// Equal points give a draw. For example, 2 against 2 is a draw and 3 against 1 is a win.
		if (UserPoint > RivalPoint)
		{
			return eSTAGERESULT.WIN;
		}
		if (UserPoint < RivalPoint)
		{
			return eSTAGERESULT.LOSE;
		}
		return eSTAGERESULT.DRAW;
	}

	private string GetMatchResultSprName(eSTAGERESULT eResult)
	{
		switch (eResult)
		{
		case eSTAGERESULT.WIN:
			return "result_win";
		case eSTAGERESULT.LOSE:
			return "result_lose";
		case eSTAGERESULT.DRAW:
			return "result_draw";
		default:
			return string.Empty;
		}
	}

	private void OKBtnClick()
	{
		// ShowNextPopup removes this object from the queue and activates the next popup before
		// this object is destroyed.
		SingletonBehaviour<MainDirectShowPopupManager>.Instance.ShowNextPopup(base.gameObject);
		Object.Destroy(base.gameObject);
	}
}
