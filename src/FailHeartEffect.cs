/*
 * Plays a failure animation in which the object slides in on its TweenPosition. The left and right
 * halves then each step through their TweenTransform groups and fade out. onNumPoint runs
 * immediately, and onEnd runs once even though both halves reach OnEnd. ResetEffect moves both
 * halves back to the first entries of their position lists.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class FailHeartEffect : MonoBehaviour {

    public GameObject m_LeftHt;
    public GameObject m_RightHt;

    public System.Collections.Generic.List<GameObject> m_LeftPositions = new System.Collections.Generic.List<GameObject>();
    public System.Collections.Generic.List<GameObject> m_RightPositions = new System.Collections.Generic.List<GameObject>();

    private Action m_OnEndFunc = null;
    private Action m_OnNumPoint = null;

    public void StartFailHeart(Action onNumPoint = null, Action onEnd = null)
    {
        m_OnEndFunc = onEnd;
        m_OnNumPoint = onNumPoint;

        if (m_OnNumPoint != null)
        {
            m_OnNumPoint();
            m_OnNumPoint = null;
        }

        TweenPosition tw = this.gameObject.GetComponent<TweenPosition>();
        tw.onFinished = StartBreak;
        tw.Reset();
        tw.Play(true);
    }

    void StartBreak(UITweener tw)
    {
        StartSeqTransform(m_LeftHt, m_LeftPositions, 1);
        StartSeqTransform(m_RightHt, m_RightPositions, 1);
    }

    /// <summary>
    /// Plays every TweenTransform whose tweenGroup equals index and chains to index + 1 while index
    /// + 1 is below the position count. Example: with 3 positions, groups 1 and 2 play, and group 2
    /// fades the half and ends. Numbering starts at 1 because position 0 is the start point that
    /// ResetEffect uses.
    /// </summary>
    void StartSeqTransform(GameObject pt, List<GameObject> pts, int index = 1)
    {
        TweenTransform[] tfs = pt.GetComponents<TweenTransform>();

        foreach(TweenTransform tf in tfs)
        {
            if (tf.tweenGroup == index)
            {
                if (index + 1 < pts.Count)
                {
                    tf.onFinished = (t) =>
                    {
                        StartSeqTransform(pt, pts, index+1);
                    };
                }
                else
                {
                    tf.onFinished = OnEnd;

                    TweenAlpha ta = pt.GetComponent<TweenAlpha>();
                    ta.Reset(); ta.Play(true);
                }

                tf.Reset();
                tf.Play(true);
            }
        }
    }

    void OnEnd(UITweener tw)
    {
        if(m_OnEndFunc != null)
        {
            m_OnEndFunc();
            m_OnEndFunc = null;
        }
    }

    public void ResetEffect()
    {
        this.gameObject.GetComponent<TweenPosition>().Reset();

        m_LeftHt.transform.localPosition = m_LeftPositions[0].transform.localPosition;
        m_RightHt.transform.localPosition = m_RightPositions[0].transform.localPosition;

        m_LeftHt.GetComponent<TweenAlpha>().Reset();
        m_RightHt.GetComponent<TweenAlpha>().Reset();
    }
}
