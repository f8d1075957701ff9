/*
 * Sets up the offerwall plugin once as a component on this singleton's object. It initialises the
 * plugin with the hub manager's UID and a callback that only logs result codes, and passes
 * application pause and resume on to it.
 */
using UnityEngine;

public class DRATADEXOfferwallManager : SingletonBehaviour<DRATADEXOfferwallManager> {

	private class OfferwallCallback : DRATADEXOfferwallCallback {
		#region DRATADEXOfferwallCallback implementation
		public void onOfferwallCallback (int result)
		{
			switch(result)
			{
			case -11 :
				Debug.Log("onOfferwallCallback result : OFFERWALL_OPEN " + result);
				break;
			case -12 :
				Debug.Log("onOfferwallCallback result : OFFERWALL_CLOSE " + result);
				break;
			case -14 :
				Debug.Log("onOfferwallCallback result : OFFERWALL_ACTIVATION" + result);
				break;
			case -15 :
				Debug.Log("onOfferwallCallback result : OFFERWALL_DEACTIVATION" + result);
				break;
			default :
				Debug.Log("onOfferwallCallback result : error " + result);
				break;
			}
		}
		#endregion
	}
	#region Offerwall Feature
	public DRATADEXOfferwallPlugin OfferwallPlugin{get; private set;}
	private OfferwallCallback OfferwallCb{get; set;}
	public override void Init ()
	{
		// A set plugin means Init already ran, so repeat calls return without adding a second
		// component.
		if(OfferwallPlugin != null){ return; }
		
		OfferwallCb = new OfferwallCallback();
		OfferwallPlugin = gameObject.AddComponent<DRATADEXOfferwallPlugin>();
		OfferwallPlugin.createPlugin();
		OfferwallPlugin.setLogged(false);
		OfferwallPlugin.initialize(SingletonBehaviour<DRATADEXHubManager>.Instance.UID, false, OfferwallCb);
	}
	void OnApplicationPause(bool isPause)
	{
		// Pause events can arrive before Init has created the plugin; they are ignored until then.
		if(OfferwallPlugin == null){ return; }

		if(isPause)
		{
			OfferwallPlugin.onActivityPaused();

		} else {

			OfferwallPlugin.onActivityResumed();
		}
	}
	#endregion
}
