using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 클럽 만들기 팝업창
/// </summary>
public class ClubCreate : MonoBehaviour
{
	public List<GameObject> m_ClubCreateOrder = new List<GameObject>();  //!< 클럽 만들기 패널 순서
	public GameObject m_PrevBtn;  //!< 이전 단계 버튼
	public bool Complete { get; set; }  //!< 클럽을 만들었는지 여부
	public CS_Club_Create ClubCreateMsg;  //!< 클럽 만들기 정보 메시지
	public SC_Club_Create ClubCreateResultMsg;  //!< 클럽 생성 결과 정보 메시지
	
	private Action m_OnFinish;  //!< 끝났을 때 실행할 함수
	private int m_Index;  //!< 현재 만들기 패널 순서

	void OnEnable()
	{
		AppBackButtonManager.Instance.AddObject(this);
	}
	
	void OnDisable()
	{
		AppBackButtonManager.Instance.RemoveObject(this);
	}

	public void Open(Action onFinish)
	{
		m_OnFinish = onFinish;
		gameObject.SetActive(true);
		Complete = false;
		// A new message on every open drops the choices made in an earlier run.
		ClubCreateMsg = new CS_Club_Create();
		foreach (GameObject obj in m_ClubCreateOrder)
		{
			obj.SetActive(false);
		}
		// Start over from the first step with every step hidden.
		m_Index = 0;
		ShowIndexObj();
		m_ClubCreateOrder[0].SetActive (true);
	}

	/// <summary>
	/// m_Index 번째 순번에 해당하는 단계 UI 오브젝트 표시, 기타는 미표시 처리
	/// </summary>
	private void ShowIndexObj()
	{
		// Stepping past either end, or any step after Complete is set, closes the wizard. For
		// example, Prev on step 0 goes to -1 and closes.
		if(m_Index < 0 || m_Index >= m_ClubCreateOrder.Count || Complete) 
		{
			OnClickCloseBtn();
			return;
		}
		
		foreach(GameObject obj in m_ClubCreateOrder)
		{
			obj.SetActive(false);
		}
		m_ClubCreateOrder[m_Index].SetActive(true);
		
		// The last step comes after the club exists, so going back is hidden.
		if(m_Index == m_ClubCreateOrder.Count - 1) 
		{
			m_PrevBtn.SetActive(false);
		}
	}

	/// <summary>
	/// 이전 버튼 클릭 처리
	/// </summary>
	private void OnClickPrevBtn()
	{
		--m_Index;
		ShowIndexObj();
	}

	/// <summary>
	/// 닫기 버튼 클릭 처리
	/// </summary>
	private void OnClickCloseBtn()
	{
		// onFinish runs only after a successful creation, and at most once because it is cleared.
		if (Complete && m_OnFinish != null)
		{
			m_OnFinish();
			m_OnFinish = null;
		}

		Debug.Log(string.Format("ClubCreateMsg{0}, {1}, {2}", ClubCreateMsg.emblem, ClubCreateMsg.join_type, ClubCreateMsg.name));
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// 다음 순번 단계로 이동
	/// </summary>
	public void ProceedNext()
	{
		++m_Index;
		ShowIndexObj();
	}

	/// <summary>
	/// [AppBackButtonManager 사용] 뒤로가기 키 처리를 위한 선언
	/// </summary>
	public void AppBackButtonClick()
	{
		OnClickCloseBtn();
	}
}
