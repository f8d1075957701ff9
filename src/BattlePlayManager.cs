/*
 * Drives the turn-by-turn state of a card football match as a scene singleton. It tracks which
 * user attacks, defends, wins a line contest and holds the ball, moves each side between the FW,
 * MF and DF lines, and decides goals, counters and long passes. Initialize must run after Awake
 * and before play, because it loads the match points, the tick rate and the teamwork tables that
 * the scoring and timing helpers read. FixedUpdate then advances a round-tick clock while
 * SetRoundTick has it enabled, and each tick updates both players' cards, spirits, passive and
 * weather skills and the time label. The remaining methods are formulas for damage, points,
 * cooldown text and rewards, and they read per-player content records kept in two-slot arrays,
 * where slot 0 is the user player and slot 1 the rival.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shared match state lives in the public properties below. Most methods read Attacker, Defenser,
/// LineWinner or LineLoser, so these must be set before those methods are called.
/// </summary>
public class BattlePlayManager : MonoBehaviour
{
	/// <summary>
	/// Starts a line contest by recording who won and who lost it, for UpdatePlayerPosition,
	/// GetFightPointType and UpdateInitPlayer to read. Both stay set until UpdateInitPlayer or a
	/// goal reset replaces them.
	/// </summary>
	public void SetLineWinner(User Attacker, User Defenser)
	{
		this.LineWinner = Attacker;
		this.LineLoser = Defenser;
	}

	/// <summary>
	/// Shifts the winner's position enum down by one and the loser's up by one, but only while the
	/// winner is not already at POS_FW. LineWinner and LineLoser must be set first, because both
	/// are dereferenced.
	/// </summary>
	public void UpdatePlayerPosition()
	{
		if (!this.IsMovePosition())
		{
			return;
		}
		User lineWinner = this.LineWinner;
		lineWinner.m_CurrentPosition--;
		User lineLoser = this.LineLoser;
		lineLoser.m_CurrentPosition++;
	}

	/// <summary>
	/// True when the line winner can still advance; a winner already at POS_FW keeps both sides
	/// where they are.
	/// </summary>
	public bool IsMovePosition()
	{
		return this.LineWinner.m_CurrentPosition != eBATTLEPLAY_POSITION.POS_FW;
	}


	/// <summary>
	/// Ends the line contest: the winner becomes Attacker, the loser becomes Defenser, and both
	/// line fields are cleared, so the line helpers must not be called again until SetLineWinner
	/// runs.
	/// </summary>
	public void UpdateInitPlayer()
	{
		this.Attacker = this.LineWinner;
		this.Defenser = this.LineLoser;
		this.LineWinner = null;
		this.LineLoser = null;
	}


	/// <summary>
	/// True if either side currently stands at POS_DF; Attacker and Defenser must both be set.
	/// </summary>
	public bool IsDFPosition()
	{
		return this.Attacker.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_DF || this.Defenser.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_DF;
	}

	/// <summary>
	/// Domination means the gap exceeds 30% of the larger value, in either direction. For example,
	/// 100 against 60 gives a gap of 40, which is more than 30, so the result is true; 100 against
	/// 80 gives a gap of 20, so it is false. Equal positive values give false.
	/// </summary>
	public bool IsDominate(int AtkPoint, int DefPoint)
	{
		int nMax = Math.Max(AtkPoint, DefPoint);
		int nGap = nMax - Math.Min(AtkPoint, DefPoint);
		return nGap > nMax * 0.3f;
	}

	/// <summary>
	/// Only when the user player won the line is the attacking card's ATK compared with the target
	/// card's DEF, giving DOMINATE or EXCEED. A line won by anyone else yields STRATEGY.
	/// </summary>
	public eFIGHTPOINT GetFightPointType(BattleCard AttackCard, BattleCard TargetCard)
	{
		if (this.LineWinner == Singleton<BattleInfo>.Instance.UserPlayer)
		{
			int atk = AttackCard.m_CardInfo.ATK;
			int def = TargetCard.m_CardInfo.DEF;
			return (!this.IsDominate(atk, def)) ? eFIGHTPOINT.EXCEED : eFIGHTPOINT.DOMINATE;
		}
		return eFIGHTPOINT.STRATEGY;
	}

	/// <summary>
	/// EXCEED earns half the points by integer division (7 becomes 3), DOMINATE earns all of them,
	/// and STRATEGY or any other type earns 0.
	/// </summary>
	public int GetFightWinPoint(eFIGHTPOINT type, int nPoint)
	{
		int result = 0;
		switch (type)
		{
		case eFIGHTPOINT.EXCEED:
			result = nPoint / 2;
			break;
		case eFIGHTPOINT.DOMINATE:
			result = nPoint;
			break;
		}
		return result;
	}

	/// <summary>
	/// Resets play after a goal. The side that conceded (GoalKeepUser) becomes Attacker and line
	/// winner, the scorer becomes Defenser and line loser, both return to POS_MF, and the turn
	/// count advances. The goal users are read into locals before being cleared, so
	/// SetGoalInUserGoalKeepUser must have run first or the position writes hit null.
	/// </summary>
	public void SetInitAfterGoal()
	{
		User goalInUser = this.GoalInUser;
		User goalKeepUser = this.GoalKeepUser;
		this.Attacker = goalKeepUser;
		this.Defenser = goalInUser;
		this.LineWinner = this.Attacker;
		this.LineLoser = this.Defenser;

		this.GoalInUser = null;
		this.GoalKeepUser = null;
		this.LineWinner.m_CurrentPosition = eBATTLEPLAY_POSITION.POS_MF;
		this.LineLoser.m_CurrentPosition = eBATTLEPLAY_POSITION.POS_MF;
		this.TurnCount++;
	}

	/// <summary>
	/// Resets play after a failed goal attempt by swapping Attacker and Defenser through a
	/// temporary. The new attacker then becomes the line winner, both sides are put at POS_MF, and
	/// the turn count advances.
	/// </summary>
	public void SetInitAfterGoalFail()
	{
		User attacker = this.Attacker;
		this.Attacker = this.Defenser;
		this.Defenser = attacker;
		this.LineWinner = this.Attacker;
		this.LineLoser = this.Defenser;
		this.LineWinner.m_CurrentPosition = eBATTLEPLAY_POSITION.POS_MF;
		this.LineLoser.m_CurrentPosition = eBATTLEPLAY_POSITION.POS_MF;
		this.TurnCount++;
	}


	/// <summary>
	/// Looks up both players' highest-point cards, and the flag picks which card and user become
	/// MVP; nothing else is written here.
	/// </summary>
	public void SetMVPCardAndPoint(bool bUserMVP)
	{
		User userPlayer = Singleton<BattleInfo>.Instance.UserPlayer;
		User rivalPlayer = Singleton<BattleInfo>.Instance.RivalPlayer;

		Card CardByUserMVP = userPlayer.GetHighPointCard();
		Card CardByEnemyMVP = rivalPlayer.GetHighPointCard();

		this.MVPCard = ((!bUserMVP) ? CardByEnemyMVP : CardByUserMVP);
		this.MVPUser = ((!bUserMVP) ? rivalPlayer : userPlayer);
	}

	/// <summary>
	/// Point conversions scale by a constant and then truncate toward zero: with the rate 10, 37
	/// damage gives 370 points.
	/// </summary>
	public int GetAttackPoint(int nAtkTotalDamage)
	{
		return (int)((float)nAtkTotalDamage * c_fAtkRatePoint);
	}
	public int GetStealPoint(int nAtkTotalDamage)
	{
		return (int)((float)nAtkTotalDamage * c_fAtkRatePoint);
	}

	/// <summary>
	/// Shot damage scales by 10, so 25 damage gives 250.
	/// </summary>
	public int GetShootPoint(int ShootDamage)
	{
		return (int)((float)ShootDamage * c_fShootRatePoint);
	}

	/// <summary>
	/// Scales the pass ATK gain by 13.6 and truncates, so 50 gives 680.
	/// </summary>
	public int GetPassPoint(int nIncATK)
	{
		return (int)((float)nIncATK * c_fPassRatePoint);
	}
	
	/// <summary>
	/// Converts elapsed ticks to game minutes t and shrinks the match points by the factor 1 -
	/// t/(t+40)*70/37, with a floor of 0. At t = 0 the full MatchPlayerPoint is kept. At t = 20 the
	/// factor is 1 - 0.333*1.892, about 0.369, so 1000 points give 369. The factor reaches 0 near t
	/// = 44.85. MatchPlayerPoint must already be set by SetMatchPlayerPoint, and IncRoundTick by
	/// Initialize.
	/// </summary>
	public void SetTimePoint(CBattleGameContent PlayerGameContent)
	{
		float nTime = (float)this.m_nRoundTick / (float)this.IncRoundTick;
		float TimeRate = nTime / (nTime + 40);
		PlayerGameContent.TimePoint = Mathf.Max(0, (int)((float)PlayerGameContent.MatchPlayerPoint * (1.0f - TimeRate * 70.0f/37.0f)));
	}

	/// <summary>
	/// Scales total shot damage by 11.6 and truncates, so 10 gives 116.
	/// </summary>
	public int GetGoalPoint(int nShootTotalDamage)
	{
		return (int)((float)nShootTotalDamage * c_fGoalRatePoint);
	}

	/// <summary>
	/// Stores the per-match point threshold that IsOverMaxMatchPoint compares against and that
	/// GetMatchTotalPoint adds as a base.
	/// </summary>
	public void SetMatchMaxPoint(int nMatchMaxPoint)
	{
		this.m_nMatchMaxPoint = nMatchMaxPoint;
	}

	/// <summary>
	/// Sums the player's top three cards from GetHighPointCards(false) into MatchPlayerPoint,
	/// weighted 1, 0.92 and 0.84 by rank. The weight applies only to a card whose RealPoint reaches
	/// the match max point; cards below it count in full, and cards past the third add nothing.
	/// Example with max 1500 and points 1600, 1400 and 1550: 1600 + 1400 + (int)(1550*0.84) = 1600
	/// + 1400 + 1302 = 4302. An empty list leaves 0.
	/// </summary>
	public void SetMatchPlayerPoint(CBattleGameContent PlayerGameContent, User player, bool bMVP)
	{
		PlayerGameContent.MatchPlayerPoint = 0;
		ArrayList HighPointCardAllArray = player.GetHighPointCards(false);
		int nCardIndex = 0;
		while (nCardIndex < HighPointCardAllArray.Count)
		{
			int nRealPoint = ((Card)HighPointCardAllArray[nCardIndex]).RealPoint;
			if (nCardIndex == 0)
			{
				if (this.IsOverMaxMatchPoint(nRealPoint))
				{
					PlayerGameContent.MatchPlayerPoint += (int)((float)nRealPoint * c_fRankPointRate1);
				}
				else
				{
					PlayerGameContent.MatchPlayerPoint += nRealPoint;
				}
				// At this point the total holds only the first card's share, so the MVP bonus
				// equals the top card's contribution.
				if (bMVP)
				{
					PlayerGameContent.MVPPoint = PlayerGameContent.MatchPlayerPoint;
				}
			}
			else if (nCardIndex == 1)
			{
				if (this.IsOverMaxMatchPoint(nRealPoint))
				{
					PlayerGameContent.MatchPlayerPoint += (int)((float)nRealPoint * c_fRankPointRate2);
				}
				else
				{
					PlayerGameContent.MatchPlayerPoint += nRealPoint;
				}
			}
			else if (nCardIndex == 2)
			{
				if (this.IsOverMaxMatchPoint(nRealPoint))
				{
					PlayerGameContent.MatchPlayerPoint += (int)((float)nRealPoint * c_fRankPointRate3);
				}
				else
				{
					PlayerGameContent.MatchPlayerPoint += nRealPoint;
				}
			}
			nCardIndex++;
		}
	}

	/// <summary>
	/// Reaching the threshold counts as over, so a card exactly at the max point is weighted.
	/// </summary>
	private bool IsOverMaxMatchPoint(int nRealPoint)
	{
		return nRealPoint >= this.m_nMatchMaxPoint;
	}



	/// <summary>
	/// Adds the match max point as a fixed base to the card points, time points and MVP points; the
	/// log lists those four values in that order.
	/// </summary>
	public int GetMatchTotalPoint(CBattleGameContent PlayerGameContent)
	{
		Debug.Log(string.Format(" Point0 : {0}, Point1 : {1}, Point2 : {2}, Point3 : {3}",PlayerGameContent.MatchPlayerPoint,this.m_nMatchMaxPoint,PlayerGameContent.TimePoint,PlayerGameContent.MVPPoint));
		return PlayerGameContent.MatchPlayerPoint + this.m_nMatchMaxPoint + PlayerGameContent.TimePoint + PlayerGameContent.MVPPoint;
	}

	/// <summary>
	/// A goal needs ShootSuccess and the target owner's first GK formation card at 0 HP or below; a
	/// keeper with any HP left blocks it.
	/// </summary>
	public bool IsGoal(BattleCard TargetCard)
	{
		if (!BattlePlayManager.Instance.ShootSuccess)
		{
			return false;
		}
		Card formationCard = TargetCard.m_Owner.GetFormationCard(eBATTLEPLAY_POSITION.POS_GK, 0);
		if (formationCard.HP > 0f)
		{
			return false;
		}
		// With the keeper down, the shot scores only if the target card's owner is on POS_DF. The
		// later checks also require POS_DF, so any other position gives false.
		if (formationCard.HP <= 0f && TargetCard.m_Owner.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_DF)
		{
			return true;
		}
		if ((formationCard.IsDie() || formationCard.IsBlackOut()) && TargetCard.m_Owner.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_DF)
		{
			return true;
		}
		if (TargetCard.m_Owner.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_DF)
		{
			bool bLineMove = true;
			Transform playerCardsParent = CardPanelManager.Instance.GetPlayerCardsParent(TargetCard.m_Owner);
			for (int i = 0; i < playerCardsParent.childCount; i++)
			{
				GameObject gameObject = playerCardsParent.GetChild(i).gameObject;
				if (gameObject.activeSelf)
				{
					BattleCard component = gameObject.GetComponent<BattleCard>();
					if (component.m_CardInfo.HP > 0f)
					{
						bLineMove = false;
					}
				}
			}
			if (bLineMove)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Decides whether a contest pushes the lines. It never does when the target's owner is already
	/// on POS_DF. It does on a counter caused by a steal, on a steal or counter that left the
	/// target dead or blacked out, or when any card in CardPanelManager's target list is out.
	/// Otherwise it does only when no active card in the owner's panel has HP left.
	/// </summary>
	public bool IsLineMove(BattleCard TargetCard)
	{
		if (TargetCard.m_Owner.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_DF)
		{
			return false;
		}
		if (BattlePlayManager.Instance.CounterAttack && BattlePlayManager.Instance.CounterByStealForLineMove)
		{
			return true;
		}
		if (BattlePlayManager.Instance.CounterByAttackSteal && (TargetCard.m_CardInfo.IsDie() || TargetCard.m_CardInfo.IsBlackOut()))
		{
			return true;
		}
		if (BattlePlayManager.Instance.CounterAttack && (TargetCard.m_CardInfo.IsDie() || TargetCard.m_CardInfo.IsBlackOut()))
		{
			return true;
		}
		for (int i = 0; i < CardPanelManager.Instance.m_TargetObjectList.Count; i++)
		{
			BattleCard component = CardPanelManager.Instance.m_TargetObjectList[i].GetComponent<BattleCard>();
			if (component.m_CardInfo.IsDie() || component.m_CardInfo.IsBlackOut())
			{
				return true;
			}
		}
		bool bLineMove = true;
		Transform playerCardsParent = CardPanelManager.Instance.GetPlayerCardsParent(TargetCard.m_Owner);
		for (int i = 0; i < playerCardsParent.childCount; i++)
		{
			GameObject gameObject = playerCardsParent.GetChild(i).gameObject;
			if (gameObject.activeSelf)
			{
				BattleCard battleCard = gameObject.GetComponent<BattleCard>();
				if (battleCard.m_CardInfo.HP > 0f)
				{
					bLineMove = false;
				}
			}
		}
		return bLineMove;
	}

	/// <summary>
	/// A Player gets the rival as its long-pass enemy; any other User gets the user player.
	/// </summary>
	public User GetLongPassEnemy(User LongPassUser)
	{
		if (LongPassUser is Player)
		{
			return Singleton<BattleInfo>.Instance.RivalPlayer;
		}
		return Singleton<BattleInfo>.Instance.UserPlayer;
	}

	private bool IsAliveCardInLine(User player, eBATTLEPLAY_POSITION LinePos)
	{
		int formationCardCont = player.GetFormationCardCont(LinePos);
		int formationTotalCount = player.GetFormationTotalCount(LinePos - 1);
		bool result = false;
		for (int index = 0; index < formationCardCont; index++)
		{
			Card card = player.GetCard(formationTotalCount + index);
			if (card.IsAlive() && !card.IsBlackOut())
			{
				result = true;
			}
		}
		return result;
	}

	public bool IsValidLongPassCommand(User player, BattleCard ActionCard)
	{
		return false;
	}

	/// <summary>
	/// Chooses the line a long pass lands on. From POS_MF it is always POS_FW. Otherwise, a card
	/// with an active skill whose first condition value is 1 or 2 picks POS_MF or POS_FW, and every
	/// other case falls back to POS_MF.
	/// </summary>
	public eBATTLEPLAY_POSITION GetLongPassLine(BattleCard LongPassCard)
	{
		if (LongPassCard.m_CardInfo.data.ActiveSkill != null)
		{
			if (LongPassCard.m_Owner.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_MF)
			{
				return eBATTLEPLAY_POSITION.POS_FW;
			}
			if (LongPassCard.m_CardInfo.data.ActiveSkill.Sk_condition_value1 == 1)
			{
				return eBATTLEPLAY_POSITION.POS_MF;
			}
			if (LongPassCard.m_CardInfo.data.ActiveSkill.Sk_condition_value1 == 2)
			{
				return eBATTLEPLAY_POSITION.POS_FW;
			}
		}
		if (LongPassCard.m_Owner.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_MF)
		{
			return eBATTLEPLAY_POSITION.POS_FW;
		}
		return eBATTLEPLAY_POSITION.POS_MF;
	}

	/// <summary>
	/// Card-based variant: a passer at POS_MF meets the enemy at POS_DF, and a passer anywhere else
	/// meets it at POS_MF.
	/// </summary>
	public eBATTLEPLAY_POSITION GetLongPassLineEnemy(BattleCard LongPassCard)
	{
		if (LongPassCard.m_Owner.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_MF)
		{
			return eBATTLEPLAY_POSITION.POS_DF;
		}
		return eBATTLEPLAY_POSITION.POS_MF;
	}

	/// <summary>
	/// Line-based variant used by SetLongPassReceive: a pass landing on POS_FW meets the enemy's
	/// POS_DF line, and any other line meets POS_MF.
	/// </summary>
	public eBATTLEPLAY_POSITION GetLongPassLineEnemy(eBATTLEPLAY_POSITION LongPassCardLine)
	{
		if (LongPassCardLine == eBATTLEPLAY_POSITION.POS_FW)
		{
			return eBATTLEPLAY_POSITION.POS_DF;
		}
		return eBATTLEPLAY_POSITION.POS_MF;
	}

	/// <summary>
	/// Rolls for a counter attack only when the target's counter chance exceeds the attacker's. The
	/// difference is capped at 0.65, reduced by the attacker's counter resist, turned into a
	/// percent and rolled against 100. Example: 0.5 against 0.1 gives 0.4, and a resist of 0.25
	/// turns that into 0.3, a 30 in 100 chance. CounterByStealForLineMove is cleared on every call
	/// that has a target, and a null target leaves both flags unchanged.
	/// </summary>
	public void SetCounter(BattleCard _AttackCard, BattleCard _TargetCard, bool bShoot = false)
	{
		if (_TargetCard == null)
		{
			return;
		}
		this.CounterAttack = false;
		this.CounterByStealForLineMove = false;
		if (_TargetCard.m_CardInfo.CounterChance - _AttackCard.m_CardInfo.CounterChance > 0f)
		{
			float counterRate = _TargetCard.m_CardInfo.CounterChance - _AttackCard.m_CardInfo.CounterChance;
			if (counterRate > c_fMaxCounterRate)
			{
				counterRate = c_fMaxCounterRate;
			}
			counterRate *= 1f - _AttackCard.m_CardInfo.RateCounterResist;
			// A resist above 1 makes the rate negative, and the clamp turns that into a 0 percent
			// chance.
			if (Util.IsSuccessProbability(100, (int)(Mathf.Max(0f, counterRate) * 100f)))
			{
				this.CounterAttack = true;
			}
		}
		else
		{
			this.CounterAttack = false;
		}
		// The normal tutorial and any shot both force the counter off after the roll, so these
		// checks must stay after it.
		if (SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL))
		{
			this.CounterAttack = false;
			this.CounterByStealForLineMove = false;
		}
		if (bShoot)
		{
			this.CounterAttack = false;
		}
	}

	/// <summary>
	/// Damage is ATK reduced by DEF/(DEF+700)*0.9, with a floor of 1, so a non-negative DEF never
	/// removes more than 90%. Example: ATK 1000 and DEF 700 give a 0.45 cut and 550 damage. With
	/// OnDecDEF, half the attacker's penetration is taken off DEF first: penetration 0.4 lowers DEF
	/// 700 by 140 to 560, which makes the cut 0.4 and the damage 600.
	/// </summary>
	public int GetCardAttackDamage(Card ATKCard, int nAttackCardATK, Card TargetCard)
	{
		int defPoint = 0;
		float DecRate = 0f;
		if (this.OnDecDEF)
		{
			defPoint = TargetCard.DEF;
			DecRate = ATKCard.RatePenetration - ATKCard.RatePenetration * 0.5f;
			defPoint += (int)((float)defPoint * -DecRate);
		}
		else
		{
			defPoint = TargetCard.DEF;
			DecRate = ATKCard.RatePenetration - ATKCard.RatePenetration * 1f;
			defPoint += (int)((float)defPoint * -DecRate);
		}
		float fATK = (float)nAttackCardATK;
		float fDEF = (float)defPoint;
		return (int)Mathf.Max(1f, fATK - fATK * (fDEF / (fDEF + 700f) * 90f/100f));
	}

	/// <summary>
	/// Applies the same formula as GetCardAttackDamage to the steal stat against the target's DEF.
	/// </summary>
	public int GetCardStealDamage(Card STEALCard, int nAttackCardSTEAL, Card TargetCard)
	{
		int defPoint = 0;
		float DecRate = 0f;
		if (this.OnDecDEF)
		{
			defPoint = TargetCard.DEF;
			DecRate = STEALCard.RatePenetration - STEALCard.RatePenetration * 0.5f;
			defPoint += (int)((float)defPoint * -DecRate);
		}
		else
		{
			defPoint = TargetCard.DEF;
			DecRate = STEALCard.RatePenetration - STEALCard.RatePenetration * 1f;
			defPoint += (int)((float)defPoint * -DecRate);
		}
		float fATK = (float)nAttackCardSTEAL;
		float fDEF = (float)defPoint;
		return (int)Mathf.Max(1f, fATK - fATK * (fDEF / (fDEF + 700f) * 90f / 100f));
	}

	/// <summary>
	/// Keeps 70% of the attack damage and truncates, so 550 becomes 385.
	/// </summary>
	public int GetDamageByAttack(Card ATKCard, int nAttackCardATK, Card TargetCard)
	{
		return (int)((float)this.GetCardAttackDamage(ATKCard, nAttackCardATK, TargetCard) * c_fAttackStealReceiveRate);
	}

	/// <summary>
	/// Keeps 70% of the damage from GetCardStealDamage and truncates.
	/// </summary>
	public int GetDamageBySteal(Card STEALCard, int nStealCardSTEAL, Card TargetCard)
	{
		return (int)((float)this.GetCardStealDamage(STEALCard, nStealCardSTEAL, TargetCard) * c_fAttackStealReceiveRate);
	}

	/// <summary>
	/// Returns the fixed 0.25 element bonus; the card argument is not read.
	/// </summary>
	public float GetElementWinRateDamage(Card AttackCard)
	{

		return c_fElementAtkMultiple;
	}

	/// <summary>
	/// Returns the fixed -0.25 element damage change.
	/// </summary>
	public float GetElementWinDecRateDamage()
	{
		return c_fElementDecRateDamage;
	}

	/// <summary>
	/// Turns the round clock on or off and zeroes the tick accumulator, so a restarted clock waits
	/// a full tick interval before its next tick.
	/// </summary>
	public void SetRoundTick(bool bEnable)
	{
		this.m_bEnableRoundTick = bEnable;
		this.m_fATBTickTime = 0f;
	}

	/// <summary>
	/// Moves the ball-owner highlight by turning off the previous owner's animation before turning
	/// on the new one. The new card must be non-null, because its animation is enabled without a
	/// check.
	/// </summary>
	public void SetBallOwner(BattleCard BattleCardInfo)
	{
		if (this.BallOwnCard != null)
		{
			this.BallOwnCard.EnableBallOwnAnim(false);
		}
		this.BallOwnCard = BattleCardInfo;
		this.BallOwnCard.EnableBallOwnAnim(true);
	}

	/// <summary>
	/// Hands the ball to the CENTER card of the current owner's side. BallOwnCard must already be
	/// set, and nothing changes if no center card is found.
	/// </summary>
	public void SetBallOwnerByKickOffPass()
	{
		BattleCard battlecard = CardPanelManager.Instance.GetBattleCard(BattlePlayManager.Instance.BallOwnCard.m_Owner, eDETAILPOS.CENTER);
		if (battlecard != null)
		{
			this.SetBallOwner(battlecard);
		}
	}

	public int GetIncAGByPass()
	{
		return 300;
	}

	/// <summary>
	/// The pass ATK gain is the passing card's PASS stat as it stands.
	/// </summary>
	public int GetIncATKByPass(Card PassCard)
	{
		return PassCard.PASS;
	}

	/// <summary>
	/// ATB loss from a block starts at 800 and drops by 200 for each earlier block on the blocked
	/// card, never going below 0: 0 blocks give 800, 1 gives 600, and 4 or more give 0.
	/// </summary>
	public int GetDecAGByBlock(Card BlockCard, Card BlockedCard)
	{
		return Mathf.Max(0, c_nMaxDecATBByBlock + BlockedCard.BlockedCount * c_nRevisionDecATBByBlock );
	}


	/// <summary>
	/// Spirit cost is the skill's max level times 100, raised by the card's RateNeedSpirits
	/// (truncated) and clamped to 0..300. Example: level 2 with rate 0.1 gives 200 + 20 = 220.
	/// </summary>
	public int GetNeedSkillSpirits(Card SkillCard)
	{
		int MaxInitBattleSpirit = (int)(SkillCard.data.ActiveSkill.Sk_Max_Level * 100.0f);
		MaxInitBattleSpirit = MaxInitBattleSpirit + ((int)(MaxInitBattleSpirit * SkillCard.RateNeedSpirits));
		MaxInitBattleSpirit = Mathf.Clamp(MaxInitBattleSpirit, 0, c_nMaxSpirits);
		return MaxInitBattleSpirit;
	}

	/// <summary>
	/// Gives the same cost in units of one level instead of 100 spirits, clamped to 0..3, so level
	/// 2 with rate 0.1 gives 2.2.
	/// </summary>
	public float GetRateNeedSkillSpirits(Card SkillCard)
	{
		float MaxInitBattleSpirit = (float)SkillCard.data.ActiveSkill.Sk_Max_Level;
		MaxInitBattleSpirit = MaxInitBattleSpirit + ((float)MaxInitBattleSpirit * SkillCard.RateNeedSpirits);
		MaxInitBattleSpirit = Mathf.Clamp(MaxInitBattleSpirit, 0, 3.0f);
		return MaxInitBattleSpirit;
	}

	/// <summary>
	/// Teamwork defense is factor*DEF + plus, in percent, turned into a fraction and clamped to
	/// that match type's min and max. Example with factor 0.025, plus 0 and DEF 400: 10% becomes
	/// 0.1, which sits inside a 0.02..0.2 range. The four arrays are filled by Initialize and
	/// indexed by the enum's integer value, so Initialize must run first.
	/// </summary>
	public float GetTeamworkDefenseRate(Card CardInfo, eCHAPTER eChapterType)
	{
		eTEAMWORK_MATCH teamworkMatch = GetTeamworkMatch(eChapterType);
		
		float fTeamwork = arTeamworkFactor[(int)teamworkMatch] * CardInfo.DEF + arTeamworkPlus[(int)teamworkMatch];
		fTeamwork *= 0.01f;  // %단위 변환
		return Mathf.Clamp(fTeamwork, arMinTeamwork[(int)teamworkMatch], arMaxTeamwork[(int)teamworkMatch]);
	}

	/// <summary>
	/// League, arena and club chapters share the PVP tables, the two colosseum chapters get their
	/// own, and every other chapter uses PVE.
	/// </summary>
	private eTEAMWORK_MATCH GetTeamworkMatch(eCHAPTER eChapterType)
	{
		switch (eChapterType)
		{
		case eCHAPTER.LEAGUE:
		case eCHAPTER.ARENA:
		case eCHAPTER.CLUB:
			return eTEAMWORK_MATCH.PVP;
		case eCHAPTER.COLOSSEUM:
			return eTEAMWORK_MATCH.COLO;
		case eCHAPTER.COLOSSEUMEXT:
			return eTEAMWORK_MATCH.COLOEXT;
		}
		return eTEAMWORK_MATCH.PVE;
	}
	/// <summary>
	/// Sets ticks per game minute to 15 divided by the boost, truncated. The boost of 3 used by
	/// Initialize gives 5 ticks per minute; a boost of 1 gives 15.
	/// </summary>
	public void SetIncRoundTick(float timeboost)
	{
		IncRoundTick = (int)(1.0f / timeboost * 15);
	}

	/// <summary>
	/// Respawn HP is Mental times 100, truncated, with a minimum of 1, so Mental 0.35 gives 35.
	/// </summary>
	public int GetRespawnHP(Card CardInfo)
	{
		return Mathf.Max(1, (int)(CardInfo.Mental*100.0f));
	}


	/// <summary>
	/// Formats the remaining cooldown. A remainder of at least one game minute returns whole
	/// minutes with the minute label; anything less returns seconds, at 60/IncRoundTick per tick.
	/// With 5 ticks per minute, 12 ticks left gives 2 minutes and 3 ticks left gives 36 seconds.
	/// </summary>
	public int GetCoolTimeString(int nSkillATB, int nMaxSkillATB, ref string strTimeType)
	{
		int nSkillCoolTime = nMaxSkillATB-nSkillATB;
		if (nSkillCoolTime >= IncRoundTick)
		{
			strTimeType = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_game_situation_minute");
			return (nSkillCoolTime / IncRoundTick);
		}
		else
		{
			strTimeType = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_game_situation_second");

			int retTime = (int)(nSkillCoolTime*(60.0f / (float)IncRoundTick));

			return retTime;
		}
	}

	/// <summary>
	/// Applies the same minute-or-second split as GetCoolTimeString directly to the death tick
	/// count, so 7 ticks at 5 per minute gives 1 minute.
	/// </summary>
	public int GetDeathTimeString(int nDeathTick, ref string strTimeType)
	{
		int nDeathTime = nDeathTick;

		if (nDeathTime >= IncRoundTick)
		{
			strTimeType = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_game_situation_minute");
			return nDeathTime / IncRoundTick;
		}
		else
		{
			strTimeType = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_game_situation_second");
			int retTime = (int)(nDeathTick * (60.0f / (float)IncRoundTick));

			return retTime;
		}
	}

	/// <summary>
	/// A user player card is at max level when its Lv reaches 60, unless its Ch_Value is 1. Other
	/// cards are checked the same way only outside NORMAL, SPECIAL and COLOSSEUM content; inside
	/// those they return false.
	/// </summary>
	public bool IsMaxLevelFrame60(Card CardInfo)
	{
		if (CardInfo.IsUserPlayerCard())
		{
			if (CardInfo.data.CharInfo.Ch_Value == 1)
				return false;

			return CardInfo.data.Lv >= c_nMaxCardLevel;
		}

		eCONTENT eContentType = Singleton<BattleInfo>.Instance.m_eContentType;
		if (eContentType != eCONTENT.NORMAL && eContentType != eCONTENT.SPECIAL && eContentType != eCONTENT.COLOSSEUM)
		{
			if (CardInfo.data.CharInfo.Ch_Value == 1)
				return false;

			return CardInfo.data.Lv >= c_nMaxCardLevel;
		}
		return false;
	}

	/// <summary>
	/// Looks up the reward type and id from the scorer's current score, and zeroes all three
	/// outputs for any scorer other than the user player. For the user, type 0 reads rarity from
	/// the character table and type 1 from the item table, logging when the id is not found; other
	/// types keep rarity 0.
	/// </summary>
	public void SetGoalReward(User GoalUser, ref int retRarity, ref byte retRewardType, ref int retRewardId)
	{
		CBattleGameContent GoalGameContent = BattlePlayManager.Instance.GetGameContent(GoalUser);
		retRarity = 0;
		retRewardType = Singleton<BattleInfo>.Instance.GetRewardType(GoalGameContent.Score);
		retRewardId = Singleton<BattleInfo>.Instance.GetRewardID(GoalGameContent.Score);
		if (GoalUser != Singleton<BattleInfo>.Instance.UserPlayer)
		{
			retRarity = 0;
			retRewardType = 0;
			retRewardId = 0;
		}
		else if (retRewardType == 0)
		{
			Character characterType = SingletonBehaviour<DBManager>.Instance.GetCharacter(Singleton<BattleInfo>.Instance.GetRewardID(GoalGameContent.Score));
			if (characterType != null)
			{
				retRarity = characterType.Ch_Value;
			}
			else
			{
				Debug.Log(string.Format("Error!! Reward Character id is {0}", Singleton<BattleInfo>.Instance.GetRewardID(GoalGameContent.Score)));
			}
		}
		else if (retRewardType == 1)
		{
			Item itemType = SingletonBehaviour<DBManager>.Instance.GetItem(Singleton<BattleInfo>.Instance.GetRewardID(GoalGameContent.Score));
			if (itemType != null)
			{
				retRarity = itemType.It_Value;
			}
			else
			{
				Debug.Log(string.Format("Error!! Reward Item id is {0}", Singleton<BattleInfo>.Instance.GetRewardID(GoalGameContent.Score)));
			}
		}
	}

	/// <summary>
	/// Wins the kick-off on a 50% base chance plus the management kick-off bonus. During the normal
	/// tutorial, a pending forced result overrides the roll once, and the pending flag is cleared
	/// so later kick-offs roll normally.
	/// </summary>
	public void SetPlayerKickOffWin()
	{
		this.KickOffWin = Util.IsSuccessProbability(100, BattlePlayManager.c_nStartBallOwnRate+Singleton<ManagementManager>.Instance.GetRateKickOff());
		if (SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL) && SingletonBehaviour<TutorialManager>.Instance.SetKickOffWin)
		{
			SingletonBehaviour<TutorialManager>.Instance.SetKickOffWin = false;
			this.KickOffWin = SingletonBehaviour<TutorialManager>.Instance.KickOffWin;
		}
	}

	/// <summary>
	/// Clears the long-pass record and sets the three lines to POS_FW, unlike Initialize, which
	/// uses POS_MF.
	/// </summary>
	public void InitLongPassReceiveCard()
	{
		this.eLongPassLine = eBATTLEPLAY_POSITION.POS_FW;
		this.eLongPassEnemyLine = eBATTLEPLAY_POSITION.POS_FW;
		this.eUserPrevPosition = eBATTLEPLAY_POSITION.POS_FW;
		this.LongPassCard = null;
		this.LongPassReceiveCard = null;
	}

	/// <summary>
	/// Finds the card on the ball owner's side that receives a long pass. On the landing line from
	/// GetLongPassLine, the alive, not blacked-out card with the highest ATB wins, and ties go to
	/// the later slot because of the &lt;= comparison. The line's first card index is the total
	/// card count of the lines before it, taken from GetFormationTotalCount(line - 1). The chosen
	/// slot and its detail position are stored on this instance, along with the landing line, the
	/// enemy line and the user player's position before the pass. BallOwnCard must be set.
	/// </summary>
	public Card SetLongPassReceive()
	{
		User BallOwnUser = BattlePlayManager.Instance.BallOwnCard.m_Owner;
		User EnemyPlayer = BattlePlayManager.Instance.GetLongPassEnemy(BattlePlayManager.Instance.BallOwnCard.m_Owner);
		eBATTLEPLAY_POSITION eLongPassLine = BattlePlayManager.Instance.GetLongPassLine(BattlePlayManager.Instance.BallOwnCard);
		eBATTLEPLAY_POSITION eLongPassEnemyLine = BattlePlayManager.Instance.GetLongPassLineEnemy(eLongPassLine);
		eBATTLEPLAY_POSITION eUserPrevPosition = Singleton<BattleInfo>.Instance.UserPlayer.m_CurrentPosition;
		int nFormationCardCont = BallOwnUser.GetFormationCardCont(eLongPassLine);
		int nFormationTotalCount = BallOwnUser.GetFormationTotalCount(eLongPassLine - 1);
		Card retLongPassCardInfo = null;
		int HighATB = 0;
		this.LongPassFindIndex = 0;
		this.eLongPassDetailPos = eDETAILPOS.CENTER;
		for (int i = 0; i < nFormationCardCont; i++)
		{
			Card card = BallOwnUser.GetCard(nFormationTotalCount + i);
			if (HighATB <= card.ATB && card.IsAlive() && !card.IsBlackOut())
			{
				retLongPassCardInfo = card;
				HighATB = card.ATB;
				this.LongPassFindIndex = i;
				this.eLongPassDetailPos = CardPanelManager.Instance.GetDetailPos(this.LongPassFindIndex, nFormationCardCont);
			}
		}
		// If no card on that line can receive, the card in slot 1 is used anyway. It is given
		// respawn HP if at 0 or below, then respawn status and ATB 1. The line must hold at least
		// two cards for this slot to exist.
		if (retLongPassCardInfo == null)
		{
			Card slotOneCard = BallOwnUser.GetCard(nFormationTotalCount + 1);
			if (slotOneCard.HP <= 0f)
			{
				slotOneCard.HP = BattlePlayManager.Instance.GetRespawnHP(slotOneCard);
			}
			slotOneCard.InitRespawnStatus();
			slotOneCard.ATB = 1;
			retLongPassCardInfo = slotOneCard;
			HighATB = slotOneCard.ATB;
			this.LongPassFindIndex = 1;
			this.eLongPassDetailPos = CardPanelManager.Instance.GetDetailPos(this.LongPassFindIndex, nFormationCardCont);
		}
		this.eLongPassLine = eLongPassLine;
		this.eLongPassEnemyLine = eLongPassEnemyLine;
		this.eUserPrevPosition = eUserPrevPosition;

		return retLongPassCardInfo;
	}

	/// <summary>
	/// Records the current ball owner's card as the passer and the card from SetLongPassReceive as
	/// the receiver; both read the same BallOwnCard, which this method does not change.
	/// </summary>
	public void SetLongPassReceiveCard()
	{
		Card LongPassReceive = this.SetLongPassReceive();
		this.LongPassCard = this.BallOwnCard.m_CardInfo;
		this.LongPassReceiveCard = LongPassReceive;
	}

	/// <summary>
	/// Stops every card's ATB and the round clock before switching to the colosseum-ext fail state,
	/// so no further tick runs play after the fail.
	/// </summary>
	public void BattleStopByColoExtFailCondition()
	{
		CardPanelManager.Instance.SetStopAllCardATB();
		BattlePlayManager.Instance.SetRoundTick(false);
		BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_COLOEXTFAIL);
	}

	/// <summary>
	/// Looks up the damage-cut rate for the nth repeat of an HP-reducing skill. Counts past the end
	/// of the table reuse the last entry, so 6 or more give 0.9. A negative count falls outside the
	/// array.
	/// </summary>
	public float GetDecHPSkillCountDecRate(int nCount)
	{
		if (nCount >= DecHPSkillDecRate.Length)
			return DecHPSkillDecRate[DecHPSkillDecRate.Length-1];

		return DecHPSkillDecRate[nCount];
	}


	/// <summary>
	/// Allocates the per-player content pairs, with slot 0 for the user player and slot 1 for the
	/// rival, and builds the element table. Slot 0 of the element table is never allocated, so
	/// GetResultElement must not be given an element whose integer value is 0.
	/// </summary>
	public BattlePlayManager()
	{
		this.m_PlayerGameContent = new CBattleGameContent[2];
		this.m_PlayerGameContent[0] = new CBattleGameContent();
		this.m_PlayerGameContent[1] = new CBattleGameContent();
		this.m_PlayerLineContent = new CBattleLineContent[2];
		this.m_PlayerLineContent[0] = new CBattleLineContent();
		this.m_PlayerLineContent[1] = new CBattleLineContent();
		this.m_ListElementResult = new List<BattlePlayManager.CElementResult>[6];
		this.m_ListElementResult[5] = new List<BattlePlayManager.CElementResult>();
		this.m_ListElementResult[2] = new List<BattlePlayManager.CElementResult>();
		this.m_ListElementResult[1] = new List<BattlePlayManager.CElementResult>();
		this.m_ListElementResult[4] = new List<BattlePlayManager.CElementResult>();
		this.m_ListElementResult[3] = new List<BattlePlayManager.CElementResult>();
		this.InitElementResult();
	}

	/// <summary>
	/// Damage-cut rates indexed by repeat count, read through GetDecHPSkillCountDecRate.
	/// </summary>
	public float[] DecHPSkillDecRate = new float[] { 0, 0.3f, 0.6f, 0.75f, 0.85f, 0.9f};

	/// <summary>
	/// Teamwork tables indexed by eTEAMWORK_MATCH value and filled from DB properties in
	/// Initialize.
	/// </summary>
	public float[] arTeamworkFactor = new float[4];
	public int[] arTeamworkPlus = new int[4];
	public float[] arMaxTeamwork = new float[4];
	public float[] arMinTeamwork = new float[4];

	public const int c_nStartBallOwnRate = 50;
	public const int c_nStartATB = 15;
	public const int c_nRare = 5;

	public const float c_OneGoalBonus = 0.2f;
	public const float c_MVPBonus = 0.3f;
	public const int c_nCountIncATB = 200;
	public const int c_nIncAGByPass = 200;
	public const float c_fIncAGRateByPass = 5f;
	public const int c_nIncATKByPass = 3;
	public const float c_fIncATKRateByPass = 0.8f;
	public const float c_fRateByBlock = 10f;
	public const float c_fRevisionDecRateDEFEnemy1 = 0.5f;
	public const float c_fRevisionDecRateDEFEnemy2 = 1f;
	public const float c_fRevisionPenetrationEnemy = 0.5f;
	public const float c_fMaxCounterRate = 0.65f;
	public const int c_nMaxDecATBByBlock = 800;
	public const int c_nRevisionDecATBByBlock = -200;
	public const float c_fCriticalAtkMultiple = 0.5f;
	public const float c_fElementAtkMultiple = 0.25f;
	public const float c_fElementDecRateDamage = -0.25f;
	public const int c_nSameDetailPosProbability = 100;
	public const int c_nNearDetailPosProbability = 20;
	public const int c_nMaxTargetCount = 3;
	public const int c_nMaxCardLevel = 60;
	public const float c_fAttackStealReceiveRate = 0.7f;
	public const float c_fDecATKGKbyAttackSteal = 0.3f;
	public const float c_fIncATKGKbyShoot = 0.5f;
	public const int c_nDeadTime = 2;
	public const int c_nMaxSpirits = 300;
	public const float c_fMaxRateSpirits = 3.0f;
	public const int c_nSpiritsStep = 100;
	public const int c_nIncSpiritsByPass = 20;
	public const int c_nIncSpiritsByAttacked = 20;
	public const int c_nStartSpirits = 100;
	public const int c_nSpeedGameRound = 12;

	public const float c_fAtkRatePoint = 10f;
	public const float c_fPassRatePoint = 13.6f;
	public const float c_fShootRatePoint = 10f;
	public const float c_fGoalRatePoint = 11.6f;
	public const float c_fRankPointRate1 = 1f;
	public const float c_fRankPointRate2 = 0.92f;
	public const float c_fRankPointRate3 = 0.84f;

	public const int c_nNormalEndTime = 45;
	public const int c_nPVPEndTime = 45;

	public const float c_fRevisionTime = 3f;
	public const float c_fATBTickTime = 0.025f;
	public const int c_nIncRoundTick = 15;

	/// <summary>
	/// Set in Awake and cleared in OnDestroy; Instance is null outside that window.
	/// </summary>
	private static BattlePlayManager s_Instance = null;

	public static BattlePlayManager Instance
	{
		get
		{
			return BattlePlayManager.s_Instance;
		}
	}

	public User Attacker { get; set; }

	public User Defenser { get; set; }

	public User LineWinner { get; set; }

	public User LineLoser { get; set; }

	public BattleCard AttackCard { get; set; }

	public BattleCard TargetCard { get; set; }

	public User PrevBallOwnUser { get; set; }

	public bool KickOffWin { get; set; }

	public BattleCard BallOwnCard
	{
		get
		{
			return this.m_BallOwnCard;
		}
		set
		{
			this.m_BallOwnCard = value;
		}
	}

	/// <summary>
	/// Setting a non-null receiver also stores its card info in PassReceiveCardCheck; setting null
	/// leaves the last stored card there.
	/// </summary>
	public BattleCard PassReceiveCard
	{
		get
		{
			return this.m_PassReceiveCard;
		}
		set
		{
			this.m_PassReceiveCard = value;
			if (this.m_PassReceiveCard != null)
			{
				this.PassReceiveCardCheck = this.m_PassReceiveCard.m_CardInfo;
			}
		}
	}

	public Card PassReceiveCardCheck { get; set; }

	public Card LongPassCard { get; set; }

	public Card LongPassReceiveCard { get; set; }

	public eBATTLEPLAY_POSITION eLongPassLine { get; set; }

	public eBATTLEPLAY_POSITION eLongPassEnemyLine { get; set; }

	public eBATTLEPLAY_POSITION eUserPrevPosition { get; set; }

	public int LongPassFindIndex { get; set; }

	public eDETAILPOS eLongPassDetailPos { get; set; }

	public bool CounterAttack { get; set; }

	public bool AttackSuccess { get; set; }

	public bool DefenseSuccess { get; set; }

	public bool ShootSuccess { get; set; }

	public bool CounterByAttackSteal { get; set; }

	public bool CounterByStealForLineMove { get; set; }

	public User GoalInUser { get; set; }

	public User GoalKeepUser { get; set; }

	public Card GoalInCard { get; set; }

	public int TurnCount { get; set; }

	public int CurrentTime { get; set; }

	public int m_nMatchMaxPoint;

	public bool m_bEnableRoundTick;

	private float m_fATBTickTime;

	public int m_nRoundTick;

	public int IncRoundTick;

	public User MVPUser { get; set; }

	public Card MVPCard { get; set; }

	public eSTAGERESULT StageResult { get; set; }

	public int IncTimebySkill { get; set; }
	
	public bool ShootChance { get; set; }

	public bool UseSkill { get; set; }

	private BattleCard m_BallOwnCard;

	private BattleCard m_PassReceiveCard;

	private List<BattlePlayManager.CElementResult>[] m_ListElementResult;

	private CBattleGameContent[] m_PlayerGameContent;

	private CBattleLineContent[] m_PlayerLineContent;
	
	public bool OnDecDEF { get; set; }

	/// <summary>
	/// Whole game minutes elapsed, from integer division of ticks by ticks per minute. IncRoundTick
	/// must be non-zero, which Initialize ensures through SetIncRoundTick.
	/// </summary>
	public int Round { get { return m_nRoundTick / IncRoundTick; } }
	public int BattleEndTime { get; set; }

	public float MaxInitATBRate  { get; set; }
	public float MinInitATBRate { get; set; }
	public float MaxActionSpeedRate { get; set; }
	public float MinActionSpeedRate { get; set; }

	public int ClubWarRevisionSkillID { get; set; }
	public int ClubWarRevisionMax { get; set; }

	private const int c_nMaxCardCount = 11;
	private const float c_fDominate = 0.3f;	//"파이트 포인트 관련 로그값(최대값과의 격차 비율)"


	/// <summary>
	/// Registers the singleton and reads four rate properties stored as whole percents, so 120
	/// becomes 1.2, plus the club war revision settings. int.Parse throws if a property is not a
	/// whole number.
	/// </summary>
	private void Awake()
	{
		BattlePlayManager.s_Instance = this;
		int maxATB = int.Parse(SingletonBehaviour<DBManager>.Instance.GetProperty("max_init_atb"));
		MaxInitATBRate = maxATB * 0.01f;
		int minATB = int.Parse(SingletonBehaviour<DBManager>.Instance.GetProperty("min_init_atb"));
		MinInitATBRate = minATB * 0.01f;
		int maxActionSpped = int.Parse(SingletonBehaviour<DBManager>.Instance.GetProperty("max_actionspeed_rate"));
		MaxActionSpeedRate = maxActionSpped * 0.01f;
		int minActionSpeed = int.Parse(SingletonBehaviour<DBManager>.Instance.GetProperty("min_actionspeed_rate"));
		MinActionSpeedRate = minActionSpeed * 0.01f;

		ClubWarRevisionSkillID = int.Parse(SingletonBehaviour<DBManager>.Instance.GetProperty("clubwar_revision_skill"));
		ClubWarRevisionMax = int.Parse(SingletonBehaviour<DBManager>.Instance.GetProperty("clubwar_revision_skill_max"));
	}

	private void OnDestroy()
	{
		BattlePlayManager.s_Instance = null;
	}

	/// <summary>
	/// Resets all match state, then sets the match max point and 5 ticks per minute. It initializes
	/// both players' cards and contents, places both sides at POS_MF, seeds Unity's random
	/// generator from the elapsed time and loads the four teamwork tables. BattleInfo must already
	/// hold both players and the match.
	/// </summary>
	public void Initialize()
	{
		this.Attacker = null;
		this.Defenser = null;
		this.LineWinner = null;
		this.LineLoser = null;
		this.AttackCard = null;
		this.TargetCard = null;
		this.PrevBallOwnUser = null;
		this.BallOwnCard = null;
		this.KickOffWin = false;
		this.PassReceiveCard = null;
		this.PassReceiveCardCheck = null;
		this.LongPassCard = null;
		this.LongPassReceiveCard = null;
		this.eLongPassLine = eBATTLEPLAY_POSITION.POS_MF;
		this.eLongPassEnemyLine = eBATTLEPLAY_POSITION.POS_MF;
		this.eUserPrevPosition = eBATTLEPLAY_POSITION.POS_MF;
		this.LongPassFindIndex = 0;
		this.eLongPassDetailPos = eDETAILPOS.CENTER;
		this.CounterAttack = false;
		this.AttackSuccess = false;
		this.DefenseSuccess = false;
		this.ShootSuccess = false;
		this.CounterByAttackSteal = false;
		this.CounterByStealForLineMove = false;
		this.GoalInUser = null;
		this.GoalKeepUser = null;
		this.GoalInCard = null;
		this.TurnCount = 1;
		this.CurrentTime = 0;
		this.MVPUser = null;
		this.MVPCard = null;
		this.StageResult = eSTAGERESULT.NOTHING;
		this.IncTimebySkill = 0;
		this.ShootChance = false;
		this.UseSkill = false;

		this.m_nMatchMaxPoint = 0;
		this.m_bEnableRoundTick = false;
		this.m_fATBTickTime = 0f;
		this.m_nRoundTick = 0;
		this.IncRoundTick = 0;
		this.BattleEndTime = 0;
		int point = 0;

		// A colosseum champion match scores 1500 plus 70 per champion level, so level 3 gives
		// 1710. PVP uses the league's base score, and every other match uses its own score.
		if (Singleton<BattleInfo>.Instance.BattleMatch is RMatch && Singleton<ColosseumManager>.Instance.ChampMatchLv != 0)
		{
			point = 1500 + Singleton<ColosseumManager>.Instance.ChampMatchLv * 70;
			BattlePlayManager.Instance.SetIncRoundTick(c_fRevisionTime);
		}
		else if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.PVP)
		{
			point = SingletonBehaviour<DBManager>.Instance.GetPVPRewardItem((int)Singleton<PVPLeagueManager>.Instance.PVPLeague).Pr_Base_Score;
			BattlePlayManager.Instance.SetIncRoundTick(c_fRevisionTime);
		}
		else
		{
			point = Singleton<BattleInfo>.Instance.BattleMatch.match_score;
			BattlePlayManager.Instance.SetIncRoundTick(c_fRevisionTime);
		}

		BattlePlayManager.Instance.SetMatchMaxPoint(point);
		Singleton<BattleInfo>.Instance.UserPlayer.SetMaxMatchPoint(point);
		Singleton<BattleInfo>.Instance.RivalPlayer.SetMaxMatchPoint(point);
        
		this.InitPlayersAllCardInfo();
        Singleton<BattleInfo>.Instance.UserPlayer.m_CurrentPosition = eBATTLEPLAY_POSITION.POS_MF;
        Singleton<BattleInfo>.Instance.RivalPlayer.m_CurrentPosition = eBATTLEPLAY_POSITION.POS_MF;
		UnityEngine.Random.seed = (int)(Time.time * 1000);


		int nPersent = 0;

		// Percent properties become fractions, so 20 becomes 0.2. The table slots are 0 for the
		// default keys, 1 for colosseum, 2 for colosseum-ext and 3 for PVP.
		arTeamworkFactor[0] = SingletonBehaviour<DBManager>.Instance.GetfloatProperty("teamwork_factor", BattlePlayManager.c_fATBTickTime);
		arTeamworkPlus[0] = SingletonBehaviour<DBManager>.Instance.GetIntProperty("teamwork_plus", 0);
		nPersent = SingletonBehaviour<DBManager>.Instance.GetIntProperty("max_teamwork", 20);
		arMaxTeamwork[0] = nPersent * 0.01f;
		nPersent = SingletonBehaviour<DBManager>.Instance.GetIntProperty("min_teamwork", 2);
		arMinTeamwork[0] = nPersent * 0.01f;


		//colo
		arTeamworkFactor[1] = SingletonBehaviour<DBManager>.Instance.GetfloatProperty("colo_teamwork_factor", BattlePlayManager.c_fATBTickTime);
		arTeamworkPlus[1] = SingletonBehaviour<DBManager>.Instance.GetIntProperty("colo_teamwork_plus", 0);
		nPersent = SingletonBehaviour<DBManager>.Instance.GetIntProperty("colo_max_teamwork", 20);
		arMaxTeamwork[1] = nPersent * 0.01f;
		nPersent = SingletonBehaviour<DBManager>.Instance.GetIntProperty("colo_min_teamwork", 2);
		arMinTeamwork[1] = nPersent * 0.01f;


		//coloext
		arTeamworkFactor[2] = SingletonBehaviour<DBManager>.Instance.GetfloatProperty("coloext_teamwork_factor", 0);
		arTeamworkPlus[2] = SingletonBehaviour<DBManager>.Instance.GetIntProperty("coloext_teamwork_plus", 0);
		nPersent = SingletonBehaviour<DBManager>.Instance.GetIntProperty("coloext_max_teamwork", 0);
		arMaxTeamwork[2] = nPersent * 0.01f;
		nPersent = SingletonBehaviour<DBManager>.Instance.GetIntProperty("coloext_min_teamwork", 0);
		arMinTeamwork[2] = nPersent * 0.01f;

		arTeamworkFactor[3] = SingletonBehaviour<DBManager>.Instance.GetfloatProperty("pvp_teamwork_factor", BattlePlayManager.c_fATBTickTime);
		arTeamworkPlus[3] = SingletonBehaviour<DBManager>.Instance.GetIntProperty("pvp_teamwork_plus", 0);
		nPersent = SingletonBehaviour<DBManager>.Instance.GetIntProperty("pvp_max_teamwork", 20);
		arMaxTeamwork[3] = nPersent * 0.01f;
		nPersent = SingletonBehaviour<DBManager>.Instance.GetIntProperty("pvp_min_teamwork", 2);
		arMinTeamwork[3] = nPersent * 0.01f;
	}

	/// <summary>
	/// Advances the round clock in fixed steps. fixedDeltaTime accumulates until it reaches 0.025
	/// s; then one tick runs and the accumulator resets to 0, discarding that step's delta.
	/// </summary>
	private void FixedUpdate()
	{

		if (!this.m_bEnableRoundTick)
		{
			return;
		}
		else
		{
			if (this.m_fATBTickTime >= BattlePlayManager.c_fATBTickTime)
			{
				this.m_fATBTickTime = 0f;
				// Each tick runs the same per-tick card updates for the user player and then the
				// rival, and adds one battle spirit to each.
				this.m_nRoundTick++;
				Singleton<BattleInfo>.Instance.UserPlayer.IncCardsHPByATBTick();
				Singleton<BattleInfo>.Instance.RivalPlayer.IncCardsHPByATBTick();
				Singleton<BattleInfo>.Instance.UserPlayer.AllCardsUsedSKEffectClear();
				Singleton<BattleInfo>.Instance.RivalPlayer.AllCardsUsedSKEffectClear();
				Singleton<BattleInfo>.Instance.UserPlayer.ClearPrevCardSkillEffect();
				Singleton<BattleInfo>.Instance.RivalPlayer.ClearPrevCardSkillEffect();
				Singleton<BattleInfo>.Instance.UserPlayer.AllCardsEndEffectCountSkillClear();
				Singleton<BattleInfo>.Instance.RivalPlayer.AllCardsEndEffectCountSkillClear();

				Singleton<BattleInfo>.Instance.UserPlayer.BattleSpirits +=1;
				Singleton<BattleInfo>.Instance.RivalPlayer.BattleSpirits +=1;

				Singleton<BattleInfo>.Instance.UserPlayer.MustInitIncByPass();
				Singleton<BattleInfo>.Instance.RivalPlayer.MustInitIncByPass();

				if (CommandPanelManager.Instance.LabelTime != null)
				{
					// The label shows whole minutes from Round and seconds from the tick's place
					// within the minute; with 5 ticks per minute, tick 13 shows 02:36.
					int nSec = (int)((this.m_nRoundTick*(60.0f / (float)this.IncRoundTick)) % 60);


					CommandPanelManager.Instance.LabelTime.text = string.Format("{0:d2}:{1:d2}", this.Round, nSec);
				}
				int TickCheck = 0;
				TickCheck += Singleton<BattleInfo>.Instance.UserPlayer.CreatePassiveSkillByTick();
				TickCheck += Singleton<BattleInfo>.Instance.RivalPlayer.CreatePassiveSkillByTick();

				// Card skill icons are refreshed only when the summed passive-skill counts for
				// this tick are non-zero.
				if(TickCheck!=0)
					CardPanelManager.Instance.ShowAllCardSkillEffectIcon(false);

				BattleSkillManager.Instance.CreateTickWeatherSkill((int)Singleton<BattleInfo>.Instance.Weather);
				BattleSkillManager.Instance.CreateTickWeatherSkill((int)Singleton<BattleInfo>.Instance.WeatherExt);

				// In colosseum-ext chapters the fail condition is checked on every tick and stops
				// the battle once it is met.
				if (Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.COLOSSEUMEXT)
				{
					bool Condition = Singleton<ColosseumExtManager>.Instance.IsNowFailCondition();
					if (Condition)
					{
						BattleStopByColoExtFailCondition();
					}
				}
			}
			else
			{
				this.m_fATBTickTime += UnityEngine.Time.fixedDeltaTime;
			}
		}
	}

	/// <summary>
	/// Initializes all 11 card slots of each player with its owner and type, then resets both game
	/// contents and both line contents, with index 0 for the user player and 1 for the rival.
	/// </summary>
	public void InitPlayersAllCardInfo()
	{
		Player userPlayer = Singleton<BattleInfo>.Instance.UserPlayer;
		Enemy rivalPlayer = Singleton<BattleInfo>.Instance.RivalPlayer;

		for (int nCardIndex = 0; nCardIndex < c_nMaxCardCount; nCardIndex++)
		{
			Card card = userPlayer.GetCard(nCardIndex);
			card.Init(userPlayer.GetType(), userPlayer);

			card = rivalPlayer.GetCard(nCardIndex);
			card.Init(rivalPlayer.GetType(), rivalPlayer);
		}
		this.m_PlayerGameContent[0].InitContent();
		this.m_PlayerGameContent[1].InitContent();
		this.m_PlayerLineContent[0].InitContent(userPlayer);
		this.m_PlayerLineContent[1].InitContent(rivalPlayer);
	}

	/// <summary>
	/// Builds the element table. Each source element's list holds one element it beats and one it
	/// loses to, so GetResultElement treats every other pairing as a draw. For example, the list at
	/// index 1 beats wind and loses to darkness.
	/// </summary>
	private void InitElementResult()
	{
		this.m_ListElementResult[5].Clear();
		this.m_ListElementResult[4].Clear();
		this.m_ListElementResult[2].Clear();
		this.m_ListElementResult[1].Clear();
		this.m_ListElementResult[3].Clear();
		this.m_ListElementResult[1].Add(new BattlePlayManager.CElementResult(eRESULT_ELEMENT.WIN, eChElement.wind));
		this.m_ListElementResult[1].Add(new BattlePlayManager.CElementResult(eRESULT_ELEMENT.LOSE, eChElement.darkness));
		this.m_ListElementResult[3].Add(new BattlePlayManager.CElementResult(eRESULT_ELEMENT.WIN, eChElement.electric));
		this.m_ListElementResult[3].Add(new BattlePlayManager.CElementResult(eRESULT_ELEMENT.LOSE, eChElement.fire));
		this.m_ListElementResult[2].Add(new BattlePlayManager.CElementResult(eRESULT_ELEMENT.WIN, eChElement.light));
		this.m_ListElementResult[2].Add(new BattlePlayManager.CElementResult(eRESULT_ELEMENT.LOSE, eChElement.wind));
		this.m_ListElementResult[4].Add(new BattlePlayManager.CElementResult(eRESULT_ELEMENT.WIN, eChElement.darkness));
		this.m_ListElementResult[4].Add(new BattlePlayManager.CElementResult(eRESULT_ELEMENT.LOSE, eChElement.electric));
		this.m_ListElementResult[5].Add(new BattlePlayManager.CElementResult(eRESULT_ELEMENT.WIN, eChElement.fire));
		this.m_ListElementResult[5].Add(new BattlePlayManager.CElementResult(eRESULT_ELEMENT.LOSE, eChElement.light));
	}

	/// <summary>
	/// Indexes the content pair directly by the enum's integer value.
	/// </summary>
	public CBattleGameContent GetGameContent(ePLAYER player)
	{
		return this.m_PlayerGameContent[(int)player];
	}

	/// <summary>
	/// A Player gets slot 0; any other User, including null, gets slot 1.
	/// </summary>
	public CBattleGameContent GetGameContent(User player)
	{
		if (player is Player)
		{
			return this.m_PlayerGameContent[0];
		}
		return this.m_PlayerGameContent[1];
	}

	public CBattleLineContent GetLineContent(ePLAYER player)
	{
		return this.m_PlayerLineContent[(int)player];
	}

	public CBattleLineContent GetLineContent(User player)
	{
		if (player is Player)
		{
			return this.m_PlayerLineContent[0];
		}
		return this.m_PlayerLineContent[1];
	}

	/// <summary>
	/// Compares the current Attacker with the user player, so the result changes whenever the
	/// attacker changes later.
	/// </summary>
	public bool IsUserPlayerFirstAttacker()
	{
		return BattlePlayManager.Instance.Attacker == Singleton<BattleInfo>.Instance.UserPlayer;
	}

	/// <summary>
	/// Uses the same mapping as GetLongPassEnemy: a Player's enemy is the rival, and anyone else's
	/// is the user player.
	/// </summary>
	public User GetEnemyUser(User player)
	{
		if (player is Player)
		{
			return Singleton<BattleInfo>.Instance.RivalPlayer;
		}
		return Singleton<BattleInfo>.Instance.UserPlayer;
	}

	/// <summary>
	/// Scans the source element's list for the target and returns WIN or LOSE if it is listed, and
	/// DRAW otherwise.
	/// </summary>
	public eRESULT_ELEMENT GetResultElement(eChElement SourceElement, eChElement TargetElement)
	{
		for (int i = 0; i < this.m_ListElementResult[(int)SourceElement].Count; i++)
		{
			BattlePlayManager.CElementResult CElementResult = this.m_ListElementResult[(int)SourceElement][i];
			if (CElementResult.eElement == TargetElement)
			{
				return CElementResult.eResult;
			}
		}
		return eRESULT_ELEMENT.DRAW;
	}

	public void SetElementWinner()
	{
		eRESULT_ELEMENT attackerResult = eRESULT_ELEMENT.DRAW;
		eRESULT_ELEMENT defenserResult = eRESULT_ELEMENT.DRAW;
		if (attackerResult == eRESULT_ELEMENT.WIN)
		{
			this.Attacker.RetElement = eRESULT_ELEMENT.WIN;
			this.Defenser.RetElement = eRESULT_ELEMENT.LOSE;
		}
		else if (defenserResult == eRESULT_ELEMENT.WIN)
		{
			this.Attacker.RetElement = eRESULT_ELEMENT.LOSE;
			this.Defenser.RetElement = eRESULT_ELEMENT.WIN;
		}
		else
		{
			this.Attacker.RetElement = eRESULT_ELEMENT.DRAW;
			this.Defenser.RetElement = eRESULT_ELEMENT.DRAW;
		}
	}

	/// <summary>
	/// Records the line winner as the scorer, the line loser as the conceding side, and the
	/// shooting card, for SetInitAfterGoal to consume. Call it while LineWinner and LineLoser still
	/// hold the shot's contest.
	/// </summary>
	public bool SetGoalInUserGoalKeepUser(Card ShootCard)
	{
		this.GoalInUser = this.LineWinner;
		this.GoalKeepUser = this.LineLoser;
		this.GoalInCard = ShootCard;
		return false;
	}

	/// <summary>
	/// Pairs a target element with the result that the owning source element gets against it.
	/// </summary>
	public class CElementResult
	{
		public eRESULT_ELEMENT eResult;

		public eChElement eElement;

		public CElementResult()
		{
		}

		public CElementResult(eRESULT_ELEMENT result, eChElement element)
		{
			this.eResult = result;
			this.eElement = element;
		}
	}
}
