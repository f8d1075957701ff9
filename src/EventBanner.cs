/*
 * Cycles a label through the notice strings held by PlayerAssetManager: it fades in, holds, fades
 * out, then switches text. StartFadeIn and StartFadeOut set each other as the tween's onFinished
 * callback, so the loop never ends on its own. The list is re-read on every change, so updates
 * appear on the next cycle.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class EventBanner : SimpleComeOutBehaviour
{
    public UILabel LabelNotice; //공지 Text

    //Tween
    TweenAlpha TwAlphaLabel;
    private int m_CurNoticeIdx;

    public List<string> NoticeList { get; set; }

    protected override void Awake()
    {
        base.Awake();
        TwAlphaLabel = LabelNotice.GetComponent<TweenAlpha>();

        //텍스트 설정
        if( SingletonBehaviour<PlayerAssetManager>.Instance.EventBannerNoticeList.Count != 0 )
        {
            // ChangeNotice runs here and again inside StartFadeIn, so the index advances twice.
            // With three notices, the first one shown is index 1.
            ChangeNotice();
            StartFadeIn();
        }
    }

    public override void setOpen()
    {
        base.setOpen();
    }

    public override void setClose()
    {
        if (IsOpen)
        {
            base.setClose();
        }
    }

    public void ClearList()
    {
        // Resets only the position; the list itself is unchanged.
        m_CurNoticeIdx = 0;
    }

    private void ChangeNotice()
    {
        NoticeList = SingletonBehaviour<PlayerAssetManager>.Instance.EventBannerNoticeList;

        if( NoticeList.Count == 0 )
        {
            LabelNotice.text = string.Empty;
            return;
        }

        LabelNotice.text = NoticeList[ m_CurNoticeIdx ];

        ++m_CurNoticeIdx;

        // Wraps around, so with two notices the index goes 0, 1, 0, 1.
        if( m_CurNoticeIdx >= NoticeList.Count )
        {
            m_CurNoticeIdx = 0;
        }
    }

    public void StartFadeIn( UITweener tween = null )
    {
        ChangeNotice();

        TwAlphaLabel.onFinished = StartFadeOut;
        TwAlphaLabel.delay = 0.0f;

        TwAlphaLabel.Play(true);
        TwAlphaLabel.Reset();
    }

    private void StartFadeOut( UITweener tween = null )
    {
        TwAlphaLabel.onFinished = StartFadeIn;
        // The 5-second delay keeps the notice fully visible before the fade out starts.
        TwAlphaLabel.delay = 5.0f;

        TwAlphaLabel.Play(false);
        TwAlphaLabel.Reset();
    }
}
