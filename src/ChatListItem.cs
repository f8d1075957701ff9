/*
 * Fills one chat list row. SetData sets the icon, text position and line width from the chat type
 * and whether the message is the player's own, then writes the text. If the message has an
 * underline span, SetData creates underline objects from m_UnderlinePrefab under that span: one
 * row if the span fits, or two rows if it passes lineWidth. For PR and BROADCAST messages, the
 * label's TweenColor and each underline's TweenColor are gathered in m_TwColors, and a coroutine
 * starts them flashing together once all are active. The underline objects send their click
 * messages to this object, where OnClickLink passes the stored message to whichever chat popup is
 * open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class ChatListItem : MonoBehaviour
{
    public GameObject m_UnderlinePrefab;
    public UILabel m_ChatMsg;
    public GameObject m_Mine;
    public UISprite m_ChatIcon;

    public ChatMessage ChatMessage { get { return m_ChatMessage; } }
    ChatMessage m_ChatMessage;

    List<TweenColor> m_TwColors;
    Color[] m_FlashColors = new Color[]
    {
        new Color (245.0f / 255.0f, 127.0f / 255.0f, 255.0f / 255.0f),
        new Color (136.0f / 255.0f, 141.0f / 255.0f, 255.0f / 255.0f),
        new Color (152.0f / 255.0f, 255.0f / 255.0f, 247.0f / 255.0f),
        new Color (205.0f / 255.0f, 255.0f / 255.0f, 124.0f / 255.0f),
        new Color (255.0f / 255.0f, 190.0f / 255.0f, 96.0f / 255.0f),
        new Color (255.0f / 255.0f, 117.0f / 255.0f, 127.0f / 255.0f),
    };

    public void SetData (ChatMessage msg)
    {
        m_ChatMessage = msg;
        bool flash = false;
        // Created fresh before any underline is made, because CreateNewItem adds underline tweens
        // to it.
        m_TwColors = new List<TweenColor>();
        if (msg.ChatType == eChatType.BROADCAST || msg.ChatType == eChatType.PR)
        {
            m_ChatIcon.gameObject.SetActive (true);
            m_ChatIcon.spriteName = msg.ChatType == eChatType.BROADCAST ? "club_item_chat_shout" : "club_item_chat_shout_m";
            m_TwColors.Add (m_ChatMsg.GetComponent<TweenColor>());
            flash = true;

            // Icon rows start at x -315 with width 670, and own-message rows start at -340 with
            // width 695, so both end at x 355.
            var localPos = m_ChatMsg.transform.localPosition;
            localPos.x = -315;
            m_ChatMsg.transform.localPosition = localPos;

            m_ChatMsg.lineWidth = 670;
        }
        else if (msg.IsMine && msg.ChatType != eChatType.SYSTEM)
        {
            // Always true in this branch; m_Mine is only switched on here and never turned off by
            // this class.
            m_Mine.SetActive (msg.IsMine);

            var localPos = m_ChatMsg.transform.localPosition;
            localPos.x = -340;
            m_ChatMsg.transform.localPosition = localPos;
            m_ChatMsg.lineWidth = 695;
        }

        string message = msg.Message;
        m_ChatMsg.text = message;
        // Splits the text into before, underlined and after parts. Substring throws if the indices
        // fall outside the message or if end is less than start.
        if (msg.UnderlineStartInd != msg.UnderlineEndInd)
        {
            GameObject obj = CreateNewItem (0, msg.UnderlineColor, flash);
            var strings = new string[]
            { 
                msg.Message.Substring (0, msg.UnderlineStartInd),
                msg.Message.Substring (msg.UnderlineStartInd, msg.UnderlineEndInd - msg.UnderlineStartInd),
                msg.Message.Substring (msg.UnderlineEndInd)
            };

            // The rendered end positions of the text before the span and of the text through its
            // end give the x where the underline starts and ends.
            var start = m_ChatMsg.CalculateEndPos (strings[0]);
            var end = m_ChatMsg.CalculateEndPos (strings[0] + strings[1]);
            if (end.x <= m_ChatMsg.lineWidth)
            {
                var localPos = obj.transform.localPosition;
                localPos.x = m_ChatMsg.transform.localPosition.x + start.x;
                localPos.y = start.y * -0.9f;
                obj.transform.localPosition = localPos;
                var sprite = obj.GetComponentInChildren<UISprite>().gameObject;
                var scale = sprite.transform.localScale;
                // A single-row underline spans end.x - start.x. For example, start 100 and end 250
                // give a width of 150.
                scale.x = end.x - start.x;
                sprite.transform.localScale = scale;
            }
            else
            {
                var localPos = obj.transform.localPosition;
                localPos.x = m_ChatMsg.transform.localPosition.x + start.x;
                localPos.y = start.y * -0.9f;
                obj.transform.localPosition = localPos;
                var sprite = obj.GetComponentInChildren<UISprite>().gameObject;
                var scale = sprite.transform.localScale;
                // When the span passes lineWidth, the first piece runs from start.x to the line
                // edge. The second piece starts at the label's left edge one row lower and takes
                // the rest. With lineWidth 670, start 600 and end 720, the pieces are 70 and 50
                // wide.
                scale.x = m_ChatMsg.lineWidth - start.x;
                sprite.transform.localScale = scale;

                obj = CreateNewItem (1, msg.UnderlineColor, flash);
                localPos = obj.transform.localPosition;
                localPos.x = m_ChatMsg.transform.localPosition.x;
                localPos.y = start.y * -1.9f;
                obj.transform.localPosition = localPos;
                sprite = obj.GetComponentInChildren<UISprite>().gameObject;
                scale = sprite.transform.localScale;
                scale.x = end.x - m_ChatMsg.lineWidth;
                sprite.transform.localScale = scale;
            }
        }

        if (flash == true)
            StartCoroutine (StartFlashCoroutine());

    }

    /// <summary>
    /// Waits one frame, then keeps polling while any tween's object is inactive in the hierarchy,
    /// waiting one fixed update for each inactive one found. It then starts every tween at color 0
    /// so the label and the underlines cycle in step.
    /// </summary>
    IEnumerator StartFlashCoroutine ()
    {
        yield return null;

        bool act = true;
        while (act)
        {
            act = false;
            foreach (var item in m_TwColors)
            {
                if (!item.gameObject.activeInHierarchy)
                {
                    act = true;
                    yield return new WaitForFixedUpdate();
                }
            }
        }

        foreach (var item in m_TwColors)
        {
            StartFlash (item, 0);
        }
    }

    GameObject CreateNewItem (int index, Color c, bool flash)
    {
        // Parented to this row with a reset local transform, so the positions set by SetData are
        // relative to the row.
        GameObject obj = Instantiate (m_UnderlinePrefab) as GameObject;
        obj.transform.parent = gameObject.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        // Both button components target this object, so their click messages reach OnClickLink
        // here.
        obj.GetComponentInChildren<UIButtonMessageForLongPress>().target = gameObject;
        obj.GetComponentInChildren<UIButtonMessage>().target = gameObject;
        obj.GetComponentInChildren<UISprite>().color = c;
        if (flash)
            m_TwColors.Add (obj.GetComponentInChildren<UISprite>().GetComponent<TweenColor>());
        // Index 0 and 1 give the names "0000" and "0001".
        obj.name = string.Format ("{0:d4}", index);
        return obj;
    }

    void OnClickLink (GameObject obj)
    {
        // In the battle scene, an open chat panel takes the link first. Otherwise an active
        // message-box chat popup takes it. If neither is open, the click does nothing.
        if (SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene == eSCENE.BATTLE && PopupPanelManager.Instance != null)
        {
            if (PopupPanelManager.Instance.IsChatOpen())
            {
                PopupPanelManager.Instance.ChatPanelPopup.OpenLink(m_ChatMessage);
                return;
            }
        }

        if (MsgBoxManager.Instance != null && MsgBoxManager.Instance.ChatPopup != null && MsgBoxManager.Instance.ChatPopup.gameObject.activeSelf)
        {
            MsgBoxManager.Instance.ChatPopup.OpenLink(m_ChatMessage);
            return;
        }

    }

    #region ### FlashSetting ###
    /// <summary>
    /// Same chained palette cycle as in ChatElement, applied to the label and to each underline
    /// tween.
    /// </summary>
    void StartFlash(UITweener tw, int index)
    {
        Color from = m_FlashColors[index];
        index++;
        index = index >= m_FlashColors.Length ? 0 : index;
        Color to = m_FlashColors[index];

        TweenColor tc = (TweenColor)tw;
        tc.from = from;
        tc.to = to;
        tc.onFinished = (tw1) => StartFlash(tw1, index);
        tc.Reset();
        tc.Play(true);
    }
    #endregion
}
