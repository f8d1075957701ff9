/*
 * Loops the title animation and places the star effect for the image language. Awake makes the
 * title's finish reset the star effect and restart the title one second later; OnEnable moves the
 * star to its language anchor and restarts the title, and OnDisable cancels the pending restart
 * and hides the title.
 */
using UnityEngine;

public class TitleStarEff : MonoBehaviour {
	public UISpriteAnimationInstant m_TitleEff;
	public UISpriteAnimationInstant m_StarEff;
	public eLanguage language;
	public Transform[] starPos = new Transform[7];
	// Use this for initialization
	void Awake () {
		language = Singleton<OptionManager>.Instance.Language;
		m_TitleEff.OnFinished = () => { m_TitleEff.Invoke("Reset",1.0f); m_StarEff.Reset(); };
	}
	
	void OnEnable () {
		language = Singleton<OptionManager>.Instance.ImgLanguage;
		// The language value indexes starPos, so it must be below that array's length.
		m_StarEff.transform.parent.localPosition = starPos[(int)language].localPosition;
		
		m_StarEff.enabled = false;
		m_StarEff.gameObject.SetActive (false);
		m_TitleEff.enabled = true;
		m_TitleEff.CancelInvoke ();
		m_TitleEff.Reset();
		
	}
	void OnDisable()
	{
		m_TitleEff.CancelInvoke ();
		m_TitleEff.enabled = false;
		m_TitleEff.gameObject.SetActive (false);
	}
}
