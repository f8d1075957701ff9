/// <summary>
/// Asks to confirm the goods picked from a mail's free select reward; the action runs on yes.
/// </summary>
public class MsgBoxSelectItemFreePopup : MsgBoxYN_SelectItem
{
	public void Open(Select selectItem, System.Action onSelectFunc)
	{
		Open(selectItem, (Select select) => onSelectFunc());
	}
}
