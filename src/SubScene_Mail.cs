/*
 * Registers the mail panel on MenuMain while loaded and opens it each time OnLoad runs.
 */
using UnityEngine;
public class SubScene_Mail : SubScene
{
	public MailPanel m_MailPanel;

	public override eSUBSCENE eSubScne
	{
		get{ return eSUBSCENE.MAIL; }
	}

	public override void OnLoad(GameObject hideSceneObj = null)
	{
		base.OnLoad(hideSceneObj);

		if(MenuMain.instance != null)
		{
			MenuMain.instance.MailPanel = this.m_MailPanel;
		}

		m_MailPanel.Open(true);
    }

	public override void OnUnload()
	{
		base.OnUnload();

		if(MenuMain.instance != null)
		{
			MenuMain.instance.MailPanel = null;
		}
	}
}
