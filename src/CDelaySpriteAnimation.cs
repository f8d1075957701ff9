/*
 * Repeats a sprite animation with a pause between runs. After m_fDelay it shows the sprite and
 * restarts the animation. Once the animation stops playing, it hides both and starts the wait
 * again. Initialize resets the cycle to its waiting state.
 */
using UnityEngine;

public class CDelaySpriteAnimation : MonoBehaviour {
    public float m_fDelay;
    public UISprite m_Sprite;
    public UISpriteAnimation m_SpriteAnim;
    float m_fLocalTime;
    bool m_bSprPlaying;

    public void Initialize () {
        m_fLocalTime = 0.0f;
        m_bSprPlaying = false;
    }
	
	void FixedUpdate () {
        m_fLocalTime += Time.fixedDeltaTime;

        if (m_bSprPlaying == false && m_fLocalTime >= m_fDelay) {
            m_bSprPlaying = true;
            m_Sprite.enabled = true;
            m_SpriteAnim.enabled = true;
            m_SpriteAnim.Reset();
        }
        else if(m_bSprPlaying == true && m_SpriteAnim.isPlaying == false) {
            m_fLocalTime = 0.0f;
            m_bSprPlaying = false;

            m_Sprite.enabled = false;
            m_SpriteAnim.enabled = false;
        }
    }
}
