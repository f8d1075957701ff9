/// <summary>
/// skin_type of a card preview: 0 no skin, 1 basic skin, 2 (anything else) special skin, as
/// PopupPanelManager writes it.
/// </summary>
public enum eINVENCARD_SKIN_TYPE
{
	NORMAL = 0,
	BASIC = 1
}
