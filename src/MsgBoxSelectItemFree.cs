/// <summary>
/// The select box of a mail's free select reward (SelectItemPanel): the goods of the reward's
/// select category, picked like any select box.
/// </summary>
public class MsgBoxSelectItemFree : MsgBoxSelectItem
{
}
