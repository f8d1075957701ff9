/*
 * Plays a level-up effect over a card cell as a chain of tweens linked by onFinished callbacks,
 * followed by a timed close. Init must run once before StartEffect or Reset, because it caches
 * components that Reset uses. The text scale tween starts the label colour tween, the background
 * scale tween fades in the lights, and that fade starts the rotation and schedules StartClose.
 * StartClose plays the tweens backward. When the text fade-out ends, the card's label comes back,
 * the end callback runs and the object deactivates.
 */
using UnityEngine;

public class CardLvUpEffect : MonoBehaviour
{
    /// <summary>
    /// Guards Init so components and the configured delay and duration are captured only once.
    /// </summary>
    private bool IsInit { get; set; }

    public void StartEffect(CardListUIContent cardContent, int lv, System.Action onEndFunc)
    {
        // Reset cancels any pending StartClose and puts every tween back at its start, so calling
        // StartEffect during a running effect restarts it.
        this.Reset();
        base.gameObject.SetActive(true);
        this.m_LvLabel.text = lv.ToString();
        // The cell's own label is hidden while the effect plays; OnEndTwAlphaTxt shows it again.
        cardContent.m_TextLabel.gameObject.SetActive(false);
        this.m_CardContent = cardContent;
        // This replaces any earlier callback, so a restarted effect reports only to the latest
        // caller.
        this.m_OnEndFunc = onEndFunc;
        this.m_TwAlphaTxt.Play(true);
        this.m_TwAlphaTxt.Reset();
        this.m_TwScaleTxt.Play(true);
        this.m_TwScaleTxt.Reset();
        this.m_LevelUpAni.enabled = true;
        this.m_TwScaleCard.Play(true);
        this.m_TwScaleCard.Reset();
        // The background tween keeps its configured delay, restored by Reset, and its finish
        // starts the lights through OnStartTwAlphaLights.
        this.m_TwScaleBg.Play(true);
        this.m_TwScaleBg.Reset();
        CSoundManager.Instance.PlaySound("snd_upgrade_levelup", true);
    }

    public void Init()
    {
        if (!this.IsInit)
        {
            this.m_LevelUpAni = this.m_LevelUp.GetComponent<UISpriteAnimation>();
            this.m_TwColorLvLabel = this.m_LvLabel.GetComponent<TweenColor>();
            this.m_TwAlphaLights = this.m_LightsObj.GetComponent<TweenAlphaGroup>();
            this.m_TwRotLights = this.m_LightsObj.GetComponent<Tween360Rotation>();
            this.m_LightsAnis = this.m_LightsObj.GetComponentsInChildren<UISpriteAnimation>(true);
            // The configured values are saved because StartClose overwrites the delay and
            // duration; Reset puts them back.
            this.m_TwScaleBgDelay = this.m_TwScaleBg.delay;
            this.m_TwAlphaTxtDuration = this.m_TwAlphaTxt.duration;
            this.Reset();
            this.IsInit = true;
        }
    }

    private void OnStartTwColorLvLabel(UITweener tw)
    {
        this.m_TwColorLvLabel.Play(true);
        this.m_TwColorLvLabel.Reset();
    }

    private void OnStartTwAlphaLights(UITweener tw)
    {
        this.m_TwAlphaLights.gameObject.SetActive(true);
        foreach (UISpriteAnimation uispriteAnimation in this.m_LightsAnis)
        {
            uispriteAnimation.enabled = true;
        }
        this.m_TwAlphaLights.Play(true);
        this.m_TwAlphaLights.Reset();
    }

    private void OnStartTwRotLights(UITweener tw)
    {
        this.m_TwRotLights.Play(true);
        this.m_TwRotLights.Reset();
        // Closing is timed from the end of the lights fade-in, not from StartEffect. With
        // m_LifeTime 1, StartClose runs one second after the lights finish fading in.
        base.Invoke("StartClose", this.m_LifeTime);
    }

