using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// One side of a match (Player is the user, Enemy the rival): its eleven cards, the line it is on,
/// its spirits and its battle log. m_CardList holds the cards line by line, FW first and the GK
/// last, each card's eFormationPos naming its line, so the cards of a line are consecutive.
/// </summary>
public class User
{
	public ArrayList m_CardList = new ArrayList();
	public FormationType m_Formation;
	public eBATTLEPLAY_POSITION m_CurrentPosition = eBATTLEPLAY_POSITION.POS_MF;
	public eRESULT_ELEMENT RetElement { get; set; }

	// Times this side used an active healing skill; each use weakens the next.
	public int ActiveIncHPSkillCount { get; set; }

	private int m_nBattleSpirits;
	/// <summary>
	/// Kept between 0 and BattlePlayManager.c_nMaxSpirits.
	/// </summary>
	public int BattleSpirits
	{
		get { return m_nBattleSpirits; }
		set { m_nBattleSpirits = Mathf.Clamp(value, 0, BattlePlayManager.c_nMaxSpirits); }
	}

	private List<Card> m_SelectElementList = new List<Card>();

	#region Battle log
	// Logs slide from the start position to the end position; older ones move up m_fLogSpace
	// apart, and logs still waiting sit m_fEndHidePosY off the end position.
	public List<GameObject> m_LogList = new List<GameObject>();
	public float[] m_fLogStartPos = new float[2];
	public float[] m_fLogEndPos = new float[2];
	public float m_fEndHidePosY;
	public float m_fLogSpace;
	// True while a log is sliding in; new logs then wait for it.
	public bool MoveLog { get; set; }
	#endregion

	#region Cards

	/// <summary>
	/// Takes the side's cards, ordered by line. BattlePlayManager readies them for the match.
	/// </summary>
	public void SetCardList(ArrayList CardList, FormationType type)
	{
		m_Formation = type;
		m_CardList.Clear();
		m_CardList.AddRange(CardList);
	}

	public Card GetCard(int nIndex)
	{
		return (Card)m_CardList[nIndex];
	}

	/// <summary>
	/// Number of cards on the line ePos.
	/// </summary>
	public int GetFormationCardCont(eBATTLEPLAY_POSITION ePos)
	{
		int count = 0;
		foreach (Card card in m_CardList)
		{
			if (card.eFormationPos == ePos)
				++count;
		}
		return count;
	}

	/// <summary>
	/// Number of cards on the lines from FW up to and including ePos, which is also the index of
	/// the first card of the next line. Before FW it is 0.
	/// </summary>
	public int GetFormationTotalCount(eBATTLEPLAY_POSITION ePos)
	{
		int count = 0;
		for (eBATTLEPLAY_POSITION pos = eBATTLEPLAY_POSITION.POS_FW; pos <= ePos; pos++)
			count += GetFormationCardCont(pos);
		return count;
	}

	/// <summary>
	/// The nIndex-th card of the line ePos, null past the last one.
	/// </summary>
	public Card GetFormationCard(eBATTLEPLAY_POSITION ePos, int nIndex = 0)
	{
		if (nIndex >= GetFormationCardCont(ePos))
			return null;

		return GetCard(GetFormationTotalCount(ePos - 1) + nIndex);
	}

	public Card GetAceCard()
	{
		foreach (Card card in m_CardList)
		{
			if (card.isAce)
				return card;
		}
		return null;
	}

	/// <summary>
	/// The helper card lent by a friend, null without one.
	/// </summary>
	public Card GetFriendCard()
	{
		foreach (Card card in m_CardList)
		{
			if (card.eHelpCard == eHELPCARD.FRIEND)
				return card;
		}
		return null;
	}

	/// <summary>
	/// The cards by match points (RealPoint), highest first, or lowest first with bAscending.
	/// Cards with equal points keep their team order.
	/// </summary>
	public ArrayList GetHighPointCards(bool bAscending)
	{
		List<Card> cards = new List<Card>();
		foreach (Card card in m_CardList)
			cards.Add(card);

		// A stable sort, so equal points stay in team order.
		cards = bAscending ? cards.OrderBy(card => card.RealPoint).ToList() : cards.OrderByDescending(card => card.RealPoint).ToList();
		return new ArrayList(cards);
	}

