/*
 * Opens the club main panel on load. It uses either a list registered as sub data or the static
 * tab choice, then resets both so the next load starts from defaults.
 */
using System.Collections.Generic;
using UnityEngine;
public class SubScene_Club : SubScene
{
	public ClubMainPanel m_ClubMainPanel;

	public override eSUBSCENE eSubScne
	{
		get{ return eSUBSCENE.CLUB; }
	}

	private static ClubMainPanel.eClubTabType m_OpenTapType = ClubMainPanel.eClubTabType.MAX;
	public static ClubMainPanel.eClubTabType OpenTapType
	{
		get { return m_OpenTapType; }
		set { m_OpenTapType = value; }
	}

	public override void OnLoad(GameObject hideSceneObj = null)
	{
		base.OnLoad(hideSceneObj);

		if(MenuMain.instance != null)
		{
			MenuMain.instance.ClubMainPanel = this.m_ClubMainPanel;
		}

		object param = SubSceneManager.Instance.GetSubSceneSubData(eSubScne);
		if(param != null)
		{
			// Sub data for CLUB is cast to List<object>; any other type throws
			// InvalidCastException. With sub data present, the static tab choice is ignored and
			// MAX is passed.
			m_ClubMainPanel.Open(true, ClubMainPanel.eClubTabType.MAX, (List<System.Object>)param);
		}
		else
		{
			m_ClubMainPanel.Open(true, OpenTapType);
		}
		// Removing the sub data here lets a later AddSubSceneSubData for CLUB succeed, since that
		// call throws on a duplicate key.
		OpenTapType = ClubMainPanel.eClubTabType.MAX;
		SubSceneManager.Instance.RemoveSubSceneSubData(eSubScne);
	}

	public override void OnUnload()
	{
		base.OnUnload();

		if(MenuMain.instance != null)
		{
			MenuMain.instance.ClubMainPanel = null;
		}
    }
}
