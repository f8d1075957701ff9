/*
 * Top and bottom frame bars that slide in and out through position tweens on their parents. The
 * most recently awakened or enabled instance is reachable through Instance. EndEffect reports
 * completion through the top tween's finish callback.
 */
using UnityEngine;

public class SideCover : MonoBehaviour {
    public static SideCover Instance
    {
        get;
        private set;
    }
    
    public GameObject topFrame;
    public GameObject botFrame;

    void Awake()
    {
        Instance = this;
    }
    
    void OnEnable()
    {
        Instance = this;
    }
    
    void Start()
    {
        topFrame.SetActive(true);
        botFrame.SetActive(true);
        
        
        // The logo shows at an aspect of 1.6 or narrower, e.g. 1920×1200 = 1.6 shows it and
        // 1920×1080 ≈ 1.78 hides it.
        bool isSmallResolution = (float)Screen.width/(float)Screen.height <= 1.6f; // 16:10 이하면
        topFrame.transform.Find("FrameLogo").gameObject.SetActive(isSmallResolution);
        botFrame.transform.Find("FrameLogo").gameObject.SetActive(isSmallResolution);
    }
    
    void OnDestroy()
    {
        // Clears Instance only if another cover has not taken it since.
        if (this.Equals(Instance))
            Instance = null;
    }

    public void StartEffect()
    {
        TweenPosition topTween = topFrame.transform.parent.GetComponent<TweenPosition>();
        // Clears a callback left by EndEffect so it does not fire when the opening tween ends.
        topTween.onFinished = null;
        topTween.Play(true);
        topTween.Reset();

        TweenPosition botTween = botFrame.transform.parent.GetComponent<TweenPosition>();
        botTween.Reset();
        botTween.Play(true);
        botTween.Reset();
    }

    public void EndEffect(UITweener.OnFinished onEnd)
    {
        TweenPosition topTween = topFrame.transform.parent.GetComponent<TweenPosition>();
        // onEnd is attached to the top tween only.
        topTween.onFinished = onEnd;
        topTween.Play(false);
        topTween.Reset();
        
        TweenPosition botTween = botFrame.transform.parent.GetComponent<TweenPosition>();
        botTween.Play(false);
        botTween.Reset();
    }

}
