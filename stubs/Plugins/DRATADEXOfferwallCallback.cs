// Stands in for the offer-wall SDK's state callback (DRATADEXOfferwallCallback).
public interface DRATADEXOfferwallCallback
{
	void onOfferwallCallback(int result);
}
