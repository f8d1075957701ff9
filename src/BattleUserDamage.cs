/*
 * Shows a damage number in two steps. SetUserDamage restores full alpha, sets the text and enables
 * the CScalePumping component, whose end calls EndFirstScale. That step shows the effect sprite
 * and adds a new CScalePumping2 that pumps the scale between 1 and 1.3 six times over one second.
 * Its two callbacks hide the sprite, then fade the panel to zero in 0.5 s and deactivate the
 * object.
 */
using UnityEngine;

public class BattleUserDamage : MonoBehaviour
{
    const float c_fEffectEndScale = 1.3f;
    const int c_nPumpingCount = 6;
    const float c_fEffectDelay = 0.04f;
    const float c_fEffectTotalTime = 1f;
    const float c_fAlphaTime = 0.5f;


    Transform m_transform;

    CScalePumping ScalePumping;
    UILabel LabelDamage;
    UISprite SprEffect;

    void Awake()
    {
        m_transform = transform;

        ScalePumping = m_transform.GetComponent<CScalePumping>();
        LabelDamage = m_transform.Find("LabelDamage").GetComponent<UILabel>();
        SprEffect = m_transform.Find("EffectDamage").GetComponent<UISprite>();
        SprEffect.gameObject.SetActive(false);

    }

    public void SetUserDamage(int nDamage)
    {
        gameObject.GetComponent<UIPanel>().alpha = 1f;

        LabelDamage.text = nDamage.ToString();
        SprEffect.gameObject.SetActive(false);

        ScalePumping.enabled = true;
        ScalePumping.SetEndAction(EndFirstScale);
    }

    void EndFirstScale()
    {
        SprEffect.gameObject.SetActive(true);

        // A new component is added each time this runs, so every damage shown gets its own
        // pumping.
        CScalePumping2 aScalePumping =
            gameObject.AddComponent<CScalePumping2>();

        // Gives x and y 1.3 and z 0, so only the flat scale pumps.
        Vector3 EndScale = (Vector3.right * c_fEffectEndScale) + (Vector3.up * c_fEffectEndScale);

        aScalePumping.SetScalePumpingParam(Vector3.one, EndScale, Vector3.one);
        aScalePumping.SetPumpingOption(c_nPumpingCount, c_fEffectDelay, c_fEffectTotalTime, EndPumping2, TotalEndPumping2);
    }

    void EndPumping2()
    {
        SprEffect.gameObject.SetActive(false);
    }

    void TotalEndPumping2()
    {
        TweenAlpha TwAlpha = TweenAlpha.Begin(gameObject, c_fAlphaTime, 0f);
        TwAlpha.from = 1f;
        TwAlpha.to = 0f;
        TwAlpha.onFinished = EndAlpha;
    }

    void EndAlpha(UITweener tween)
    {
        tween.gameObject.SetActive(false);
    }
}
