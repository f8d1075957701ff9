/*
 * Shows whether a partner is a friend or an adventurer. Through the label's TweenAlpha ping-pong,
 * it alternates that text with the friend-point reward.
 */
using UnityEngine;

public class PartnerInfoBehaviour : MonoBehaviour
{
    public UISprite m_Icon;
    public UILabel m_Label;

    private string m_StateStr;
    private string m_FPStr;

    private bool m_PingPongFlag = false;

    public void SetInfo(bool isFriend)
    {
        // 상태 별 설정
        if (isFriend)
        {
            m_Icon.spriteName = "global_icon_friend";
            m_StateStr = SingletonBehaviour<DBManager>.Instance.GetText("ui_friend_friend");
            // The reward amount (10 for a friend, 5 otherwise) is formatted into the database text
            // and prefixed with +.
            m_FPStr = "+" + string.Format(SingletonBehaviour<DBManager>.Instance.GetText("dailyevent_reward_FP"), 10);
            // Each channel is a byte divided by 255 to fit Color's 0–1 range.
            m_Label.color = new Color(0xFE / 255f, 0xC7 / 255f, 0x44 / 255f);
        }
        else
        {
            m_Icon.spriteName = "global_icon_adventurer";
            m_StateStr = SingletonBehaviour<DBManager>.Instance.GetText("ui_friend_adventurer");
            m_FPStr = "+" + string.Format(SingletonBehaviour<DBManager>.Instance.GetText("dailyevent_reward_FP"), 5);
            m_Label.color = new Color(0xD7 / 255f, 0xD7 / 255f, 0xD7 / 255f);
        }

        m_Label.text = m_StateStr;

        TweenAlpha alpha = m_Label.GetComponent<TweenAlpha>();
        alpha.onPingPonged = OnPingPonged;
        // Resetting the flag makes the first ping-pong switch to the reward text, the second
        // switch back to the state text, and so on.
        m_PingPongFlag = false;
        alpha.Play(true);
        alpha.Reset();
    }

    private void OnPingPonged(UITweener tween)
    {
        m_Label.text = m_PingPongFlag ? m_StateStr : m_FPStr;
        m_PingPongFlag = !m_PingPongFlag;
    }
}
