/*
 * Popup shown after a lost battle, offering to go to the ace, enchant, gacha or stone page.
 * ShowLosePopup only stores the two callbacks. Each page button resets the previous match info,
 * sets MatchManager.eMovePageInfo and runs the load-main callback; close and the back button run
 * the close callback.
 */
using UnityEngine;

public class BattleLosePopup : MonoBehaviour
{
	public UICheckbox m_DontShowBtn = null;

	System.Action m_ActClose = null;
	System.Action m_ActLoadMain = null;

	void OnEnable()
	{
		AppBackButtonManager.Instance.AddObject(this);
	}

	void OnDisable()
	{
		AppBackButtonManager.Instance.RemoveObject(this);
	}

	void Awake()
	{
		// The checkbox starts unchecked each time the popup is created.
		m_DontShowBtn.isChecked = false;
	}

	public void ShowLosePopup(System.Action ActionLoadMain, System.Action ActionClose)
	{
		m_ActLoadMain = ActionLoadMain;
		m_ActClose = ActionClose;
	}

	void OnActivate()
	{
		// Builds an int from the four-digit year followed by the two-digit month and day. It is
		// stored under StrengthMethod when checked, and 0 otherwise.
		int nDateint = int.Parse(string.Format("{0}{1:d2}{2:d2}", System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day));
		PlayerPrefs.SetInt("StrengthMethod", m_DontShowBtn.isChecked ? nDateint : 0);
	}

	void CloseBtnClick()
	{
		// Close hides before its callback, while the page buttons run their callback first and
		// hide after.
		gameObject.SetActive(false);
		if (m_ActClose != null)
			m_ActClose();
	}

	void AceBtnClick()
	{
		Singleton<MatchManager>.Instance.InitializePrevPlayMatchInfo();
		Singleton<MatchManager>.Instance.eMovePageInfo = eMOVEPAGE_INFO.ACE;
		if (m_ActLoadMain != null)
			m_ActLoadMain();

		gameObject.SetActive(false);
	}

	void UpgradeBtnClick()
	{
		Singleton<MatchManager>.Instance.InitializePrevPlayMatchInfo();
		Singleton<MatchManager>.Instance.eMovePageInfo = eMOVEPAGE_INFO.ENCHANT;
		if (m_ActLoadMain != null)
			m_ActLoadMain();

		gameObject.SetActive(false);
	}

	void GachaBtnClick()
	{
		Singleton<MatchManager>.Instance.InitializePrevPlayMatchInfo();
		Singleton<MatchManager>.Instance.eMovePageInfo = eMOVEPAGE_INFO.GACHA;
		if (m_ActLoadMain != null)
			m_ActLoadMain();

		gameObject.SetActive(false);
	}

	void SpiritStoneBtnClick()
	{
		Singleton<MatchManager>.Instance.InitializePrevPlayMatchInfo();
		Singleton<MatchManager>.Instance.eMovePageInfo = eMOVEPAGE_INFO.STONE;
		if (m_ActLoadMain != null)
			m_ActLoadMain();

		gameObject.SetActive(false);
	}

    public void AppBackButtonClick()
    {
        CloseBtnClick();
    }
}
