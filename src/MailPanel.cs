/*
 * Opens and closes the mail screen and switches between its read and write tabs. Init runs once
 * and wires the tab radio buttons and the close animation, whose end unloads the mail sub-scene.
 * While enabled, the panel is registered for the device back button. Clicks on mail rows arrive
 * here and are passed to the read tab.
 */
using UnityEngine;
using System.Collections.Generic;

public class MailPanel : MonoBehaviour
{
	public List<SimpleComeOutBehaviour> m_ComeOutObjList;
    public UICheckbox m_ReadMailRadioBtn;
    public UICheckbox m_WriteMailRadioBtn;

    public TabPageBehaviour m_ReadMailTab;
    public TabPageBehaviour m_WriteMailTab;

	bool m_IsInit = false;

	void OnEnable()
	{
		AppBackButtonManager.Instance.AddObject(this);
	}

	void OnDisable()
	{
		AppBackButtonManager.Instance.RemoveObject(this);
	}

	void Init()
	{
		if (m_IsInit == false)
		{
			// Only the first come-out object's close end unloads the sub-scene, so closing
			// finishes when that animation ends.
			m_ComeOutObjList[0].OnEndCloseFunc = delegate()
			{
				SubSceneManager.Instance.UnloadSubScene(eSUBSCENE.MAIL);
			};

			m_ReadMailRadioBtn.onStateChange = delegate(bool state)
			{
				m_ReadMailTab.OnStateChange(state);
			};

			m_WriteMailRadioBtn.onStateChange = delegate(bool state)
			{
				m_WriteMailTab.OnStateChange(state);
			};

			m_IsInit = true;
		}
	}

    public void Open(bool flag)
    {
		Init ();
		
        if (flag)
        {
			gameObject.SetActive(true);

			foreach(SimpleComeOutBehaviour obj in m_ComeOutObjList)
			{
				obj.setOpen();
			}

            // Checking the read radio button opens the read tab through the onStateChange handler
            // set in Init.
            m_ReadMailRadioBtn.isChecked = true;
        }
        else
        {
            // Radio buttons normally refuse to leave the group with nothing checked, so this is
            // turned on to clear both tabs and turned off again afterward.
            m_ReadMailRadioBtn.optionCanBeNone = true;
            m_WriteMailRadioBtn.optionCanBeNone = true;
            m_ReadMailRadioBtn.isChecked = false;
            m_WriteMailRadioBtn.isChecked = false;
            m_ReadMailRadioBtn.optionCanBeNone = false;
            m_WriteMailRadioBtn.optionCanBeNone = false;

			foreach(SimpleComeOutBehaviour obj in m_ComeOutObjList)
			{
				obj.setClose();
			}
        }
    }

    public void OnClickMailListItemBody(MailListItem item)
    {
        m_ReadMailTab.GetComponent<Mail_ReadTab>().OnClickMailListItemBody(item);
    }

    public void OnClickMailListItemReceiveBtn(MailListItem item)
    {
        m_ReadMailTab.GetComponent<Mail_ReadTab>().OnClickMailListItemReceiveBtn(item);
    }

	public void AppBackButtonClick()
	{
		MenuMain.instance.onGotoBack ();
	}
}
