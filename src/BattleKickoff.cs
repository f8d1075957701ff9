/*
 * Plays the kickoff coin toss as a chain of callbacks: flipping coin, then the winner's coin, the
 * coin effect and the kickoff text. Each step's OnFinished handler or coroutine starts the next
 * one, and m_bUserKickoffWin picks the user or rival coin and the direction the black bar moves.
 * After the text appears, the sequence calls the pause action and holds. PlayPauseKickOff must
 * then be called to reverse the text tweens, which call the end action and deactivate the object.
 * The coroutines need this GameObject to stay active while the sequence runs.
 */
using UnityEngine;

public class BattleKickoff : MonoBehaviour
{
	#region Private Constants

	/// <summary>
	/// 블랙 바, 코인 양면 기반 시작 위치값
	/// </summary>
	const float c_fWinBlackBGPosY = 320.0f;

	/// <summary>
	/// 코인 시작 이펙트의 양며 값
	/// </summary>
	const string c_strWinCoinUser = "winCoinEFBlue05";
	const string c_strWinCoinRival = "winCoinEFOrg05";

	#endregion

	#region Public Variables

	public UISpriteAnimationInstant SprAnimWinFlippingCoin;
	public UISpriteAnimationInstant SprAnimWinCoinUser;
	public UISpriteAnimationInstant SprAnimWinCoinRival;
	public UISpriteAnimationInstant SprAnimCoinWinEff;
	public UISpriteAnimationInstant SprAnimEffectRing;
	public UISprite SprBlackBG;
	public UISprite SprWinCoin;
	public Transform ParentKickoffText;
	public Transform ParentTextEffect;

	/// <summary>
	/// Set on each play; it picks the user or rival coin animation, the coin sprite and the
	/// direction of the bar.
	/// </summary>
	bool m_bUserKickoffWin;
	/// <summary>
	/// Called once the reversed text scale tween finishes.
	/// </summary>
	System.Action m_EndKickoffAction;
	/// <summary>
	/// Called 1.3 seconds after the kickoff text appears; the sequence then waits for
	/// PlayPauseKickOff.
	/// </summary>
	System.Action m_PauseKickoffAction;

	#endregion

	#region Initialize

	/// <summary>
	/// Hides every part and parks the black bar at the origin with its CSwitchPosition off, so a
	/// repeated play starts from the same state.
	/// </summary>
	void Initialize()
	{
		SprAnimWinFlippingCoin.gameObject.SetActive(false);
		SprAnimWinCoinUser.gameObject.SetActive(false);
		SprAnimWinCoinRival.gameObject.SetActive(false);
		SprAnimCoinWinEff.gameObject.SetActive(false);
		SprAnimEffectRing.gameObject.SetActive(false);
		SprBlackBG.gameObject.SetActive(false);
		SprWinCoin.gameObject.SetActive(false);
		ParentKickoffText.gameObject.SetActive(false);
		ParentTextEffect.gameObject.SetActive(false);
		SprBlackBG.GetComponent<CSwitchPosition>().enabled = false;
		SprBlackBG.transform.localPosition = Vector3.zero;
	}

	#endregion

	#region Start Battle Kickoff

	/// <summary>
	/// 게임 킥오프/애니메이션
	/// </summary>
	/// <param name="UserKickoffWin"></param>
	/// <param name="EndKickoffAction"></param>
	/// <param name="PauseKickoffAction"></param>
	public void PlayBattleKickoff(bool UserKickoffWin, System.Action EndKickoffAction, System.Action PauseKickoffAction)
	{
		Initialize();

		m_bUserKickoffWin = UserKickoffWin;
		m_EndKickoffAction = EndKickoffAction;
		m_PauseKickoffAction = PauseKickoffAction;

		SprBlackBG.gameObject.SetActive(true);

		SprAnimWinFlippingCoin.Reset();
		// The flipping coin's finish starts the second stage.
		SprAnimWinFlippingCoin.GetComponent<UISpriteAnimationInstant>().OnFinished = EndAnimWinFlippingCoin;

		SprWinCoin.spriteName = m_bUserKickoffWin ? c_strWinCoinUser : c_strWinCoinRival;

		// A user win gives a bar target of y 320 and a rival win gives y -320; CSwitchPosition
		// stays disabled until EndAnimWinFlippingCoin enables it.
		var pos = m_bUserKickoffWin ? c_fWinBlackBGPosY : -c_fWinBlackBGPosY;
		SprBlackBG.GetComponent<CSwitchPosition>().SetPosition(Vector3.zero, Vector3.up * pos);

		CSoundManager.Instance.PlaySound("snd_match_kickoff_1_part1", true);
	}