	/// <summary>
	/// The card with the most match points; the first in team order on a tie.
	/// </summary>
	public Card GetHighPointCard()
	{
		return (Card)GetHighPointCards(false)[0];
	}

	/// <summary>
	/// The side's capacity, the sum the team rank is read from.
	/// </summary>
	public int GetCapacityCards()
	{
		int capacity = 0;
		foreach (Card card in m_CardList)
			capacity += UIUtil.GetCardCapacity(card.data);
		return capacity;
	}

	public void SetMaxMatchPoint(int nPoint)
	{
		foreach (Card card in m_CardList)
			card.MaxMatchPoint = nPoint;
	}

	/// <summary>
	/// Each active healing skill already used lowers the next one's heal by this rate, on the same
	/// scale as repeated HP-lowering skills.
	/// </summary>
	public float GetActiveSkillCountDecRate()
	{
		return BattlePlayManager.Instance.GetDecHPSkillCountDecRate(ActiveIncHPSkillCount);
	}

	public void ClearSelectElementList()
	{
		m_SelectElementList.Clear();
	}

	#endregion

	#region Battle start

	public void InitUserPosition()
	{
		m_CurrentPosition = eBATTLEPLAY_POSITION.POS_MF;
	}

	public void SetAllCardsInitSkillATB()
	{
		foreach (Card card in m_CardList)
			card.InitSkillATB();
	}

	/// <summary>
	/// Full HP and no match points, once every start skill is in place.
	/// </summary>
	public void InitAllCardsBeforeBattleStart()
	{
		foreach (Card card in m_CardList)
			card.InitBeforBattleStart();
	}

	/// <summary>
	/// Adds a random start bonus of up to the min_init_atb share of the gauge to each card; with
	/// what start skills gave, a card is not put past the max_init_atb share.
	/// </summary>
	public void AllCardsInitRandomATB()
	{
		int nMaxInitATB = (int)(Card.c_nMaxATB * BattlePlayManager.Instance.MaxInitATBRate);
		foreach (Card card in m_CardList)
		{
			if (card.ATB >= nMaxInitATB)
				continue;

			card.AddATB(Random.Range(0, (int)(Card.c_nMaxATB * BattlePlayManager.Instance.MinInitATBRate) + 1));
			card.ATB = Mathf.Min(card.ATB, nMaxInitATB);
		}
	}

	/// <summary>
	/// The passive skills that fire when the match starts (start ATB bonus).
	/// </summary>
	public void CreateStartPassiveSkill()
	{
		foreach (Card card in m_CardList)
		{
			if (BattleSkillManager.Instance.IsHavePassiveSkill(card, eSKCONDITION.SK_Con_StartBonusATB))
				BattleSkillManager.Instance.CreateTimingPassiveSkill(card, eSKCONDITION.SK_Con_StartBonusATB);
		}
	}

	/// <summary>
	/// This side won the previous club match: its cards keep the HP left then. hps follows the club
	/// team (allies for the user, the target team for the rival); a card is found by handle, or by
	/// character for extra cards.
	/// </summary>
	public void SetClubPrevWinnerHP(int[] hps)
	{
		InvenCard[] team = GetClubTeam();
		for (int i = 0; i < team.Length && i < hps.Length; i++)
		{
			Card card = FindClubTeamCard(team[i]);
			if (card != null)
				card.HP = hps[i];
		}
	}

	/// <summary>
	/// As SetClubPrevWinnerHP, for the skill gauges.
	/// </summary>
	public void SetClubPrevWinnerCoolTime(int[] coolTimes)
	{
		InvenCard[] team = GetClubTeam();
		for (int i = 0; i < team.Length && i < coolTimes.Length; i++)
		{
			Card card = FindClubTeamCard(team[i]);
			if (card != null)
				card.SkillATB = coolTimes[i];
		}
	}

	private InvenCard[] GetClubTeam()
	{
		return this is Player ? Singleton<ClubManager>.Instance.AllyTeam : Singleton<ClubManager>.Instance.TargetTeam;
	}

	private Card FindClubTeamCard(InvenCard teamCard)
	{
		if (teamCard == null)
			return null;

		bool bExtraCard = InvenCard.IsExtraCardID(teamCard.CharInfo.Ch_ID, teamCard.CharInfo.Ch_Position, teamCard.CharInfo.Ch_Element);
		foreach (Card card in m_CardList)
		{
			if ((!bExtraCard && teamCard.Handle == card.data.Handle) || teamCard.CharInfo.Ch_ID == card.data.CharInfo.Ch_ID)
				return card;
		}
		return null;
	}

