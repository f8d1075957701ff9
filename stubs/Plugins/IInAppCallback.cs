// Stands in for the in-app billing SDK's result callback (IInAppCallback): the store's answers
// to the product list, purchase, restore and update requests.
public interface IInAppCallback
{
	void GET_ITEM_LIST(string pid, int quantity, string uid, string additionalInfo, object stateValue);
	void BUY_SUCCESS(string pid, int quantity, string uid, string additionalInfo, object stateValue);
	void BUY_FAILED(string pid, int quantity, string uid, string additionalInfo, object stateValue);
	void BUY_CANCELED(string pid, int quantity, string uid, string additionalInfo, object stateValue);
	void RESTORE_SUCCESS(string pid, int quantity, string uid, string additionalInfo, object stateValue);
	void PURCHASE_UPDATED(string pid, int quantity, string uid, string additionalInfo, object stateValue);
}
