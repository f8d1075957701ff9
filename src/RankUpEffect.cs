/*
 * Plays a multi-stage rank-up animation by chaining tween completion callbacks. StartEffect fades
 * and scales in the background, and when the scale-in finishes the lights and the two text objects
 * start. The rank text arriving brings in the rank number label, and the rank text's slide
 * finishing starts the close. When the background scale-out ends, the effect hides itself and runs
 * the caller's callback. Init fills the tween references once for every run, and Reset returns the
 * objects to their hidden state before and after each run.
 */
using System;
using UnityEngine;

public class RankUpEffect : MonoBehaviour
{
    public GameObject m_BgObj;
    public GameObject m_LightsObj;
    public GameObject m_RankTxtObj;
    public GameObject m_UpTxtObj;
    public TweenScale m_TwScaleBlueLight;
    public GameObject m_RankLabelObj;
    public UILabel m_RankLabel;

    //------------------TweenComponents-------------------------------------
    protected TweenScale m_TwScaleBgIn;
    protected TweenScale m_TwScaleBgOut;
    protected TweenAlpha m_TwAlphaBg;
    protected Tween360Rotation m_TwRotLights;

    protected TweenPosition m_TwPosRankTxtIn;
    protected TweenPosition m_TwPosRankTxtSlide;
    protected TweenPosition m_TwPosRankTxtOut;
    protected TweenPosition m_TwPosUpTxtIn;
    protected TweenPosition m_TwPosUpTxtSlide;
    protected TweenPosition m_TwPosUpTxtOut;

    protected TweenScale m_TwScaleRankLabelIn;
    protected TweenScale m_TwScaleRankLabelOut;
    protected TweenAlpha m_TwAlphaRankLabel;
    protected TweenColor m_TwColorRankLabel;
    //----------------------------------------------------------------------

    protected bool IsInit { get; set; }
    /// <summary>
    /// Callback passed to StartEffect and replaced on every start; OnEndClose calls it after the
    /// background has scaled out.
    /// </summary>
    protected Action OnEndFunc { get; set; }

    /// <summary>
    /// The body runs once, guarded by IsInit, so later StartEffect calls reuse the same tween
    /// lookups and onFinished handlers instead of rebuilding them.
    /// </summary>
    public virtual void Init()
    {
        if (IsInit == false)
        {
            // Relies on component order from GetComponents: the first TweenScale on the background
            // is the scale-in and the second is the scale-out. The text objects likewise need in,
            // slide and out TweenPositions at indices 0, 1 and 2, or the indexing throws.
            TweenScale[] aTScales = m_BgObj.GetComponents<TweenScale>();
            m_TwScaleBgIn = aTScales[0];
            m_TwScaleBgOut = aTScales[1];
            m_TwAlphaBg = m_BgObj.GetComponent<TweenAlpha>();
            m_TwRotLights = m_LightsObj.GetComponent<Tween360Rotation>();

            TweenPosition[] aTPos = m_RankTxtObj.GetComponents<TweenPosition>();
            m_TwPosRankTxtIn = aTPos[0];
            m_TwPosRankTxtSlide = aTPos[1];
            m_TwPosRankTxtOut = aTPos[2];

            aTPos = m_UpTxtObj.GetComponents<TweenPosition>();
            m_TwPosUpTxtIn = aTPos[0];
            m_TwPosUpTxtSlide = aTPos[1];
            m_TwPosUpTxtOut = aTPos[2];

            TweenScale[] aTScale = m_RankLabelObj.GetComponents<TweenScale>();
            m_TwScaleRankLabelIn = aTScale[0];
            m_TwScaleRankLabelOut = aTScale[1];

            m_TwAlphaRankLabel = m_RankLabelObj.GetComponent<TweenAlpha>();
            m_TwColorRankLabel = m_RankLabelObj.GetComponent<TweenColor>();

            // The short Invoke delay separates the background pop-in from the lights and text;
            // Reset's CancelInvoke drops it if the effect restarts first.
            m_TwScaleBgIn.onFinished = delegate(UITweener tw)
            {
                Invoke("StartNextEffect", 0.1f);
            };

            // When the rank text arrives it starts sliding and schedules the rank number 0.2
            // seconds later, so the number appears during the slide.
            m_TwPosRankTxtIn.onFinished = delegate(UITweener tw)
            {
                m_TwPosRankTxtSlide.Play(true);
                m_TwPosRankTxtSlide.Reset();
                Invoke("StartRankLabelEffect", 0.2f);
            };

            // The rank text's slide, not the up text's, drives the close; the up text chain only
            // animates and then deactivates itself.
            m_TwPosRankTxtSlide.onFinished = delegate(UITweener tw)
            {
                m_TwPosRankTxtOut.Play(true);
                m_TwPosRankTxtOut.Reset();
                StartClose();
            };

            m_TwPosRankTxtOut.onFinished = delegate(UITweener tw)
            {
                tw.gameObject.SetActive(false);
            };

            m_TwPosUpTxtIn.onFinished = delegate(UITweener tw)
            {
                m_TwPosUpTxtSlide.Play(true);
                m_TwPosUpTxtSlide.Reset();
            };

            m_TwPosUpTxtSlide.onFinished = delegate(UITweener tw)
            {
                m_TwPosUpTxtOut.Play(true);
                m_TwPosUpTxtOut.Reset();
            };

            m_TwPosUpTxtOut.onFinished = delegate(UITweener tw)
            {
                tw.gameObject.SetActive(false);
            };

            m_TwScaleBgOut.onFinished = OnEndClose;

            IsInit = true;
        }
    }

