using System;
using UnityEngine;

/// <summary>
/// 옵션 선택 메시지 박스
/// </summary>
public class MsgBoxOptionSelect : MonoBehaviour
{
    #region 변수 선언

    // 제목 라벨
    public UIStaticLabel m_TitleLabel;

    // Yes 버튼 라벨
    public UIStaticLabel m_YBtnLabel;

    /// <summary>
    /// 옵션 아이템 목록
    /// </summary>
    public GameObject[]         OptionItemList = new GameObject[6];

    /// <summary>
    /// 타이틀 텍스트 아이디
    /// </summary>
    protected string            m_TitleID = string.Empty;

    /// <summary>
    /// Yes 버튼 텍스트 아이디
    /// </summary>
    protected string            m_YesTextID = string.Empty;

    /// <summary>
    /// Yes 버튼 클릭 시 호출할 메서드
    /// </summary>
    protected Action            m_OnClickYesBtnFunc;

    /// <summary>
    /// 선택된 인덱스
    /// </summary>
    public int Result;

    #endregion // 변수 선언

    #region UI Event

    void OnEnable()
    {
        CSoundManager.Instance.PlaySound("snd_button_open1", true);
    }

    /// <summary>
    /// Yes 버튼 클릭 이벤트
    /// </summary>
    private void OnClickYesBtn()
    {
        // Hidden before the callback runs. The callback is cleared afterward, so a later Yes
        // without a new Open does nothing.
        CSoundManager.Instance.PlaySound("snd_button_confirm", true);

        // 팝업 닫기
        this.gameObject.SetActive(false);

        // Yes 버튼 클릭 시
        if (m_OnClickYesBtnFunc != null)
        {
            m_OnClickYesBtnFunc();
            m_OnClickYesBtnFunc = null;
        }
    }

    /// <summary>
    /// 열기
    /// </summary>
    /// <param name="onClickYesBtnFunc">Yes버튼 클릭 시 호출할 메서드</param>
    /// <param name="title_id">타이틀 텍스트 아이디</param>
    /// <param name="y_text_id">Y 버튼 텍스트 아이디</param>
    public void Open(System.Action onClickYesBtnFunc, string title_id, string y_text_id, string[] names, int def)
    {
        // 이벤트 할당
        this.gameObject.SetActive(true);
        m_OnClickYesBtnFunc = onClickYesBtnFunc;

        // 타이틀과 Y버튼의 텍스트 할당
        m_TitleID = (title_id == null) ? string.Empty : title_id;
        m_YesTextID = (y_text_id == null) ? "ui_ch_button_confirm" : y_text_id;
        Render();

        // Items past names.Length are hidden, and names beyond the item count are ignored. Every
        // UILabel in an item, including inactive ones, gets the same name.
        for (int i = 0; i < OptionItemList.Length; i++)
        {
            if (i < names.Length)
            {
                OptionItemList[i].SetActive(true);

                // 디폴트를 체크시키기
                if (i == def)
                {
                    // Only the default item is checked here. Other items keep whatever checked
                    // state they already had.
                    OptionItemList[i].GetComponentInChildren<UICheckbox>().isChecked = true;
                }

                // 각 옵션에 대한 텍스트를 바꿔준다
                UILabel[] lbs = OptionItemList[i].GetComponentsInChildren<UILabel>(true);
                foreach (UILabel lb in lbs)
                {
                    lb.text = names[i];
                }
            }
            else
            {
                OptionItemList[i].SetActive(false);
            }
        }
        // Result becomes the first checked item, hidden items included. If none is checked, Result
        // keeps its previous value.
        OnActivateOption();
    }

    protected virtual void Render()
    {
        // Text ids are wrapped as tags, for example "ui_ch_button_confirm" →
        // "<@ui_ch_button_confirm>".
        m_TitleLabel.SetIdTag(string.Format("<@{0}>", m_TitleID));
        m_YBtnLabel.SetIdTag(string.Format("<@{0}>", m_YesTextID));
    }

    /// <summary>
    /// 선택 옵션 변경 될 때
    /// </summary>
    void OnActivateOption()
    {
        // 옵션 클릭 시 선택된 요소 파악
        for (int i = 0; i < OptionItemList.Length; ++i)
        {
            UICheckbox uiCheck = OptionItemList[i].GetComponentInChildren<UICheckbox>();

            if (uiCheck != null && uiCheck.isChecked)
            {
                Result = i;
                break;
            }
        }
    }

    #endregion // UI Event
}
