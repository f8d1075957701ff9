/*
 * Battle entry notice that stores a callback in Open and plays an open sound each time it is
 * enabled. The yes button plays a confirm sound, hides the popup and then runs the callback. The
 * close button and the Android back button only hide it.
 */
using System;
using UnityEngine;

/// <summary>
/// 대전 입장 알림 팝업
/// </summary>
public class MsgBoxPVPEnter : MonoBehaviour
{
    #region 변수 선언

    /// <summary>
    /// Yes버튼 클릭 시 호출할 메서드
    /// </summary>
    private System.Action       m_OnClickYesBtnFunc;

    /// <summary>
    /// 닫을 때 함수 호출 여부
    /// </summary>
    private bool                m_IsCallFuncWhenClose;

    #endregion // 변수 선언

    #region 안드로이드 백버튼 처리 관련 함수
    void OnEnable()
    {
        AppBackButtonManager.Instance.AddObject(this);

        CSoundManager.Instance.PlaySound("snd_button_open1", true);
    }

    void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }
    #endregion

    #region UI 이벤트

    private void OnClickCloseBtn()
    {
        gameObject.SetActive(false);
    }

    private void OnClickYesBtn()
    {
        CSoundManager.Instance.PlaySound("snd_button_confirm", true);

        m_IsCallFuncWhenClose = false;
        // Hides first, so by the time the callback runs the popup is already inactive and
        // OnDisable has removed it from the back button manager.
        gameObject.SetActive(false);

        if (m_OnClickYesBtnFunc != null)
        {
            m_OnClickYesBtnFunc();
        }
    }

    public void Open(Action ActionClickYesBtn)
    {
        gameObject.SetActive(true);

        m_OnClickYesBtnFunc = ActionClickYesBtn;
    }

    public void AppBackButtonClick()
    {
        OnClickCloseBtn();
    }
    #endregion // UI 이벤트
}
