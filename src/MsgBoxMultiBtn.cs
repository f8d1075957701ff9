using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 버튼 정보 클래스
/// </summary>
public class BtnInfo
{
    /// <summary>
    /// 생성자
    /// </summary>
    /// <param name="text">버튼 텍스트</param>
    /// <param name="onClickFunc">클릭 이벤트</param>
    public BtnInfo(string text, System.Action onClickFunc = null, bool isCloseMsgBox = true)
    {
        Text   = text;
        OnClickFunc = onClickFunc;
        IsCloseMsgBox = isCloseMsgBox;
    }

    /// <summary>
    /// 버튼 텍스트
    /// </summary>
    public string Text
    {
        get;
        set;
    }

    /// <summary>
    /// 버튼 클 릭이벤트
    /// </summary>
    public System.Action OnClickFunc
    {
        get;
        set;
    }

    /// <summary>
    /// 메시지 박스 닫을지 여부
    /// </summary>
    public bool IsCloseMsgBox
    {
        get;
        set;
    }
}

/// <summary>
/// 여러 버튼인 메시지 박스 기본 클래스
/// </summary>
public class MsgBoxMultiBtnBahviour : MonoBehaviour
{
    #region 변수 선언

    // 타이틀 라벨
    public UILabel              m_TitleLabel;

    // 설명 라벨
    public UILabel              m_DescLabel;

    // 버튼 리스트
    public List<UIButton>       m_BtnList;          // 버튼들

    // 버튼 텍스트 라벨 리스트
    public List<UILabel>        m_BtnLabelList;     // 버튼들의 텍스트 라벨들

    // 버튼과 버튼 정보 딕셔너리
    private Dictionary<GameObject, BtnInfo> m_BtnInfoDic = new Dictionary<GameObject, BtnInfo>();

    // 닫기 버튼을 눌렀을 때 호출할 함수
    private System.Action m_OnCloseFunc;

    #endregion // 변수 선언

    #region UI 이벤트
    /// <summary>
    /// 오픈
    /// </summary>
    /// <param name="title">타이틀</param>
    /// <param name="desc">설명</param>
    /// <param name="onCloseFunc">클로즈 함수</param>
    /// <param name="btnInfoList">버튼 정보 리스트</param>
    public void Open(string title, string desc, System.Action onCloseFunc, params BtnInfo[] btnInfoList)
    {
        gameObject.SetActive(true);

        // Rebuilt on each Open so clicks map only to the current BtnInfo entries.
        m_BtnInfoDic.Clear();

        // Every button with a label needs a matching btnInfoList entry, or indexing throws. Extra
        // entries are ignored. A button object listed twice makes Add throw.
        for (int i = 0; i < m_BtnList.Count; ++i)
        {
            if (m_BtnLabelList.Count > i && m_BtnLabelList[i] != null)
            {
                // 버튼 텍스트 설정
                m_BtnLabelList[i].text = btnInfoList[i].Text;

                // 버튼 정보 추가
                GameObject btnObj = m_BtnList[i].gameObject;
                m_BtnInfoDic.Add(btnObj, btnInfoList[i]);

                // 버튼 클릭 이벤트 등록
                UIButtonMessage btnMsg = btnObj.GetComponent<UIButtonMessage>();
                // The UIButtonMessage is added once and reused on later opens. It always targets
                // this box's OnClickBtn, which receives the clicked button object.
                if (btnMsg == null)
                {
                    btnMsg = btnObj.AddComponent<UIButtonMessage>();
                }

                btnMsg.target = this.gameObject;
                btnMsg.functionName = "OnClickBtn";
            }
        }

        // 닫기 클릭 이벤트 등록
        m_OnCloseFunc = onCloseFunc;

        // 타이틀, 설명 설정
        m_TitleLabel.text = title;
        m_DescLabel.text = desc;
    }

    /// <summary>
    /// 버튼 클릭 시
    /// </summary>
    /// <param name="btnObj">버튼 오브젝트</param>
    private void OnClickBtn(GameObject btnObj)
    {
        // Clicks from objects not registered by the last Open are ignored.
        BtnInfo info = null;

        // 버튼 정보 얻기
        m_BtnInfoDic.TryGetValue(btnObj, out info);

        if (info != null)
        {
            // 클릭 이벤트 호출
            if (info.OnClickFunc != null)
            {
                // The click handler runs before the close callback and before the box is hidden.
                info.OnClickFunc();
            }

            // 팝업 닫기
            if (info.IsCloseMsgBox)
            {
                if (m_OnCloseFunc != null)
                {
                    m_OnCloseFunc();
                }

                gameObject.SetActive(false);
            }
        }

       
    }

    /// <summary>
    /// 닫기
    /// </summary>
    /// <param name="bCallCloseFunc">닫을 때(취소 버튼 눌러서 창 닫음) 호출되야 할 메서드 부르기</param>
    public void Close(bool bCallCloseFunc = true)
    {
        // Closing an inactive box does nothing, so the close callback cannot run twice. Passing
        // false skips the callback.
        if (gameObject.activeSelf)
        {
            if (bCallCloseFunc && m_OnCloseFunc != null)
            {
                m_OnCloseFunc();
            }

            gameObject.SetActive(false);
        }
    }
    #endregion // UI 이벤트
}
