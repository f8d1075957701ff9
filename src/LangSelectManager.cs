/*
 * Keeps a flag sprite across scene loads and hides it until the asset info reports a manager.
 * ChangeLang switches lang to ko from ja, and to ja from any other value.
 */
using UnityEngine;

public class LangSelectManager : MonoBehaviour
{	
	public UISprite flag;

	public eLanguage lang = eLanguage.xu;
	
	// ▲ Unity messages
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		flag.gameObject.SetActive(false);
	}
	
	void Update()
	{
		if (!flag.gameObject.activeSelf && PlayerAssetManager.Instance.AssetInfo.IsManager)
		{
			flag.gameObject.SetActive(true);
		}//if
	}//Update()

	private void ChangeLang(GameObject obj)
	{
		if (lang == eLanguage.ja)
		{
			lang = eLanguage.ko;
		}
		else
		{
			lang = eLanguage.ja;
		}
	}
};
