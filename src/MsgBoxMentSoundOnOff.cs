using UnityEngine;

/// <summary>
/// 전투 음성 on off 메세지 박스
/// </summary>
public class MsgBoxMentSoundOnOff : MonoBehaviour 
{
	#region 변수 선언

	/** 다시는 보지 않음 체크 유무 */
	public UICheckbox DontShowCheckBox;
	
	#endregion // 변수 선언

    #region 기존 내용

    // 안드로이드 백버튼 처리 관련 (자신을 추가, 제거함)
    void OnEnable()
    {
        AppBackButtonManager.Instance.AddObject(this);
    }
    void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }

    public void AppBackButtonClick()
    {
        CloseBtnClick();
    }

    /// <summary>
    /// Deactivated before Destroy so OnDisable removes it from the back button manager now, since
    /// Destroy takes effect only at the end of the frame.
    /// </summary>
    void CloseBtnClick()
    {
        gameObject.SetActive(false);
        Destroy(gameObject);
    }

    void CancelBtnClick()
    {
        CloseBtnClick();
    }

    /** 적용 버튼 클릭 이벤트 */
    void OkBtnClick()
    {
        // Only OK turns the sound on. Cancel and back leave the setting unchanged.
        Singleton<OptionManager>.Instance.SndMentOn = true;

        CloseBtnClick();
    }

	/** 체크 활성화 값 바꿀 때의 이벤트 */
	void OnActivateSound()
	{
		// Stored on every checkbox change, not only when OK is pressed.
		Singleton<OptionManager>.Instance.IsDontShowMentSoundPopupLastSee = DontShowCheckBox.isChecked;
	}

    void Start()
    {
        DontShowCheckBox.isChecked = false;
    }
    #endregion
}
