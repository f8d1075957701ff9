using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The device back key. Screens and popups register while they are shown (AddObject in OnEnable,
/// RemoveObject in OnDisable); a press goes to the last one registered, through its
/// AppBackButtonClick. With nothing registered it asks whether to quit the game.
/// Waiting holds presses back: it is set while a press is being handled (and by screens that are
/// busy), and cleared by the handler or when a registered object goes away.
/// Disabled (enabled = false), the key is not read at all.
/// </summary>
public class AppBackButtonManager : SingletonBehaviour<AppBackButtonManager>
{
	private List<MonoBehaviour> m_ObjectList = new List<MonoBehaviour>();
	// The game's yes/no box, the same prefab as the network message box, for the quit questions.
	private MsgBoxYNBehaviour m_QuitMsgBox;

	public bool Waiting { get; set; }

	public void Initialize()
	{
		m_ObjectList.Clear();
		Waiting = false;
	}

	/// <summary>
	/// Registering again moves the object to the top.
	/// </summary>
	public void AddObject(MonoBehaviour obj)
	{
		m_ObjectList.Remove(obj);
		m_ObjectList.Add(obj);
	}

	public void RemoveObject(MonoBehaviour obj)
	{
		m_ObjectList.Remove(obj);
		Waiting = false;
	}

	public bool IsHaveObject(MonoBehaviour obj)
	{
		return m_ObjectList.Contains(obj);
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
			ExecuteBack();
	}

	public void ExecuteBack()
	{
		if (Waiting)
			return;

		// Objects destroyed without unregistering are dropped.
		m_ObjectList.RemoveAll(obj => obj == null);
		if (m_ObjectList.Count == 0)
		{
			GetQuitMsgBox().Open(Application.Quit, "game_end_title", "game_end_confirm", "game_end_exit", "ui_ch_button_cancel");
			return;
		}

		Waiting = true;
		MonoBehaviour top = m_ObjectList[m_ObjectList.Count - 1];
		MethodInfo mi = top.GetType().GetMethod("AppBackButtonClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
		if (mi != null)
			mi.Invoke(top, null);
	}

	/// <summary>
	/// A box whose only way out quits the game. descId is a text key.
	/// </summary>
	public void OpenQuitMsgBox(string descId)
	{
		OpenQuitMsgBox(null, descId);
	}

	public void OpenQuitMsgBox(string titleId, string descId)
	{
		MsgBoxYNBehaviour msgBox = GetQuitMsgBox();
		msgBox.Open(Application.Quit, titleId, descId);
		HideClose(msgBox);
	}

	/// <summary>
	/// As OpenQuitMsgBox, with desc shown as it is.
	/// </summary>
	public void OpenQuitMsgBoxByFullStrDesc(string desc)
	{
		MsgBoxYNBehaviour msgBox = GetQuitMsgBox();
		msgBox.OpenByFullStrDesc(Application.Quit, null, desc);
		HideClose(msgBox);
	}

	/// <summary>
	/// Xigncode (the anti-cheat) refused the client: the hacking notice with its error code, then
	/// quit.
	/// </summary>
	public void OpenXigncodeErrorMsgBox(int errorCode)
	{
		MsgBoxYNBehaviour msgBox = GetQuitMsgBox();
		msgBox.OpenByFullStrDesc(Application.Quit, "ui_hacking_sensing_title",
			string.Format("{0}({1})", SingletonBehaviour<DBManager>.Instance.GetText("ui_hacking_sensing"), errorCode));
		HideClose(msgBox);
	}

	/// <summary>
	/// The server is under maintenance. The notice object (a MaintenanceNotice) shows the time left;
	/// without one the game can only be quit.
	/// </summary>
	public void ShowServerStopPopup(GameObject maintenanceNotice = null)
	{
		if (maintenanceNotice != null)
			maintenanceNotice.GetComponent<MaintenanceNotice>().OpenMaintenanceNotice();
		else
			OpenQuitMsgBox("ui_server_close");
	}

	private static void HideClose(MsgBoxYNBehaviour msgBox)
	{
		if (msgBox.m_CloseBtn != null)
			msgBox.m_CloseBtn.gameObject.SetActive(false);
	}

	/// <summary>
	/// Made once, kept with this manager across scenes and scaled to the NGUI root like the
	/// network boxes.
	/// </summary>
	private MsgBoxYNBehaviour GetQuitMsgBox()
	{
		if (m_QuitMsgBox == null)
		{
			GameObject go = Instantiate(Resources.Load("Prefab/Loading/NetworkMsgBox")) as GameObject;
			go.transform.parent = transform;
			UIRoot uiRoot = FindObjectOfType<UIRoot>();
			if (uiRoot != null)
				go.transform.localScale = Vector3.one * uiRoot.Scale;
			go.SetActive(false);
			m_QuitMsgBox = go.GetComponent<MsgBoxYNBehaviour>();
		}
		return m_QuitMsgBox;
	}
}
