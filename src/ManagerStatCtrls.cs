/*
 * Fills in a card's level, plus the manager icon and text for its position, both taken from
 * ResourceManager.
 */
using UnityEngine;

public class ManagerStatCtrls : MonoBehaviour
{
	public UILabel m_LvLabel;
	public UISprite m_PosIcon;
	public UILabel m_PosLabel;
	
	public void Print(InvenCard cardInfo)
	{
		m_LvLabel.text = cardInfo.Lv.ToString();
		m_PosIcon.spriteName = Singleton<ResourceManager>.Instance.GetManagerIconSprName( cardInfo.CharInfo.Ch_Position );
		m_PosLabel.text = Singleton<ResourceManager>.Instance.GetChPositionText(cardInfo.CharInfo.Ch_Position);
	}
}
