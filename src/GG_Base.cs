using UnityEngine;

/// <summary>
/// Base of the game guide's pieces (the prefabs GG_{eGG_Type}): the popup hands each its table row,
/// and the piece stands at the row's position.
/// </summary>
public class GG_Base : MonoBehaviour
{
	protected GameGuidePopup m_Popup;
	protected GameGuide m_GameGuideData;

	public virtual void SetGameGuideObject(GameGuidePopup Popup, GameGuide GameGuideData)
	{
		m_Popup = Popup;
		m_GameGuideData = GameGuideData;
		transform.localPosition = new Vector3(GameGuideData.GG_PositionX, GameGuideData.GG_PositionY, transform.localPosition.z);
	}
}