    /// <summary>
    /// Hides every animated object and clears the rank text; called before each run and again from
    /// OnEndClose.
    /// </summary>
    protected virtual void Reset()
    {
        // Drops pending StartNextEffect or StartRankLabelEffect calls so a restart or close is not
        // followed by a stale delayed step.
        CancelInvoke();

        m_BgObj.SetActive(false);
        m_LightsObj.SetActive(false);
        m_RankTxtObj.SetActive(false);
        m_UpTxtObj.SetActive(false);
        m_TwScaleBlueLight.gameObject.SetActive(false);
        m_RankLabelObj.SetActive(false);
        m_RankLabel.text = string.Empty;

        // Re-attached here because StartClose clears it; without this, the color tween would not
        // follow the label's fade-in on the next run.
        m_TwAlphaRankLabel.onFinished = delegate(UITweener tw)
        {
            m_TwColorRankLabel.Play(true);
            m_TwColorRankLabel.Reset();
        };
    }

    /// <summary>
    /// Init must come before Reset, since Reset uses the label alpha and color tweens that Init
    /// looks up. Example: StartEffect(12, cb) shows "12" and calls cb once the background finishes
    /// scaling out.
    /// </summary>
    public void StartEffect(int rank, Action onEndFunc)
    {
        Init();

        gameObject.SetActive(true);
        Reset();

        OnEndFunc = onEndFunc;

        m_BgObj.SetActive(true);
        m_TwScaleBgIn.Play(true);
        m_TwScaleBgIn.Reset();
        m_TwAlphaBg.Play(true);
        m_TwAlphaBg.Reset();
        m_RankLabel.text = rank.ToString();

        CSoundManager.Instance.PlaySound("snd_upgrade_rankup", true);
    }

    protected virtual void StartNextEffect()
    {
        m_LightsObj.SetActive(true);
        m_TwRotLights.Play(true);
        m_TwRotLights.Reset();

        m_TwScaleBlueLight.gameObject.SetActive(true);
        m_TwScaleBlueLight.Play(true);
        m_TwScaleBlueLight.Reset();

        m_RankTxtObj.SetActive(true);
        m_TwPosRankTxtIn.Play(true);
        m_TwPosRankTxtIn.Reset();

        m_UpTxtObj.SetActive(true);
        m_TwPosUpTxtIn.Play(true);
        m_TwPosUpTxtIn.Reset();
    }

    protected void StartRankLabelEffect()
    {
        m_RankLabelObj.SetActive(true);

        m_TwScaleRankLabelIn.Play(true);
        m_TwScaleRankLabelIn.Reset();
        m_TwAlphaRankLabel.Play(true);
        m_TwAlphaRankLabel.Reset();
    }

    protected void StartClose()
    {
        m_TwRotLights.enabled = false;
        m_LightsObj.SetActive(false);

        m_TwScaleBgOut.Play(true);
        m_TwScaleBgOut.Reset();
        m_TwAlphaBg.Play(false);
        m_TwAlphaBg.Reset();

        // Cleared before the alpha plays backwards, so finishing the fade-out does not start the
        // color tween.
        m_TwAlphaRankLabel.onFinished = null;
        m_TwScaleRankLabelOut.Play(true);
        m_TwScaleRankLabelOut.Reset();
        m_TwAlphaRankLabel.Play(false);
        m_TwAlphaRankLabel.Reset();
    }

    protected void OnEndClose(UITweener tw)
    {
        Reset();
        gameObject.SetActive(false);

        if (OnEndFunc != null)
        {
            OnEndFunc();
        }
    }
}
