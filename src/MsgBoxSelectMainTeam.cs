/*
 * Confirmation popup that runs a caller-supplied action on OK and closes without it on cancel or
 * the back button. It also records the "don't show again" checkbox state in PlayerPrefs as 1 or 0.
 */
using UnityEngine;

public class MsgBoxSelectMainTeam : MonoBehaviour {
    public const string c_strDontShowSelectMainTeamPopup = "DontShowSelectMainTeamPopup";

    public UICheckbox DontShowCheckBox;

    System.Action OnClickOkFunc { get; set; }
    
    #region app back button event
    void OnEnable() {
        AppBackButtonManager.Instance.AddObject(this);
    }
    
    void OnDisable() {
        AppBackButtonManager.Instance.RemoveObject(this);
    }

    public void AppBackButtonClick() {
        CloseBtnClick();
    }
    #endregion
    
	public void Open(System.Action onClickOkFunc) {
        this.OnClickOkFunc = onClickOkFunc;
		this.gameObject.SetActive(true);
	}

	void CloseBtnClick()
	{
		this.gameObject.SetActive(false);
	}

	void CancelBtnClick()
	{
		CloseBtnClick();
	}

	void OkBtnClick()
	{
        // The callback runs before the popup is hidden, so it sees this popup still active.
        if (OnClickOkFunc != null) {
            OnClickOkFunc();
        }
        this.CloseBtnClick();
	}

    void OnActivateSelect() {
        // Each call overwrites the stored value with the checkbox's current state.
        PlayerPrefs.SetInt(c_strDontShowSelectMainTeamPopup, DontShowCheckBox.isChecked ? 1 : 0);
    }

    void Start() {
        // Only resets the checkbox on the component's first start, not on each later Open.
        this.DontShowCheckBox.isChecked = false;
    }

}