	public void AllCardsClearEffectShow()
	{
		foreach (Card card in m_CardList)
			card.ClearEffectShow();
	}

	#endregion

	#region Every tick

	/// <summary>
	/// Dead cards count down to their return; a card that returns gets its HP back. The others'
	/// skill gauges fill by one tick (MaxSkillATB counts the cool time in ticks).
	/// </summary>
	public void IncCardsHPByATBTick()
	{
		foreach (Card card in m_CardList)
		{
			if (!card.IsAlive())
				card.ProcRebirth();
			else
				card.SkillATB++;
		}
	}

	public void AllCardsUsedSKEffectClear()
	{
		foreach (Card card in m_CardList)
			card.UsedSKEffectClear();
	}

	public void ClearPrevCardSkillEffect()
	{
		foreach (Card card in m_CardList)
			card.ClearPrevCardSkillEffect();
	}

	public void AllCardsEndEffectCountSkillClear()
	{
		foreach (Card card in m_CardList)
			card.AllCardsEndEffectCountSkillClear();
	}

	/// <summary>
	/// Cards whose pass bonus is due to end lose it, apart from the line-push card, which loses it
	/// when the line moves.
	/// </summary>
	public void MustInitIncByPass()
	{
		foreach (Card card in m_CardList)
		{
			if (card.MustInitIncATKByPass && !card.IsLinePushCard())
			{
				card.MustInitIncATKByPass = false;
				card.InitIncATKByPass();
				card.ClearActiveSkillPassTypeSkillEffects();
			}
		}
	}

	/// <summary>
	/// Number of passive skills the tick made fire.
	/// </summary>
	public int CreatePassiveSkillByTick()
	{
		int count = 0;
		foreach (Card card in m_CardList)
			count += card.CreatePassiveSkillByTick();
		return count;
	}

	/// <summary>
	/// The line-push card has won its line: the effects it left on this side's cards that have no
	/// duration of their own end (pass-type ones stay, as in Card.AllClearRemainSkillEffect).
	/// </summary>
	public void ClearRemainSkillEffect(Card LinePushCard)
	{
		foreach (Card card in m_CardList)
		{
			if (card.ListSKEffect == null)
				continue;

			card.ListSKEffect.RemoveAll(effect => effect.EffectOwnCard == LinePushCard && !effect.ActiveSkillPassType
				&& SingletonBehaviour<DBManager>.Instance.GetSkill(effect.SkillId).Sk_sustainment_time == 0);
		}
	}

	#endregion

	#region Battle log

	/// <summary>
	/// A log has reached its place (or one was added while none was moving): the next waiting log
	/// slides in and fades out, the logs already shown move up to their rows.
	/// </summary>
	public void UpdateLogItemPosition(UITweener tween)
	{
		MoveLog = false;
		if (tween is TweenPosition)
			tween.GetComponent<CSwitchOnOff2>().enabled = true;

		for (int i = 0; i < m_LogList.Count; i++)
		{
			GameObject LogObject = m_LogList[i];
			Log_Base log = LogObject.GetComponent<Log_Base>();
			Vector3 MovePos = new Vector3(m_fLogEndPos[0], m_fLogEndPos[1], 0) + Vector3.back;

			if (log.m_Move && !MoveLog)
			{
				MoveLog = true;
				log.m_Move = false;
				TweenPosition.Begin(LogObject, BattleLogManager.c_fLogMoveTime, MovePos).onFinished = UpdateLogItemPosition;

				TweenAlpha tweenAlpha = LogObject.GetComponent<TweenAlpha>();
				tweenAlpha.Play(true);
				tweenAlpha.Reset();
				tweenAlpha.onFinished = delegate(UITweener tw)
				{
					m_LogList.Remove(tw.gameObject);
					BattleLogManager.Instance.DestroyLog(tw.gameObject);
				};
			}
			else if (!log.m_Move)
			{
				TweenPosition.Begin(LogObject, BattleLogManager.c_fLogMoveTime, MovePos + Vector3.up * i * m_fLogSpace);
			}
		}
	}

	#endregion
}
