/*
 * Repeats a pulse: after SwitchTime the sprite and its scale and alpha tweens switch on. Once the
 * longer tween has had time to play, they are reset and hidden. At TotalTime the cycle clock
 * starts over.
 */
using UnityEngine;

/// <summary>
/// true -> false 하면 , scale 과  Alpua값을 on / off 한다. 
/// </summary>
public class CSwitchScaleAlpha : MonoBehaviour
{
    public UISprite SprImg;
    public TweenScale TwScale;
    public TweenAlpha TwAlpha;

    public float TotalTime = 0.0f;
    public float SwitchTime = 0.0f;

    public float LocalTime = 0.0f;
    private float SwitchOffTime;

    private bool bSwitchOn = false;

    void Awake()
    {
        // Computed once here: tween durations 0.5 and 0.3 with SwitchTime 1 give 1.5, so the pulse
        // shows from 1.0 s to 1.5 s.
        SwitchOffTime = Mathf.Max(TwScale.duration, TwAlpha.duration) + SwitchTime;

        if (SprImg == null)
            SprImg = transform.GetComponent<UISprite>();

        if (SprImg == null)
            Debug.LogError("CSwitchScaleAlpha Component need UISprite.");
    }

    public void Reset()
    {
        LocalTime = 0.0f;
        TwScale.Reset();
        TwScale.enabled = false;
        TwAlpha.Reset();
        TwAlpha.enabled = false;
        bSwitchOn = false;
    }

    void OnEnable()
    {
        Reset();
    }

    void FixedUpdate()
    {
        LocalTime += Time.fixedDeltaTime;

        // Tested first, so a TotalTime below SwitchOffTime restarts the cycle before the hide
        // branch can run.
        if (LocalTime >= TotalTime && bSwitchOn)
        {
            bSwitchOn = false;
            LocalTime = 0.0f;
        }
        else if (LocalTime >= SwitchTime && bSwitchOn == false)
        {
            bSwitchOn = true;

            SprImg.enabled = true;
            TwScale.enabled = true;
            TwAlpha.enabled = true;
        }
        else if (LocalTime >= SwitchOffTime && bSwitchOn)
        {
            TwScale.Reset();
            TwScale.enabled = false;
            TwAlpha.Reset();
            TwAlpha.enabled = false;

            SprImg.enabled = false;
        }
    }

}
