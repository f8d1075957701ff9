/*
 * Shows one chat message as a timed popup. SetChatMessage sets the text and picks the background
 * by chat type. PR and BROADCAST messages get an endless color-cycling flash on the label, and
 * other types get a fixed color. FixedUpdate counts time since the last message. After
 * fDestoryTime seconds it marks the element as closing and plays its TweenPosition in reverse, and
 * the finished callback destroys the GameObject. Once the element is closing, SetChatMessage
 * rejects new messages and returns false, so the caller knows to show them elsewhere.
 */
using System.Linq;
using UnityEngine;

public class ChatElement : MonoBehaviour
{
    public UILabel		LabelText;
    public UISprite		BG;

    /// <summary>
    /// Seconds since the last accepted message, advanced in fixed steps and compared with
    /// fDestoryTime.
    /// </summary>
    private float		fLocalTime = 0.0f;
    private bool		bIsDestory = false;
    Color[]				m_FlashColors = new Color[] 
    {
        new Color (245.0f / 255.0f, 127.0f / 255.0f, 255.0f / 255.0f),
        new Color (136.0f / 255.0f, 141.0f / 255.0f, 255.0f / 255.0f),
        new Color (152.0f / 255.0f, 255.0f / 255.0f, 247.0f / 255.0f),
        new Color (205.0f / 255.0f, 255.0f / 255.0f, 124.0f / 255.0f),
        new Color (255.0f / 255.0f, 190.0f / 255.0f, 96.0f / 255.0f),
        new Color (255.0f / 255.0f, 117.0f / 255.0f, 127.0f / 255.0f),
    };
    Color				m_Normal = new Color (254.0f / 255.0f, 254.0f / 255.0f, 158.0f / 255.0f);

    float				fDestoryTime = 2.0f;

    #region ### Init ###
    public bool SetChatMessage(ChatMessage msg)
    {
        if (bIsDestory == true)
            return false;

        LabelText.text = msg.Message;
        // Restarting the timer gives a reused element the full two seconds again.
        fLocalTime = 0.0f;

        if (msg.ChatType == eChatType.PR)
        {
            BG.spriteName = "results_layerPopupBg";

            StartFlash(LabelText.GetComponent<TweenColor>(), 0);
        }
        else if (msg.ChatType == eChatType.BROADCAST)
        {
            BG.spriteName = "results_layerPopupBg_blue";

            StartFlash(LabelText.GetComponent<TweenColor>(), 0);
        }
        else
        {
            BG.spriteName = "layerPop_backBar";
            // Stops any flash left over from an earlier PR or BROADCAST message before the fixed
            // color is applied.
            LabelText.GetComponent<TweenColor>().ResetAndStop();
            LabelText.color = m_Normal;
        }

        return true;
    }
    #endregion

    void FixedUpdate()
    {
        fLocalTime += Time.fixedDeltaTime;
        if (fLocalTime >= fDestoryTime)
        {
            bIsDestory = true;
            gameObject.GetComponent<TweenPosition>().Play(false);
            gameObject.GetComponent<TweenPosition>().onFinished = EndChatMessage;
        }
    }


    #region ### Event ###
    void EndChatMessage(UITweener tween)
    {
        GameObject.Destroy(gameObject);
    }
    #endregion


    #region ### FlashSetting ###
    /// <summary>
    /// Chains itself through onFinished, tweening from one palette color to the next and wrapping.
    /// For example, index 5 tweens from color 5 to color 0, and the next call starts at 0, so the
    /// cycle never ends. tw must be a TweenColor, or the cast throws.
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
