// Stands in for the push SDK's callback (DRATADEXPushCallback) that DRATADEXPushPlugin calls.
public interface DRATADEXPushCallback
{
	void onReceivedGCMPush(int pushID, int remainPushCallback);
	void onReceivedLocalPush(int pushID, int remainPushCallback);
}
