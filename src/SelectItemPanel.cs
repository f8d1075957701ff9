/*
 * Runs a two-step item choice for a mail. SetCategory opens the list of selectable items for a
 * category, picking an item opens a confirmation popup, and confirming calls the stored callback
 * with the store entry, the selection and the mail.
 */
using UnityEngine;

public class SelectItemPanel : MonoBehaviour 
{
	public MsgBoxSelectItemFree m_MsgBoxSelectItemFree;
	public MsgBoxSelectItemFreePopup m_MsgBoxSelectItemFreePopup;

	System.Action<Vipstore, Select, object> m_FinalSelectItem;

	MailListItem m_MailItem;

	public void SetCategory (int nSelectCategory, System.Action<Vipstore, Select, object> onClickSelectItemFunc, MailListItem MailItem)
	{
		m_FinalSelectItem = onClickSelectItemFunc;
		m_MailItem = MailItem;

		m_MsgBoxSelectItemFree.Open (SingletonBehaviour<DBManager>.Instance.GetText(string.Format("ui_mail_select_item_name_{0}", nSelectCategory)), SingletonBehaviour<DBManager>.Instance.GetSelectItems(nSelectCategory), ShowSelectItemFreePopup, false, false);
	}

	void ShowSelectItemFreePopup(Vipstore VipStoreData, Select SelectData)
	{
		m_MsgBoxSelectItemFreePopup.Open(SelectData,
		                                 delegate() {

			// m_MailItem is read when the confirmation fires, so it refers to the mail passed in
			// the latest SetCategory call.
			m_FinalSelectItem(VipStoreData, SelectData, m_MailItem.Mail);
		});
	}
}
