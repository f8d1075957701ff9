/*
 * Slides a panel in or out with its TweenPosition and keeps an optional screen cover active while
 * any panel sharing that cover is moving. A static registry maps each cover to the set of panels
 * that are tweening. setOpen and setClose add the panel; a tween finish or a disable removes it,
 * hides the cover once the set is empty, and runs the stored open or close callback once.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimpleComeOutBehaviour : MonoBehaviour {
    // 등장 or 퇴장의 완료 callback
    public System.Action OnEndOpenFunc { get; set; }
    public System.Action OnEndCloseFunc { get; set; }

    public bool IsOpen = false;

    public GameObject m_ScreenCover = null;
    /// <summary>
    /// The registry is shared by all instances and keyed by the cover object.
    /// </summary>
    static Dictionary<GameObject, HashSet<SimpleComeOutBehaviour>> m_Registry = new Dictionary<GameObject, HashSet<SimpleComeOutBehaviour>>();

    System.Action m_OnEndFunc;


    protected virtual void Awake()
    {
        TweenPosition posTween = GetComponent<TweenPosition>();
        // A finish in either direction ends the move.
        posTween.onFinished = (tween) => {
            Deregister();
            return;
        };
    }

    protected virtual void Start()
    {
        if (!IsOpen) {
            TweenPosition position = GetComponent<TweenPosition>();
            // A closed panel starts at the tween's from position.
            position.position = position.from;
        }
    }

    public virtual void setOpen()
    {
        IsOpen = true;

        m_OnEndFunc = OnEndOpenFunc;

        Register();

        open(true);
    }

    public virtual void setClose()
    {
        IsOpen = false;

        m_OnEndFunc = OnEndCloseFunc;

        Register();

        open(false);
    }

    protected void open(bool flag)
    {
        TweenPosition posTween = GetComponent<TweenPosition>();
        posTween.Play(flag);
        posTween.Reset();
    }

    protected void Register()
    {
        if (m_ScreenCover != null) {
            HashSet<SimpleComeOutBehaviour> s = null;
            if (!m_Registry.TryGetValue (m_ScreenCover, out s)) {
                s = new HashSet<SimpleComeOutBehaviour>();
                m_Registry.Add (m_ScreenCover, s);
            }
            // The set is a HashSet, so calling this again while the panel is already moving adds
            // nothing.
            s.Add(this);
            m_ScreenCover.SetActive (true);
        }
    }

    protected void Deregister()
    {
        if (m_ScreenCover != null) {
            HashSet<SimpleComeOutBehaviour> s = null;
            if (!m_Registry.TryGetValue (m_ScreenCover, out s)) {
                m_ScreenCover.SetActive (false);
                return;
            }
            s.Remove (this);
            if (s.Count == 0)
                m_ScreenCover.SetActive (false);
        }

        if (m_OnEndFunc != null) {
            // The callback is cleared before it runs, so it can start another open or close, and a
            // later disable will not run it a second time.
            System.Action tmp = m_OnEndFunc;
            m_OnEndFunc = null;
            tmp();
        }
    }

    protected void OnDisable()
    {
        Deregister();
    }
}
