// Stands in for the offer-wall SDK plug-in (free-crystal offers): there is no offer wall here, so
// it reports itself deactivated (-15, OFFERWALL_DEACTIVATION) on initialize and show, and grants
// no reward.
using UnityEngine;

public class DRATADEXOfferwallPlugin : MonoBehaviour
{
	private const int OFFERWALL_DEACTIVATION = -15;

	private DRATADEXOfferwallCallback m_Callback;

	public void createPlugin()
	{
	}

	public void setLogged(bool b)
	{
	}

	public string getVersion()
	{
		return "stand-in";
	}

	public void initialize(string uid, bool useTestServer, DRATADEXOfferwallCallback callback)
	{
		m_Callback = callback;
		m_Callback.onOfferwallCallback(OFFERWALL_DEACTIVATION);
	}

	public void initializeEx(string uid, bool useTestServer, DRATADEXOfferwallCallback callback, DRATADEXOfferwallRewardCallback rewardCallback)
	{
		initialize(uid, useTestServer, callback);
	}

	/// <summary>
	/// Before initialize there is no callback to tell.
	/// </summary>
	public void show()
	{
		if (m_Callback != null)
			m_Callback.onOfferwallCallback(OFFERWALL_DEACTIVATION);
	}

	public void showEx(string options)
	{
		show();
	}

	public int getOfferwallState()
	{
		return OFFERWALL_DEACTIVATION;
	}

	public void rewardFinish()
	{
	}

	public void destroy()
	{
	}

	public void onActivityPaused()
	{
	}

	public void onActivityResumed()
	{
	}
}