	private void EndAnimWinFlippingCoin()
	{
		SprAnimWinCoinUser.Reset();
		SprAnimWinCoinRival.Reset();

		// Only the winner's coin animation is shown; both coins get the same finish handler, so
		// EndAnimWinCoin runs for either side.
		SprAnimWinCoinUser.gameObject.SetActive(m_bUserKickoffWin);
		SprAnimWinCoinRival.gameObject.SetActive(!m_bUserKickoffWin);

		SprAnimWinCoinUser.OnFinished = EndAnimWinCoin;
		SprAnimWinCoinRival.OnFinished = EndAnimWinCoin;

		SprAnimEffectRing.Reset();

		SprBlackBG.GetComponent<CSwitchPosition>().enabled = true;

		CSoundManager.Instance.PlaySound("snd_match_kickoff_1_part2", true);
	}

	private void EndAnimWinCoin()
	{
		SprWinCoin.gameObject.SetActive(true);

		StartCoroutine(EnableCoinWinEff());
	}

	private System.Collections.IEnumerator EnableCoinWinEff()
	{
		// 킥오프 이펙트 나머지 애니메이션 호출
		yield return new WaitForSeconds(0.5f);

		// The coin effect's finish leads on to the kickoff text, after a further 0.5 seconds.
		SprAnimCoinWinEff.Reset();
		SprAnimCoinWinEff.OnFinished = EndCoinWinEff;
	}

	private void EndCoinWinEff()
	{
		StartCoroutine(EnableKickoffText());
	}

	private System.Collections.IEnumerator EnableKickoffText()
	{
		yield return new WaitForSeconds(0.5f);

		ParentKickoffText.gameObject.SetActive(true);
		ParentTextEffect.gameObject.SetActive(true);

		var TwScaleText = ParentKickoffText.GetComponent<TweenScale>();
		TwScaleText.Reset();
		TwScaleText.Play(true);
		// Clears any EndBattleKickoff hook left by an earlier PlayPauseKickOff, so the forward
		// play does not end the kickoff.
		TwScaleText.onFinished = null;

		var TwAlphaGroupText = ParentKickoffText.GetComponent<TweenAlphaGroup>();
		TwAlphaGroupText.Reset();
		TwAlphaGroupText.Play(true);

		CSoundManager.Instance.PlaySound("snd_match_kickoff_2", true);

		yield return new WaitForSeconds(1.3f);

		// The null check lets callers pass no pause action; the sequence still holds until
		// PlayPauseKickOff is called.
		if (null != m_PauseKickoffAction)
		{
			m_PauseKickoffAction();
		}

		SprWinCoin.gameObject.SetActive(false);
	}

	public void PlayPauseKickOff()
	{
		var TwScaleText = ParentKickoffText.GetComponent<TweenScale>();
		// Plays the text tweens in reverse; only the scale tween's finish ends the kickoff.
		TwScaleText.Play(false);
		TwScaleText.onFinished = EndBattleKickoff;

		var TwAlphaGroupText = ParentKickoffText.GetComponent<TweenAlphaGroup>();
		TwAlphaGroupText.Play(false);
	}

	private void EndBattleKickoff(UITweener tween)
	{
		if (null != m_EndKickoffAction)
		{
			m_EndKickoffAction();
		}

		// The object has to be active again before the next PlayBattleKickoff can run its
		// coroutines.
		gameObject.SetActive(false);
	}

	#endregion
}
