/*
 * Shows a result popup with an icon, a title, a description and before/after numbers. Open stores
 * the OK callback and fills the labels, formatting both numbers with comma separators through
 * UIUtil. The OK button runs the callback and then hides the popup. The close button and the
 * Android back button only hide it, so the callback is skipped.
 */
using System;
using UnityEngine;

public class MsgBoxIncResultBehaviour : MonoBehaviour
{
    #region 변수 선언
    // 아이콘 스프라이트
    public UISprite SprIcon;

    // 타이틀 라벨
    public UILabel LabelTitle;

    // 설명 라벨
    public UILabel LabelDesc;

    // 보염 옵션
    public UILabel LabelPrev;

    // 증가된 옵션
    public UILabel LabelNext;

    // 보염옵션 아래 설명 라벨
    public UILabel LabelSubDesc;

    // 확인 버튼을 눌렀을때
    System.Action ActionOkClick = null;

    #endregion // 변수 선언

    #region UI 이벤트
    public void Open(System.Action OkClickFunc, string SprName, string strTitle, string strDesc, int nPrev, int nNext, string strSubDesc)
    {
        gameObject.SetActive(true);

        ActionOkClick = OkClickFunc;

        SprIcon.spriteName = SprName;
        LabelTitle.text = strTitle;
        LabelDesc.text = strDesc;
        LabelPrev.text = UIUtil.ConvertToNumStrWithComma(nPrev);
        LabelNext.text = UIUtil.ConvertToNumStrWithComma(nNext);
        LabelSubDesc.text = strSubDesc;
    }

    // OK버튼 클릭
    private void OnClickOkBtn()
    {
        if (ActionOkClick != null)
        {
            ActionOkClick();
        }

        gameObject.SetActive(false);
    }

    #endregion // UI 이벤트

    #region 버튼 이벤트 처리
    /// 닫기 클릭
    private void OnClickCloseBtn()
    {
        gameObject.SetActive(false);

    }
    #endregion

    #region 안드로이드 백버튼 처리 관련 함수
    private void OnEnable()
    {
        // Registration follows visibility: enabling adds the popup to the back button manager, and
        // disabling removes it.
        AppBackButtonManager.Instance.AddObject(this);
    }
    private void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }

    void AppBackButtonClick()
    {
        OnClickCloseBtn();
    }

    #endregion
}
