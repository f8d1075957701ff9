/*
 * Animates the ball for a long pass. It rises from the passing card, spins at a waiting spot, then
 * drops toward an end spot for its side. Initialize must run first, because it fills the per-side
 * panel scales and the ball's offset inside a card, and every later placement uses both.
 * SetBattleLongPass starts a chain in which each stage starts the next through a tween's
 * onFinished or a coroutine. The caller's action runs only when the final drop ends.
 * ShowLongPassBall instead parks the ball at its start spot with every tween stopped.
 */
using UnityEngine;
using System.Collections;

public class BattleLongPass : MonoBehaviour
{
	/// <summary>
	/// Vertical offset below the card's ball slot, multiplied by the side's panel scale in
	/// GetStartBallPos.
	/// </summary>
	private const float c_fRevisionPos = -25.0f;
	private const float c_fStartMoveTime = 0.25f;
	private const float c_fBallWaitTime = 1.1f;
	private const float c_fEndMoveTime = 0.2f;

	public Transform ParentBall;

	public TweenPosition TwPosBall;
	public Tween360Rotation TwRotBall;
	public TweenScale TwScaleBall;

	/// <summary>
	/// Index 0 holds the user's card panel x scale and index 1 the rival's. Both stay 0 until
	/// Initialize runs, which would give the ball zero width and height.
	/// </summary>
	float[] arCardPanelScale = new float[2];

	/// <summary>
	/// Waiting and end spots, indexed like arCardPanelScale by the side that passes.
	/// </summary>
	Vector3[] arWaitBallPos = new Vector3[] { new Vector3(0.0f, 34.0f, 0.0f), new Vector3(0.0f, 128.0f, 0.0f) };
	Vector3[] arEndBallPos = new Vector3[] { new Vector3(0.0f, -170.0f, 0.0f), new Vector3(0.0f, 200.0f, 0.0f) };

	int LongPassIndex = -1;

	Vector3 BallStartPos;
	Vector3 BallOwnPos;
	System.Action m_ActionLongPass;

	void Start()
	{
		ParentBall.gameObject.SetActive(false);
	}

	public void Initialize()
	{
		arCardPanelScale[0] = CardPanelManager.Instance.GetPlayerCardsParent(Singleton<BattleInfo>.Instance.UserPlayer).Find("BattleCard0").localScale.x;
		arCardPanelScale[1] = CardPanelManager.Instance.GetPlayerCardsParent(Singleton<BattleInfo>.Instance.RivalPlayer).Find("BattleCard0").localScale.x;

		Transform BattleCard0 = CardPanelManager.Instance.GetPlayerCardsParent(Singleton<BattleInfo>.Instance.UserPlayer).GetChild(0);
		BallOwnPos = BattleCard0.Find("BattleCard").Find("BallOwn").localPosition;
	}

	public void ShowLongPassBall(bool bShow, BattleCard LongPassCard)
	{
		ParentBall.gameObject.SetActive(bShow);

		TwPosBall.enabled = false;
		TwRotBall.enabled = false;
		TwScaleBall.enabled = false;

		LongPassIndex = LongPassCard.m_CardInfo.IsUserPlayerCard() ? 0 : 1;

		ParentBall.localScale = new Vector3(arCardPanelScale[LongPassIndex], arCardPanelScale[LongPassIndex], 1.0f);
		ParentBall.localPosition = GetStartBallPos(LongPassCard);
	}

	Vector3 GetStartBallPos(BattleCard LongPassCard)
	{
		float fLineYpos = LongPassCard.transform.localPosition.y;
		float fScale = arCardPanelScale[LongPassIndex];
		// Example: card y 100, scale 0.8 and BallOwnPos (10, 20, 0) give (0,100,0) + (8,16,0) +
		// (0,-20,0) = (8,96,0). LongPassIndex must be set before the call.
		return Vector3.up * fLineYpos + BallOwnPos * fScale + Vector3.up * c_fRevisionPos * fScale;
	}

	public void SetBattleLongPass(BattleCard LongPassCard, System.Action EndActionLongPass)
	{
		m_ActionLongPass = EndActionLongPass;

		ParentBall.gameObject.SetActive(true);

		LongPassIndex = LongPassCard.m_CardInfo.IsUserPlayerCard() ? 0 : 1;

		ParentBall.localScale = new Vector3(arCardPanelScale[LongPassIndex], arCardPanelScale[LongPassIndex], 1.0f);

		BallStartPos = GetStartBallPos(LongPassCard);

		TwPosBall.duration = c_fStartMoveTime;
		TwPosBall.from = BallStartPos;
		TwPosBall.to = arWaitBallPos[LongPassIndex];
		TwPosBall.method = UITweener.Method.EaseOut;
		TwPosBall.Reset();
		TwPosBall.Play(true);
		TwPosBall.onFinished = EndMoveWait;

		TwRotBall.duration = c_fStartMoveTime;
		TwRotBall.from = Vector3.zero;
		// -2160 degrees about z is six full turns during the 0.25 second rise.
		TwRotBall.to = Vector3.forward * -2160.0f;
		TwRotBall.method = UITweener.Method.EaseOut;
		TwRotBall.Reset();
		TwRotBall.Play(true);

		TwScaleBall.duration = c_fStartMoveTime;
		TwScaleBall.method = UITweener.Method.EaseOut;
		TwScaleBall.Play(true);

		// Runs alongside the tweens: 0.2 seconds in, the long pass move state is told to bring the
		// card in, before the 0.25 second rise ends.
		StartCoroutine(CardInCoroutine());
	}

	IEnumerator CardInCoroutine()
	{
		yield return new WaitForSeconds(c_fEndMoveTime);
		BattleSceneManager.Instance.GetComponent<BattleState_LongPassMove>().SetMoveInCardByLongPass();
	}

	void EndMoveWait(UITweener tween)
	{
		// Cleared so a later Play of this tween does not re-enter the wait stage;
		// WaitBallCoroutine sets its own handler for the drop.
		tween.onFinished = null;

		StartCoroutine(WaitBallCoroutine());
	}

	IEnumerator WaitBallCoroutine()
	{
		TwRotBall.duration = 1.0f;
		TwRotBall.from = Vector3.zero;
		TwRotBall.to = Vector3.forward * -1080.0f;
		TwRotBall.method = UITweener.Method.EaseOut;
		TwRotBall.Reset();
		TwRotBall.Play(true);

		// The 1.1 second wait lets the 1 second spin of three turns finish before the drop.
		yield return new WaitForSeconds(c_fBallWaitTime);

		TwPosBall.duration = c_fEndMoveTime;
		TwPosBall.from = arWaitBallPos[LongPassIndex];
		TwPosBall.to = arEndBallPos[LongPassIndex];
		TwPosBall.method = UITweener.Method.EaseIn;
		TwPosBall.Reset();
		TwPosBall.Play(true);
		TwPosBall.onFinished = EndBallFall;

		TwScaleBall.duration = c_fEndMoveTime;
		TwScaleBall.method = UITweener.Method.EaseIn;
		// Plays the scale tween backward, undoing the growth from the rise.
		TwScaleBall.Play(false);
	}

	void EndBallFall(UITweener tween)
	{
		// The action runs before the ball is hidden. EndBallFall stays as onFinished until the
		// next SetBattleLongPass replaces it.
		if (m_ActionLongPass != null)
			m_ActionLongPass();

		ParentBall.gameObject.SetActive(false);
	}

	public void HideLongPass()
	{
		ParentBall.gameObject.SetActive(false);
	}
}
