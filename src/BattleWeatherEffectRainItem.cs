/*
 * Animates one raindrop that falls forever from 1000 units above its placed position to 1000 units
 * below, taking 0.5 seconds per fall. Awake fixes this path once. StartRain runs from Awake and
 * again whenever the tween finishes, and each time it picks a new scale, alpha and delay and
 * restarts the tween.
 */
using UnityEngine;

public class BattleWeatherEffectRainItem : MonoBehaviour 
{
    public const float c_fDistance = 1000.0f;
    public const float c_fDuration = 0.5f;
    public const float c_fMinDelay = 0.0f;
    public const float c_fMaxDelay = 1.0f;

    public const float c_fMinSize = 0.4f;
    public const float c_fMaxSize = 1.0f;
    public const float c_fMinAlpha = 0.1f;
    public const float c_fMaxAlpha = 0.5f;

    private Transform m_transform;

    public TweenPosition TwPos;
    public UISprite Spr;

    void Awake()
    {
        m_transform = transform;

        // Example: a drop placed at y=0 travels from y=1000 to y=-1000 on every fall.
        Vector3 vStartPos = m_transform.localPosition + (Vector3.up * c_fDistance);
        Vector3 vEndPos = m_transform.localPosition + (Vector3.down * c_fDistance);

        m_transform.localPosition = vStartPos;
        TwPos.from = vStartPos;
        TwPos.to = vEndPos;
        TwPos.duration = c_fDuration;
        TwPos.onFinished = EndMoveTwPos;

        StartRain();
    }

    private void StartRain()
    {
        float fSize = Random.Range(c_fMinSize, c_fMaxSize);
        // A first roll of 0.9 or more is rolled again, which makes large drops rarer. A drop keeps
        // a size of at least 0.9 only if both rolls land there.
        if (fSize >= 0.9f)
        {
            fSize = Random.Range(c_fMinSize, c_fMaxSize);
        }
        m_transform.localScale = Vector3.one * fSize;
        Spr.alpha = Random.Range(c_fMinAlpha, c_fMaxAlpha);

        TwPos.delay = Random.Range(c_fMinDelay, c_fMaxDelay);
        // Reset puts the tween back at its start so the new delay and path apply from the top.
        TwPos.Reset();
        TwPos.enabled = true;
    }

    void EndMoveTwPos(UITweener tween)
    {
        StartRain();
    }
}
