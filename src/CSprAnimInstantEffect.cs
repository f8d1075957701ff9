/*
 * Plays an instant sprite animation, then hides it, shows a static effect sprite and runs the
 * callback given to SetAction. Show rewinds the animation and hooks EndSprAnimInstant as its
 * finish handler.
 */
using System;
using UnityEngine;

public class CSprAnimInstantEffect : MonoBehaviour
{
    public UISpriteAnimationInstant SprAnimInstant;
    public UISprite SprEffect;
    public Transform m_TransScale;

    Action m_ActionEffect;

    public void SetAction(Action ActionEffect)
    {
        m_ActionEffect = ActionEffect;
    }

    public void Show()
    {
        SprAnimInstant.Reset();
        SprAnimInstant.OnFinished = EndSprAnimInstant;
    }

    public void EndSprAnimInstant()
    {
        SprAnimInstant.gameObject.SetActive(false);
        SprEffect.gameObject.SetActive(true);

        if (m_ActionEffect != null)
            m_ActionEffect();
    }
}
