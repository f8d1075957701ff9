using UnityEngine;

/// <summary>
/// Hands out the BattleAI of the battle cards and estimates damage for AI decisions.
/// </summary>
public class BattleAIManager : Singleton<BattleAIManager>
{
	/// <summary>
	/// Drops the AI of every card slot of both lines; CreateAI then gives it back to the cards in
	/// play. The line-push cards keep theirs (CreateAI(BattleCard) renews it).
	/// </summary>
	public void Initialize()
	{
		ClearAI(Singleton<BattleInfo>.Instance.UserPlayer);
		ClearAI(Singleton<BattleInfo>.Instance.RivalPlayer);
	}

	void ClearAI(User player)
	{
		Transform pCardsParent = CardPanelManager.Instance.GetPlayerCardsParent(player);
		for (int i = 0; i < pCardsParent.childCount; ++i)
		{
			pCardsParent.GetChild(i).GetComponent<BattleCard>().m_BattleAI = null;
		}
	}

	/// <summary>
	/// Gives an AI to each of the player's cards in play in the current line.
	/// </summary>
	public void CreateAI(User player)
	{
		Transform pCardsParent = CardPanelManager.Instance.GetPlayerCardsParent(player);
		for (int i = 0; i < pCardsParent.childCount; ++i)
		{
			GameObject CardObject = pCardsParent.GetChild(i).gameObject;
			if (!CardObject.activeSelf)
				continue;

			CreateAI(CardObject.GetComponent<BattleCard>());
		}
	}

	public void CreateAI(BattleCard AICard)
	{
		AICard.m_BattleAI = new BattleAI();
	}

	/// <summary>
	/// The damage a shot by ShootCard would do to the keeper GKCard, worked out as
	/// BattleCard.SetShootDamage does for a keeper target but without a critical.
	/// </summary>
	public int GetSampleShootDamage(Card ShootCard, Card GKCard)
	{
		float fRateDamage = 0f;
		if (BattlePlayManager.Instance.GetResultElement(ShootCard.data.CharInfo.Ch_Element, GKCard.data.CharInfo.Ch_Element) == eRESULT_ELEMENT.WIN)
		{
			fRateDamage = BattlePlayManager.Instance.GetElementWinRateDamage(ShootCard);
		}
		fRateDamage += ShootCard.AddIncRateDamageToGK;

		int nATK = ShootCard.ATK;
		nATK += (int)((float)ShootCard.data.Attack * GKCard.DecRateInflictedRateAtkSteal);
		nATK += (int)((float)nATK * fRateDamage);
		// The shot is split over the shooter's targets like a real one.
		nATK /= Mathf.Max(1, CardPanelManager.Instance.m_TargetObjectList.Count);

		int nDamage = BattlePlayManager.Instance.GetCardAttackDamage(ShootCard, nATK, GKCard);
		nDamage += (int)((float)nDamage * 0.5f);
		return GKCard.GetDamageBySkill(ShootCard, GKCard, nDamage);
	}
}
