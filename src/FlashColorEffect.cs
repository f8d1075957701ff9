/*
 * Loops a color tween through m_ColorList: each finished tween calls GotoNext, which tweens from
 * the current entry to the next. Stop returns to the first color and halts the tween.
 */
using UnityEngine;

public class FlashColorEffect : MonoBehaviour
{
    public int CurIdx { get; private set; }

    public TweenColor m_Tween;
    public Color[] m_ColorList;

    private void Awake()
    {
        m_Tween.onFinished = GotoNext;
    }

    public void StartFlash()
    {
        gameObject.SetActive(true);
        Stop();
        GotoNext(m_Tween);
    }

    public void Stop()
    {
        CurIdx = 0;
        m_Tween.color = m_ColorList[0];
        m_Tween.enabled = false;
    }

    private void GotoNext(UITweener tween)
    {
        m_Tween.from = m_ColorList[CurIdx];
        ++CurIdx;
        // Wraps to the start, so three colors run 0→1, 1→2, 2→0 and repeat.
        if (CurIdx >= m_ColorList.Length)
        {
            CurIdx = 0;
        }
        m_Tween.to = m_ColorList[CurIdx];
        m_Tween.Play();
        m_Tween.Reset();
    }
}
