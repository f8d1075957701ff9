/*
 * Cycles text notices in a speech bubble on the main menu by alternating a fade-in and a delayed
 * fade-out on one alpha tween. OnRecvDisplay rebuilds the list from a server notice string plus
 * mail and friend-request notices. It also passes chat notices to ChatNetworkManager and fills the
 * event banner list. In event-heroine mode the bubble instead shows five speech lines set by
 * SetEventHeroineNoticeList, advancing only when TouchEventHeroine is called, and it grows the
 * bubble for long text. m_CurNoticeIdx is shared by both modes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DayOfWeek = System.DayOfWeek;

public class NoticeBubble : MonoBehaviour
{
    private class Notice
    {
        public string str = string.Empty;
        public Color color;
        public eNOTICE eNotice = eNOTICE.MAIN;

        public Notice(string _str, Color _color, eNOTICE eType)
        {
            this.str = _str;
            this.color = _color;
            this.eNotice = eType;
        }
    }


    public TweenAlphaGroup m_TwAlphaSelf = null;
    public UILabel m_Label = null;
    public UISprite m_SprBubble = null;

    /// <summary>
    /// Number of lines the bubble sprite holds at its default scale; each extra line stretches it
    /// upward.
    /// </summary>
    private const int c_nDefaultLines = 3; //ÀÌ ¼ö ÀÌ»óÀÏ °æ¿ì¸¸ ¸»Ç³¼±À» ´õ »ç¿ë

    private enum eNOTICE
    {
        MAIN,
        MAIL,
        FRIEND,
        CHAT,
        MAX
    }

    /// <summary>
    /// Regular notices, rebuilt by OnRecvDisplay and cycled by ChangeNotice.
    /// </summary>
    private List<Notice> m_NoticeList = new List<Notice>();
    /// <summary>
    /// Speech lines for event-heroine mode, filled only by SetEventHeroineNoticeList.
    /// </summary>
    private List<Notice> m_EventHeroineNoticeList = new List<Notice>();
    private static Color MainNoticeColor = new Color(0.92156863f, 0.25882354f, 0f);
    private static Color SubNoticeColor = new Color(0.30588236f, 0.48235294f, 0.8862745f);
    private static Color ChatColor = new Color(0.47058824f, 0.3764706f, 0.34117648f);

    private Vector3 m_DefaultScale;
    /// <summary>
    /// Index of the next entry to show; both lists use it, and ChangeEventHeroineSpeech wraps it
    /// back to 0 when it runs past that list.
    /// </summary>
    private int m_CurNoticeIdx = 0;

    private void Awake()
    {
        // Captured once, so resizing always starts from the original scale rather than compounding
        // on the last resize.
        m_DefaultScale = m_SprBubble.transform.localScale;
    }

    public void Stop()
    {
        // Clearing onFinished first breaks the fade-in and fade-out chain, so the tween stays
        // stopped.
        m_TwAlphaSelf.onFinished = null;
        m_TwAlphaSelf.alpha = 0.0f;
        m_TwAlphaSelf.enabled = false;
    }

    public void RefreshNoticeList(bool bCompleteCoolTm)
    {
        Stop();

        // When the cooldown has passed, a CS_Display request carrying the language as its locale
        // code is sent, and the list waits for OnRecvDisplay; otherwise the current list is
        // replayed.
        if (bCompleteCoolTm)
        {
            CS_Display sendMsg = new CS_Display();
            sendMsg.locale_code = (byte)Singleton<OptionManager>.Instance.Language;
            NetworkManager.Instance.ReqSendMsg(sendMsg);
        }
        else
        {
            //ÀÌº¥Æ® ¿õÄ­ÀÌ°¡ ¾Æ´Ò °æ¿ì¸¸ ÀÎµ¦½º ÃÊ±âÈ­ 
            if (!MenuMain.instance.IsEventMainHeroine())
            {
                // Event mode keeps its index so the current speech line is not lost.
                m_CurNoticeIdx = 0;
            }

            StartFadeIn();
        }
    }

    /// <summary>
    /// ¿õÄ­ÀÌ ÀÌº¥Æ®¿ë ¸®½ºÆ® ÃÊ±âÈ­
    /// </summary>
    public void SetEventHeroineNoticeList(FoolDayHeroine FoolDayHeroineData)
    {
        m_EventHeroineNoticeList.Clear();

        // Exactly five lines are loaded; a Speech value of X reads the text keys X_1 through X_5.
        for(int i=0 ; i<5 ; i++)
        {
            string strSpeech = SingletonBehaviour<DBManager>.Instance.GetText(
                string.Format("{0}_{1}",FoolDayHeroineData.Speech,(i+1)));

            m_EventHeroineNoticeList.Add(new Notice(strSpeech, MainNoticeColor, eNOTICE.MAIN));
        }
    }

    public void TouchEventHeroine()
    {
        // Each touch moves to the next line and fades out; the fade-out's finish handler then
        // fades the new line in.
        m_CurNoticeIdx++;
        StartEventHeroineFadeOut();
    }

    public void OnRecvDisplay(string strNotice, string strChat)
    {
        m_NoticeList.Clear();
        m_CurNoticeIdx = 0;

        SingletonBehaviour<PlayerAssetManager>.Instance.EventBannerNoticeList.Clear();

        //Å°È÷½ºÆ®¿¡¼­ ¾µ°¡²ô Á¸³«¼ºÀÌ ÀÖÀ½...
        string[] separator = new string[] { @"\." };
        // The verbatim separator is the two characters backslash and dot. Notices drop empty
        // pieces, but chat keeps them, so an empty chat string still yields one empty entry.
        string[] strNoticeArray = strNotice.Split(separator, StringSplitOptions.RemoveEmptyEntries);
        string[] strChatArray = strChat.Split(separator, StringSplitOptions.None);

        // iCnt counts server notices; below, it decides whether the banner takes every notice or
        // only the server ones.
        int iCnt = 0;
        foreach (string _str in strNoticeArray)
        {
            m_NoticeList.Add(new Notice(_str, MainNoticeColor, eNOTICE.MAIN));
            iCnt++;
        }


        // Mail and friend-request notices are appended after the server notices, in that order,
        // using the sub colour.
        if (Singleton<MailManager>.Instance.NewMailCount > 0)
        {
            string strTxtMes = SingletonBehaviour<DBManager>.Instance.GetText(
                Singleton<ManagementManager>.Instance.IsHeroineEve() ? "ui_notice_mail_eve" : "ui_notice_mail");

            m_NoticeList.Add(new Notice(strTxtMes, SubNoticeColor, eNOTICE.MAIL));
        }

        if (Singleton<FriendListManager>.Instance.FriendReqCnt > 0)
        {
            string strTxtFriend = SingletonBehaviour<DBManager>.Instance.GetText(
                Singleton<ManagementManager>.Instance.IsHeroineEve() ? "ui_notice_friend_eve" : "ui_notice_friend");

            m_NoticeList.Add(new Notice(strTxtFriend, SubNoticeColor, eNOTICE.FRIEND));
        }

        ChatNetworkManager.Instance.AddNotice(strChatArray);

        // With an empty list nothing fades in, and the banner list stays cleared.
        if (m_NoticeList.Count > 0)
        {
            StartFadeIn();

            if (MenuMain.instance != null && MenuMain.instance.eventBanner != null)
            {
                MenuMain.instance.eventBanner.GetComponent<EventBanner>().ClearList();
              
                // With no server notices, the banner gets the mail and friend notices instead;
                // otherwise it gets only the MAIN ones. Line breaks are stripped for the banner.
                if (iCnt == 0)
                {
                    foreach (var _notice in m_NoticeList)
                    {
                        SingletonBehaviour<PlayerAssetManager>.Instance.EventBannerNoticeList.Add(_notice.str.Replace("\n", string.Empty));
                    }
                }
                else
                {
                    foreach (var _notice in m_NoticeList)
                    {
                        if (_notice.eNotice == eNOTICE.MAIN)
                        {
                            SingletonBehaviour<PlayerAssetManager>.Instance.EventBannerNoticeList.Add(_notice.str.Replace("\n", string.Empty));
                        }
                    }
                }

                MenuMain.instance.eventBanner.GetComponent<EventBanner>().StartFadeIn();
            }
        }
    }

    private void ChangeNotice()
    {
        // An empty list clears the label and stops here.
        if (m_NoticeList.Count < 1) { m_Label.text = null; return; }

        Notice _notice = m_NoticeList[m_CurNoticeIdx];

        m_Label.text = _notice.str;
        m_Label.color = _notice.color;
        m_Label.alpha = 0.0f;

        // The index advances after use and wraps; with three notices it runs 0, 1, 2, 0.
        m_CurNoticeIdx++;
        if (m_CurNoticeIdx >= m_NoticeList.Count) m_CurNoticeIdx = 0;
    }

    private void ChangeEventHeroineSpeech()
    {
        if (m_EventHeroineNoticeList.Count < 1) { m_Label.text = null; return; }
        // Wraps an index left past the end, as after TouchEventHeroine on the last of the five
        // lines.
        if (m_CurNoticeIdx >= m_EventHeroineNoticeList.Count) { m_CurNoticeIdx = 0; }

        Notice _notice = m_EventHeroineNoticeList[m_CurNoticeIdx];

        m_Label.text = _notice.str;
        m_Label.color = _notice.color;
        m_Label.alpha = 0.0f;

        int textLineCnt = UIUtil.GetTextLineCnt(m_Label);

        // Example: with 5 lines and c_nDefaultLines at 3, the sprite's Y scale grows by 2 times
        // the sum of the label's Y scale and the font's vertical spacing.
        if(textLineCnt > c_nDefaultLines)
        {
            float distance = m_Label.transform.localScale.y + m_Label.font.verticalSpacing;
            m_SprBubble.transform.localScale = m_DefaultScale + (Vector3.up * (textLineCnt - c_nDefaultLines) * distance);
        }
        else
        {
            m_SprBubble.transform.localScale = m_DefaultScale;
        }
    }

    private void StartFadeIn(UITweener tween = null)
    {
        // Event-heroine mode skips the timed cycle entirely.
        if (MenuMain.instance != null && MenuMain.instance.IsEventMainHeroine())
        {
            StartEventHeroineFadeIn();
            return;
        }

        ChangeNotice();
        // Fade-in and fade-out hand off through onFinished in an endless loop: the notice fades in
        // at once, holds for the 5-second delay, fades out, then the next notice fades in.
        m_TwAlphaSelf.onFinished = StartFadeOut;
        m_TwAlphaSelf.delay = 0.0f;

        m_TwAlphaSelf.Play(true);
        m_TwAlphaSelf.Reset();
    }

    private void StartFadeOut(UITweener tween = null)
    {
        m_TwAlphaSelf.onFinished = StartFadeIn;
        m_TwAlphaSelf.delay = 5.0f;

        m_TwAlphaSelf.Play(false);
        m_TwAlphaSelf.Reset();
    }

    /// <summary>
    /// ¿õÄ­ÀÌ ÀÌº¥Æ®¿ë ÆäÀÌµå ÀÎ
    /// </summary>
    private void StartEventHeroineFadeIn(UITweener tween = null)
    {
        ChangeEventHeroineSpeech();
        // With no finish handler, an event speech stays visible until the next touch.
        m_TwAlphaSelf.onFinished = null;
        m_TwAlphaSelf.delay = 0.0f;

        m_TwAlphaSelf.Play(true);
        m_TwAlphaSelf.Reset();
    }

    /// <summary>
    /// ¿õÄ­ÀÌ ÀÌº¥Æ®¿ë ÆäÀÌµå ¾Æ¿ô
    /// </summary>
    private void StartEventHeroineFadeOut(UITweener tween = null)
    {
        m_TwAlphaSelf.onFinished = StartEventHeroineFadeIn;
        // There is no hold delay, so a touch fades the line out at once and the next line fades in
        // right after.
        m_TwAlphaSelf.delay = 0.0f;

        m_TwAlphaSelf.Play(false);
        m_TwAlphaSelf.Reset();
    }
}
