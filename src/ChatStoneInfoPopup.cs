/*
 * Shows or hides a spirit stone info popup and its back cover, filling the stone slot from a chat
 * message.
 */
using UnityEngine;

public class ChatStoneInfoPopup : MonoBehaviour {

    public GameObject m_BackCover;
    public SpiritStoneBehaviour m_StoneSlot;

    public void Open(bool flag, ChatMessage msg = null)
    {
        if(flag)
        {
            m_BackCover.SetActive(true);
            gameObject.SetActive(true);

            // Opening reads msg.Stone, so a message must be passed when flag is true.
            m_StoneSlot.StoneInfo = msg.Stone;
        }
        else
        {
            m_BackCover.SetActive(false);
            gameObject.SetActive(false);
        }
    }

    void OnClickCloseBtn()
    {
        Open(false);
    }
}
