using UnityEngine;

/// <summary>
/// Shows who wrote a chat message. Opening needs the message; closing ignores it.
/// </summary>
public class ChatUserInfoPopup : MonoBehaviour
{
	public GameObject m_BackCover;
	public UILabel m_NicknameLabel;

	public void Open(bool flag, ChatMessage msg = null)
	{
		m_BackCover.SetActive(flag);
		gameObject.SetActive(flag);

		if (flag)
			m_NicknameLabel.text = msg.Nickname;
	}

	void OnClickCloseBtn()
	{
		Open(false);
	}
}
