/*
 * Exposes the friend list panel to MenuMain while loaded and passes it to a one-shot static
 * OpenFunc. Without an OpenFunc, loading does not open the panel itself.
 */
using UnityEngine;
public class SubScene_Friend : SubScene
{
	public FriendListPanel m_FriendListPanel;

	private static System.Action<FriendListPanel> m_OpenFunc;
	public static System.Action<FriendListPanel> OpenFunc
	{
		set{ m_OpenFunc = value; }
        get{ return m_OpenFunc; }
	}

	public override eSUBSCENE eSubScne
	{
		get{ return eSUBSCENE.FRIEND; }
	}

	public override void OnLoad(GameObject hideSceneObj = null)
	{
		base.OnLoad(hideSceneObj);

		if(MenuMain.instance != null)
		{
			MenuMain.instance.FriendListPanel = this.m_FriendListPanel;
		}
	
		if(OpenFunc != null)
		{
			// Copying then clearing OpenFunc means only the first load after it is set sees it.
			System.Action<FriendListPanel> Open = OpenFunc;
			OpenFunc = null;
			Open(this.m_FriendListPanel);
		}
    }

	public override void OnUnload()
	{
		base.OnUnload();

		if(MenuMain.instance != null)
		{
			MenuMain.instance.FriendListPanel = null;
		}
	}
}