    public void Reset()
    {
        // Drops a StartClose still pending from an earlier run.
        base.CancelInvoke();
        this.m_LevelUpAni.Reset();
        this.m_LevelUpAni.enabled = false;
        this.m_TwColorLvLabel.enabled = false;
        this.m_TwColorLvLabel.color = this.m_TwColorLvLabel.from;
        this.m_TwAlphaTxt.enabled = false;
        // Alpha 0 keeps the sprite and the level text invisible until the tweens fade them in.
        this.m_LevelUp.alpha = 0f;
        this.m_LvLabel.alpha = 0f;
        this.m_TwScaleTxt.enabled = false;
        this.m_TwScaleTxt.scale = this.m_TwScaleTxt.from;
        this.m_TwAlphaTxt.duration = this.m_TwAlphaTxtDuration;
        this.m_TwScaleCard.enabled = false;
        this.m_TwScaleCard.scale = Vector3.one;
        this.m_TwScaleBg.enabled = false;
        this.m_TwScaleBg.scale = Vector3.zero;
        this.m_TwScaleBg.delay = this.m_TwScaleBgDelay;
        this.m_TwRotLights.Reset();
        this.m_TwRotLights.enabled = false;
        this.m_TwAlphaLights.enabled = false;
        this.m_TwAlphaLights.alpha = 0f;
        foreach (UISpriteAnimation uispriteAnimation in this.m_LightsAnis)
        {
            uispriteAnimation.Reset();
            uispriteAnimation.enabled = false;
        }
        this.m_LightsObj.SetActive(false);
        // The forward chain is rewired on every reset because StartClose swaps these callbacks for
        // closing handlers. The text-alpha callback is cleared so the fade-in does not end the
        // effect.
        this.m_TwScaleTxt.onFinished = new UITweener.OnFinished(this.OnStartTwColorLvLabel);
        this.m_TwAlphaTxt.onFinished = null;
        this.m_TwScaleBg.onFinished = new UITweener.OnFinished(this.OnStartTwAlphaLights);
        this.m_TwAlphaLights.onFinished = new UITweener.OnFinished(this.OnStartTwRotLights);
    }

    private void OnEndTwAlphaTxt(UITweener tw)
    {
        this.m_TwAlphaTxt.alpha = 0f;
        if (this.m_CardContent != null)
        {
            this.m_CardContent.m_TextLabel.gameObject.SetActive(true);
        }
        if (this.m_OnEndFunc != null)
        {
            // The end callback runs before the object is deactivated.
            this.m_OnEndFunc();
        }
        base.gameObject.SetActive(false);
    }

    private void OnEndTwScaleBg(UITweener tw)
    {
        this.m_TwScaleBg.scale = Vector3.zero;
    }

    private void OnEndTwAlphaLights(UITweener tw)
    {
        foreach (UISpriteAnimation uispriteAnimation in this.m_LightsAnis)
        {
            uispriteAnimation.enabled = false;
        }
        this.m_LightsObj.SetActive(false);
    }

    private void StartClose()
    {
        this.m_TwColorLvLabel.enabled = false;
        this.m_TwColorLvLabel.color = this.m_TwColorLvLabel.from;
        this.m_TwAlphaTxt.onFinished = new UITweener.OnFinished(this.OnEndTwAlphaTxt);
        // The fade-out takes as long as the text scale tween, so both reverse together; Reset
        // restores the original duration next time.
        this.m_TwAlphaTxt.duration = this.m_TwScaleTxt.duration;
        this.m_TwAlphaTxt.Play(false);
        this.m_TwAlphaTxt.Reset();
        // Clearing this keeps the reverse scale's finish from restarting the label colour tween.
        this.m_TwScaleTxt.onFinished = null;
        this.m_TwScaleTxt.Play(false);
        this.m_TwScaleTxt.Reset();
        this.m_TwScaleBg.onFinished = new UITweener.OnFinished(this.OnEndTwScaleBg);
        // Zero delay makes the background start shrinking at once on close.
        this.m_TwScaleBg.delay = 0f;
        this.m_TwScaleBg.Play(false);
        this.m_TwScaleBg.Reset();
        this.m_TwRotLights.Reset();
        this.m_TwRotLights.enabled = false;
        this.m_TwAlphaLights.onFinished = new UITweener.OnFinished(this.OnEndTwAlphaLights);
        this.m_TwAlphaLights.Play(false);
        this.m_TwAlphaLights.Reset();
        // The card scale tween plays forward again here rather than in reverse.
        this.m_TwScaleCard.Play(true);
        this.m_TwScaleCard.Reset();
    }

    public TweenScale m_TwScaleTxt;

    public TweenAlphaGroup m_TwAlphaTxt;

    public UISprite m_LevelUp;

    public UILabel m_LvLabel;

    public TweenScale m_TwScaleCard;

    public TweenScale m_TwScaleBg;

    public GameObject m_LightsObj;

    /// <summary>
    /// Seconds the effect holds after the lights finish fading in before it starts closing.
    /// </summary>
    public float m_LifeTime = 1f;

    private UISpriteAnimation m_LevelUpAni;

    private TweenColor m_TwColorLvLabel;

    private TweenAlphaGroup m_TwAlphaLights;

    private Tween360Rotation m_TwRotLights;

    private UISpriteAnimation[] m_LightsAnis;

    private CardListUIContent m_CardContent;

    private System.Action m_OnEndFunc;

    private float m_TwScaleBgDelay;

    /// <summary>
    /// Init overwrites this with the tween's configured duration.
    /// </summary>
    private float m_TwAlphaTxtDuration = 0.25f;
}
