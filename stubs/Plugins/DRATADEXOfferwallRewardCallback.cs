// Stands in for the offer-wall SDK's reward callback (DRATADEXOfferwallRewardCallback).
public interface DRATADEXOfferwallRewardCallback
{
	void onOfferwallRewardCallback(int error, string errorMessage, int result, string eventID, string assetCode, int assetAmount);
}
