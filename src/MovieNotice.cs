/*
 * Shows a notice flag that slides in on start, then slides out after three seconds or on a touch,
 * whichever comes first. The object is destroyed when the slide-out ends.
 */
using UnityEngine;

public class MovieNotice : MonoBehaviour
{
    public const float c_fTotalShowTime = 3f;
    public const float c_fShowRewardTime = 0.5f;

    /// <summary>
    /// Set when the slide-out starts, so neither the timer nor a touch can start it twice.
    /// </summary>
    private bool m_bEnableTouch;
    public Transform m_ParentGroupFlag;
    public UILabel m_LabelDesc;
    private float m_fShowTime;

    private void Awake()
    {
        m_LabelDesc.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_main_title_movie_content");
    }

    private void Start()
    {
        TweenPosition tweenPosition = m_ParentGroupFlag.GetComponent<TweenPosition>();
        tweenPosition.Play(true);
        tweenPosition.Reset();
    }

    private void FixedUpdate()
    {
        m_fShowTime += Time.fixedDeltaTime;

        if (m_fShowTime > c_fTotalShowTime && !m_bEnableTouch)
        {
            m_bEnableTouch = true;
            MoveOutFlag();
        }
    }

    private void MoveOutFlag()
    {
        // Playing in reverse runs the slide-in backward; onFinished then destroys the object.
        TweenPosition tweenPosition = m_ParentGroupFlag.GetComponent<TweenPosition>();
        tweenPosition.Play(false);
        tweenPosition.Reset();
        tweenPosition.onFinished = EndMoveOutFlag;
    }

    private void EndMoveOutFlag(UITweener tween)
    {
        Destroy(gameObject);
    }

    private void TouchScreenClick()
    {
        // Touches are ignored once the slide-out has begun.
        if (m_bEnableTouch)
            return;

        m_bEnableTouch = true;
        MoveOutFlag();
    }
}
