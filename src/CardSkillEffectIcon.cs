/*
 * Animates an effect badge in two stages. It first slides up 20 units while fading in. After
 * holding for about a second, it slides up another 20 units while fading out. It then destroys
 * itself and runs the optional end action. Every delay is offset by index × 0.1 seconds, so
 * stacked badges appear and leave one after another.
 */
using UnityEngine;
using System.Collections;
using System;

public class CardSkillEffectIcon : MonoBehaviour
{
	private const float c_fDuration = 0.2f;
	private const float c_fDelay = 0.1f;

	private Transform m_transform;
	public UISprite SprBG;
	public UISprite SprValueBG;
	public UISprite SprIcon;
	public UILabel LabelValue;

	private TweenPosition TwPos;
	private TweenAlpha TwAlpha;

	private int m_nIndex;
	private Action m_EndAction;

	public int Index
	{
		get
		{ 
			return m_nIndex;
		}
	}

	public TweenPosition Tween
	{
		get
		{
			return TwPos;
		}
	}

	public void SetObject (CardSkillEffect EffectInfo, int nIndex, float fStartY, float fHeight)
	{
		m_transform = transform;

		m_nIndex = nIndex;

		m_EndAction = null;

		bool bBuffEffect = BattleSkillManager.Instance.IsSkillEffectBuff (EffectInfo.m_eEffect);
		SprBG.spriteName = GetSprBGName (bBuffEffect);
		SprValueBG.spriteName = GetSprValueBGName (bBuffEffect);
		LabelValue.text = BattleSkillManager.Instance.GetEffectValue (EffectInfo.m_eEffect, EffectInfo.m_fValue);
		LabelValue.effectColor = BattleSkillManager.Instance.GetSkillEffectIconColor (bBuffEffect);
		BattleSkillManager.Instance.SetCardSkillEffectIcon (SprIcon, EffectInfo.m_eEffect);

		// Example: fStartY 10, index 2 and height 30 give a target of y 70 and z -0.2, with a
		// start position 20 below at y 50.
		float nY = fStartY + m_nIndex * fHeight;
		Vector3 vecTarget = Vector3.up * nY + Vector3.back * m_nIndex * c_fDelay;
		Vector3 vecInitial = vecTarget + Vector3.up * -20.0f;
		m_transform.localPosition = vecInitial;

		TwPos = TweenPosition.Begin (gameObject, c_fDuration, vecTarget);
		TwPos.delay = m_nIndex * c_fDelay;
		TwPos.onFinished = EndMoveIn;

		TwAlpha = TweenAlpha.Begin (gameObject, c_fDuration, 1f);
		TwAlpha.delay = m_nIndex * c_fDelay;
	}

	public void SetLastIndexAction (Action EndAction)
	{
		m_EndAction = EndAction;
	}

	private string GetSprBGName (bool bBuffEffect)
	{
		return bBuffEffect ? "ef_skill_back_blue_s" : "ef_skill_back_org_s";
	}

	private string GetSprValueBGName (bool bBuffEffect)
	{
		return bBuffEffect ? "ef_skill_info_blue" : "ef_skill_info_org";
	}

	private void EndMoveIn (UITweener tween)
	{
		StartCoroutine (StartMoveOutCoroutine ());
	}

	private IEnumerator StartMoveOutCoroutine ()
	{
		// TweenPosition.Begin reuses the tween on this object, so the old callback is cleared
		// first and one frame passes; otherwise EndMoveIn could fire again.
		TwPos.onFinished = null;
		yield return null;

		Vector3 EndPos = m_transform.localPosition + Vector3.up * 20.0f;

		TwPos = TweenPosition.Begin (gameObject, c_fDuration, EndPos);
		// The hold grows with the index, so badge 2 waits 1.2 seconds before moving out.
		TwPos.delay = 1f + m_nIndex * c_fDelay;
		TwPos.onFinished = EndMoveOut;

		TwAlpha = TweenAlpha.Begin (gameObject, c_fDuration, 0f);
		TwAlpha.delay = 1f + m_nIndex * c_fDelay;
	}

	private void EndMoveOut (UITweener tween)
	{
		// Unity defers Destroy until the end of the frame, so the end action below still runs on a
		// live object.
		Destroy (gameObject);

		if (m_EndAction != null)
		{
			m_EndAction ();
		}
	}
}
