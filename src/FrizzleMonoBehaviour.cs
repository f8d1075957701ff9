using UnityEngine;

/// <summary>
/// Base of the login hub's title screens (TitleGuest, TitleUser): draws their buttons through
/// OnMyGUI, holds them back while a hub request is on its way (BlockInterface), fits the button
/// rects, given as fractions of the screen, to the screen (CalculateRect), and logs to debugWindow.
/// </summary>
public class FrizzleMonoBehaviour : MonoBehaviour
{
	protected DebugWindow debugWindow = new DebugWindow();

	private bool m_IsBlocked = false;

	public virtual void OnMyGUI()
	{
	}

	private void OnGUI()
	{
		if (m_IsBlocked) return;
		OnMyGUI();
	}

	protected void BlockInterface(bool isBlock)
	{
		m_IsBlocked = isBlock;
	}

	protected void CalculateRect(ref Rect rect)
	{
		rect = new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
	}
}
