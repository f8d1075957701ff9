/*
 * Shows a floating number for a skill effect value on a card. It uses the increase or decrease
 * group depending on whether the effect counts as a buff. SetEffect must run before Start, because
 * Start's coroutine reads m_Index to wait Index × 0.5 seconds before showing. When the alpha group
 * finishes, the item removes itself from the owner's list and destroys itself.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class CardSkillEffectHP : MonoBehaviour
{
	private const float c_fInterval = 0.5f;

	public Transform m_Parent;

	public Transform m_ParentInc;
	public Transform m_ParentDec;

	public TweenPosition m_TwPos;

	private int m_Index;
	private BattleCard m_OwnCard;
	// Use this for initialization
	private void Start ()
	{
		m_Parent.gameObject.SetActive (false);

		StartCoroutine (ShowCoroutine ());
	}

	public void SetEffect (BattleCard BattleOwnCard, int Index, eSKEFFECT type, float value)
	{
		m_OwnCard = BattleOwnCard;
		m_Index = Index;

		bool Inc = BattleSkillManager.Instance.IsSkillEffectBuff (type);
		m_ParentInc.gameObject.SetActive (Inc);
		m_ParentDec.gameObject.SetActive (!Inc);

		// Rounds to three decimals before formatting, so 1.23456 becomes 1.235.
		value = (float)Math.Round (value, 3);

		Transform NumParent = Inc ? m_ParentInc : m_ParentDec;
		NumParent.Find ("LabelValue").GetComponent<UILabel> ().text = BattleSkillManager.Instance.GetEffectValue (type, value);
		NumParent.Find ("SprType").GetComponent<UISprite> ().spriteName = BattleSkillManager.Instance.GetEffectTypeSpriteName (type);
		Singleton<ResourceManager>.Instance.SetSpriteOriginScale (NumParent.Find ("SprType").GetComponent<UISprite> ());
		// Vector3.back makes z negative: for index 2, the number moves from (0, 0, -5) to (0, 50,
		// -5), so each later item gets its own depth.
		m_TwPos.from = Vector3.back * (3 + m_Index);
		m_TwPos.to = Vector3.up * 50 + Vector3.back * (3 + m_Index);
	}

	private IEnumerator ShowCoroutine ()
	{
		yield return new WaitForSeconds (m_Index * c_fInterval);
		m_Parent.gameObject.SetActive (true);

		m_Parent.GetComponent<TweenAlphaGroup> ().onFinished = EndTwAlphaGroup;
	}

	private void EndTwAlphaGroup (UITweener tween)
	{
		if (m_OwnCard != null)
		{
			m_OwnCard.CardSkillEffectHPList.Remove (this);
		}
		Destroy (gameObject);
	}
}
