/*
 * Shows one per-language child object chosen from OptionManager's language and hides the rest.
 * Localize first disables all of them, then enables the match; an empty slot falls back to
 * defaultObj. It runs on start, on enable and on the OnLocalize message, and only while playing.
 * Disabling the widget hides every object.
 */
using UnityEngine;

public class LocalizeObjSelector : UIWidget
{
	public GameObject defaultObj;

	public GameObject koObj;
	public GameObject enObj;
	public GameObject frObj;
	public GameObject deObj;
	public GameObject jaObj;
	public GameObject zhCNObj;
	public GameObject zhTWObj;

	#region Overrides

	protected override void OnStart ()
	{
		base.OnStart();
		if (Application.isPlaying) Localize();
	}

	protected override void OnEnable ()
	{
		base.OnEnable();
		if (Application.isPlaying) Localize();
	}
	
	void OnDisable()
	{
		if (Application.isPlaying)
		{
			DisableAll();
		}
	}

	void DisableAll()
	{
		DisableObject(koObj);
		DisableObject(enObj);
		DisableObject(frObj);
		DisableObject(deObj);
		DisableObject(jaObj);
		DisableObject(zhCNObj);
		DisableObject(zhTWObj);
		DisableObject(defaultObj);
	}

	void ShowObject(GameObject obj)
	{

		// A null slot activates defaultObj instead, so a language without its own object still
		// shows something when defaultObj is set.
		if (obj != null)
		{
			obj.SetActive(true);
		}
		else
		{
			if (defaultObj != null)
				defaultObj.SetActive(true);
		}
	}

	void DisableObject(GameObject obj)
	{
		if (obj != null)
		{
			obj.SetActive(false);
		}
	}

	#endregion

	void OnLocalize ()
	{
		Localize();
	}

	public void Localize()
	{
		DisableAll();

		switch (Singleton<OptionManager>.Instance.Language)
		{
			case eLanguage.ko:		ShowObject(koObj);			break;
			case eLanguage.en:		ShowObject(enObj);			break;
			case eLanguage.fr:		ShowObject(frObj);			break;
			case eLanguage.de:		ShowObject(deObj);			break;
			case eLanguage.ja:		ShowObject(jaObj);			break;
			// es, pt and ru show the English object.
			case eLanguage.es:		ShowObject(enObj);			break;
			case eLanguage.pt:		ShowObject(enObj);			break;
			case eLanguage.ru:		ShowObject(enObj);			break;
			case eLanguage.zh_CN:	ShowObject(zhCNObj);		break;
			case eLanguage.zh_TW:	ShowObject(zhTWObj);		break;
			// xu and any value not listed here go to defaultObj.
			case eLanguage.xu:
			default:				ShowObject(defaultObj);		break;
		}
	}
}
