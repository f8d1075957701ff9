/*
 * Creates and starts the push plugin on Start with logging, third-party push and in-app display of
 * pushes switched off, and maps a bool push switch to and from the plugin's flag.
 */
using UnityEngine;

public class DRATADEXPushManager : SingletonBehaviour<DRATADEXPushManager>
{
	#region Push Feature
	public	const int		PUSH_ID_FULL_STAMINA        = 1;
	public DRATADEXPushPlugin	PushPlugin				{ get; private set; }
	
	void Start()
	{
		PushPlugin = gameObject.AddComponent<DRATADEXPushPlugin>();
		PushPlugin.createPlugin();
		PushPlugin.setLogged( false );
		PushPlugin.setUseThirdPartyPush(false);
		PushPlugin.setOperationLocalPushOnRunning( false );
		PushPlugin.setOperationGCMPushOnRunning( false );
		PushPlugin.start();

	}

	public void OnOff( bool flag )
	{
		if( PushPlugin != null )
		{
			PushPlugin.setPush(flag ? DRATADEXPushPlugin.USER_TRUE : DRATADEXPushPlugin.USER_FALSE);
		}
	}

	public bool GetOnOffState()
	{
		if( PushPlugin == null ) return false;
		int pushFlag = PushPlugin.getPush();
		// Only DEFAULT_TRUE (1) and USER_TRUE (3) count as on; before Start has run it reports
		// false.
		return pushFlag == DRATADEXPushPlugin.DEFAULT_TRUE || pushFlag == DRATADEXPushPlugin.USER_TRUE;
	}
	#endregion
}
