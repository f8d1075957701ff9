/*
 * Moves the ball through up to three tween stages: a pass from one card to another, then two short
 * drops that settle it on the ground. After the last drop the object is hidden and the caller's
 * callback runs. SetBallMove starts the pass and hands the pass's finish to the caller's handler,
 * so the caller has to call PlayPutGround to start the drops. SetPlayLongPassPutGround skips the
 * pass and starts the drops from a given position.
 */
using System;
using System.Linq;

using UnityEngine;

public class CBallMove : MonoBehaviour
{
    private const float c_fGoalPosX = 70.0f;
    private const float c_fGoalPosY = -100.0f;
    private const float c_fMoveTime = 0.3f;

    private Transform m_transform;

    public TweenPosition TwPosCardToCard;

    public TweenPosition TwPosPutGround1;
    public TweenPosition TwPosPutGround2;

    private BattleCard m_PassCard;
    private BattleCard m_ReceiveCard;

    private Action m_ActionEndBallMove;

    /// <summary>
    /// Row 0 is the offset of the first drop. Row 1 is both the offset added to the passer's
    /// position and the total offset of the two drops combined.
    /// </summary>
    private float[,] ar_RevisionPos = new float[,]
    {
        { 50.0f, -50.0f },
        { 70.0f, -100.0f },
    };

    void Awake()
    {
        m_transform = transform;
    }

    public void SetBallMove(BattleCard PassCard, BattleCard ReceiveCard, UITweener.OnFinished EndMoveCardToCard, Action ActionEndBallMove)
    {
        gameObject.SetActive(true);

        m_PassCard = PassCard;
        m_ReceiveCard = ReceiveCard;

        TwPosCardToCard.Initialize();
        Vector3 vRevisionPos = Vector3.right * ar_RevisionPos[1, 0] + Vector3.up * ar_RevisionPos[1, 1];
        TwPosCardToCard.from = m_PassCard.transform.localPosition + vRevisionPos;
        TwPosCardToCard.to = m_ReceiveCard.transform.localPosition;
        TwPosCardToCard.Reset();
        TwPosCardToCard.enabled = true;
        // Duration scales with distance at 0.3 s per 1000 units, so a 500-unit pass takes 0.15 s.
        TwPosCardToCard.duration = (TwPosCardToCard.to - TwPosCardToCard.from).magnitude / 1000.0f * c_fMoveTime;
        TwPosCardToCard.onFinished = EndMoveCardToCard;

        // The drop tweens are stopped and unhooked so that a drop stage left from an earlier ball
        // cannot fire EndMovePutGround1 or EndBallMove during this pass.
        TwPosPutGround1.enabled = false;
        TwPosPutGround1.onFinished = null;
        TwPosPutGround2.enabled = false;
        TwPosPutGround2.onFinished = null;

        m_ActionEndBallMove = ActionEndBallMove;
    }

    public void PlayPutGround()
    {
        TwPosPutGround1.Initialize();
        // The drops start from the pass target, not from wherever the ball currently is.
        TwPosPutGround1.from = TwPosCardToCard.to;
        TwPosPutGround1.to = TwPosCardToCard.to + Vector3.right * ar_RevisionPos[0, 0] + Vector3.up * ar_RevisionPos[0, 1];
        TwPosPutGround1.Reset();
        TwPosPutGround1.enabled = true;
        TwPosPutGround1.onFinished = EndMovePutGround1;
    }

    private void EndMovePutGround1(UITweener tween)
    {
        tween.enabled = false;
        tween.onFinished = null;

        TwPosPutGround2.Initialize();
        TwPosPutGround2.from = TwPosPutGround1.to;
        // The second drop covers row 1 minus row 0, which is (20, -50). Together with the first
        // drop (50, -50), the ball ends (70, -100) from where the drops began.
        TwPosPutGround2.to = TwPosPutGround1.to + Vector3.right * (ar_RevisionPos[1, 0] - ar_RevisionPos[0, 0]) + Vector3.up * (ar_RevisionPos[1, 1] - ar_RevisionPos[0, 1]);
        TwPosPutGround2.Reset();
        TwPosPutGround2.enabled = true;
        TwPosPutGround2.onFinished = EndBallMove;
    }

    private void EndBallMove(UITweener tween)
    {
        // The object hidden is the one that carries the finished second-drop tween.
        tween.gameObject.SetActive(false);

        if(m_ActionEndBallMove != null)
        {
            m_ActionEndBallMove();
        }
    }

    public void SetPlayLongPassPutGround(Vector3 BallStartPos , Action ActionEndBallMove)
    {
        gameObject.SetActive(true);

        TwPosPutGround1.Initialize();
        TwPosPutGround1.from = BallStartPos;
        TwPosPutGround1.to = BallStartPos + Vector3.right * ar_RevisionPos[0, 0] + Vector3.up * ar_RevisionPos[0, 1];
        TwPosPutGround1.Reset();
        TwPosPutGround1.enabled = true;
        TwPosPutGround1.onFinished = EndMovePutGround1;

        m_ActionEndBallMove = ActionEndBallMove;
    }
}
