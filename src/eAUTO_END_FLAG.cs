/// <summary>
/// Why the auto enchant stopped; the number ends the text key "ui_item_autoenc_done_info".
/// CANCLE (asked by the user) shows no text.
/// </summary>
public enum eAUTO_END_FLAG
{
	CANCLE = 0,
	NO_GOLD,
	EVOL_SUCCESS,
	SHIFT_TO_MANUAL
}
