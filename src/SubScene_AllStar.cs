/*
 * Exposes the all-star room panel to MenuMain on load and passes it to a one-shot static OpenFunc,
 * if one was set.
 */
using UnityEngine;
public class SubScene_AllStar : SubScene
{
	public AllStarRoomPanel m_AllStarRoomPanel; 

	private static System.Action<AllStarRoomPanel> m_OpenFunc;
	public static System.Action<AllStarRoomPanel> OpenFunc
	{
		set{ m_OpenFunc = value; }
        get{ return m_OpenFunc;	}
	}

	public override eSUBSCENE eSubScne
	{
		get{ return eSUBSCENE.ALLSTAR; }
	}

	public override void OnLoad(GameObject hideSceneObj = null)
	{
		base.OnLoad(hideSceneObj);

		if(MenuMain.instance != null)
		{
			MenuMain.instance.AllStarRoomPanel = this.m_AllStarRoomPanel;
		}

		if(OpenFunc != null)
		{
			// OpenFunc is static, so it must be set before the load; the local copy lets it be
			// cleared before the call.
			System.Action<AllStarRoomPanel> Open = OpenFunc;
			OpenFunc = null;
			Open(this.m_AllStarRoomPanel);
		}
	}
}
