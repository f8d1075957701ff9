/*
 * Runs the flag-background step of the club creation wizard. Awake gives grid children, in
 * alphabetical order, generated flag sprite names, one per flag sprite found in the atlas, and
 * blanks the rest. OnEnable shows the mark already chosen on top. Centering via UICenterOnChild
 * sets m_CenterIndex, and ResetBtnState runs after each centering to enable the arrows.
 * OnClickNext turns the centered child's name into a flag index, stores it in the emblem and
 * advances the wizard.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 클럽 만들기 문양 배경 선택 페이지
/// </summary>
public class ClubCreate_EmblemFlag : MonoBehaviour
{
	public ClubCreate m_ClubCreate;  //!< 클럽작성 팝업창
	public GameObject m_FocusObj;  //!< 겹쳐있는 처리를 맨위에 나오게 처리하기 위한 UI
	public UIDraggablePanel m_DragPanel;  //!< 움직이는 패널
	public UIGrid m_Grid;  //!< 문양 배경 배치를 위한 그리드
	public UIButton m_PrevBtn;  //!< 좌측 이동 버튼
	public UIButton m_NextBtn;  //!< 우측 이동 버튼
	public UIAtlas m_MarkAtlas;  //!< 문양 아틀라스
	public UISprite m_Mark;  //!< 선택된 문양 스프라이트
	
	private List<Transform> m_Childs;  //!< 하위 요소
	private GameObject m_InitCen;  //!< 초기 중앙에 템플릿
	private int m_CenterIndex;  //!< 중앙에 오는 순번

	private string flagSpriteNm = "Club_flag_bg_";

	private int m_LastIndex;  //!< 현재 사용 가능한 플래그

	void OnEnable()
	{
		int markIndex = ClubManager.GetEmblemMarkIndex(m_ClubCreate.ClubCreateMsg.emblem);
		m_Mark.spriteName = Singleton<ResourceManager>.Instance.GetClubFlagEmblemSprName(markIndex);
		m_Grid.GetComponent<UICenterOnChild>().Recenter();
	}
	
	void Awake()
	{
		// 중앙 정렬이 끝나면 버튼 상태를 갱신한다.
		m_Grid.GetComponent<UICenterOnChild>().onFinished = ResetBtnState;

		//배경색 리스트를 만들어낸다.
		List<UIAtlas.Sprite> sprList = m_MarkAtlas.spriteList;
		List<string> cloneList = new List<string>();
		foreach(UIAtlas.Sprite spr in sprList)
		{
			if(spr.name.StartsWith(flagSpriteNm))
			{
				cloneList.Add(spr.name);
			}
		}
		
		m_Childs = Util.GetAlphaOrderChilds(m_Grid.transform);
		SelectedObj FocusObj = gameObject.GetComponent<SelectedObj>();
		// Counts flag sprites, not children, so the right arrow stops at the last named child;
		// e.g. 8 sprites and 10 children allow indices 0 to 7.
		m_LastIndex = cloneList.Count;
		for(int i = 0; i < m_Childs.Count; i++)
		{
			// 플래그 서식 지정
			if(i >= cloneList.Count)
			{
				m_Childs[i].GetComponent<SelectableObj>().SetData(null, null, null);
			}
			else
			{
				// The name comes from the position, not from cloneList; e.g. i = 2 gives the
				// prefix plus "03".
				m_Childs[i].GetComponent<SelectableObj>().SetData(
					string.Format( "{0}{1:d2}", flagSpriteNm,  (i + 1)), null, FocusObj);
			}
		}
	}
	
	void Update()
	{
		if(m_InitCen == null)
		{
			GameObject centered = m_Grid.GetComponent<UICenterOnChild>().centeredObject;
			if(centered == null)
			{
				Recenter(0);
			}
			// When nothing was centered, this stores null, so the check repeats each frame until
			// centering succeeds.
			m_InitCen = centered;
		}
	}
	
	private void Recenter(int index)
	{
		Debug.Log("Recenter" + index);
		m_CenterIndex = index;
		m_Grid.GetComponent<UICenterOnChild>().Recenter(m_Childs[m_CenterIndex]);
	}
	
	private void ResetBtnState()
	{
		GameObject centered = m_Grid.GetComponent<UICenterOnChild>().centeredObject;
		// Keeps the previous index when nothing is centered or the centered object is not a listed
		// child.
		int index = (centered != null) ? m_Childs.IndexOf(centered.transform) : -1;
		if(index >= 0)
		{
			m_CenterIndex = index;
		}
		m_PrevBtn.SetEnableWithOtherWidgets(m_CenterIndex != 0);
		m_NextBtn.SetEnableWithOtherWidgets(m_CenterIndex < m_LastIndex - 1);
	}

	private void OnLeftArrowClick()
	{
		if(m_CenterIndex == 0) 
		{
			m_PrevBtn.SetEnableWithOtherWidgets(false);
			return;
		} 
		Recenter(m_CenterIndex - 1);
	}
	
	private void OnRightArrowClick()
	{
		if(m_CenterIndex == m_LastIndex - 1) 
		{
			m_NextBtn.SetEnableWithOtherWidgets(false);
			return;
		} 
		Recenter(m_CenterIndex + 1);
	}
	
	private void OnClickNext()
	{
		GameObject centered = m_Grid.GetComponent<UICenterOnChild>().centeredObject;
		if(centered == null)
		{
			// The click is consumed only to recenter; the user must click again to advance.
			m_Grid.GetComponent<UICenterOnChild>().Recenter();
			return;
		}
		string name = centered.GetComponent<SelectableObj>().SelectedName;
		// Reads the two-digit, 1-based suffix, e.g. "…_03" gives 3.
		int markIndex = int.Parse(name.Substring(name.Length - 2));

		// Replaces only the flag part and keeps the mark index already stored.
		m_ClubCreate.ClubCreateMsg.emblem = ClubManager.GetEmblem(markIndex, ClubManager.GetEmblemMarkIndex(m_ClubCreate.ClubCreateMsg.emblem));
		m_ClubCreate.ProceedNext();
	}
}
