using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 클럽 만들기 문양 선택 페이지
/// </summary>
public class ClubCreate_EmblemMark : MonoBehaviour
{
	public ClubCreate m_ClubCreate;  //!< 클럽 생성 페이지
	public GameObject m_FocusObj;  //!< 리스트에 겹쳐있는걸 맨위로 올리기 위한 처리 UI 
	public UIGrid m_Grid;  //!< 마크 배치를 위한 그리드
	public UIButton m_PrevBtn;  //!< 이전 단계로 이동하기 위한 버튼
	public UIButton m_NextBtn;  //!< 다음 단계로 이동하기 위한 버튼
	public UIAtlas m_MarkAtlas;  //!< 마크 아틀라스
	private string markSpriteNm = "Club_flag_emblem_";  //!< 마크 스프라이트 이름
	
	void OnEnable()
	{
		// 어느 마크를 선택해야하는지 결정한다.
		int emblemMarkIndex = ClubManager.GetEmblemMarkIndex(m_ClubCreate.ClubCreateMsg.emblem);
		List<Transform> clones = Util.GetAlphaOrderChilds(m_Grid.transform);
		SelectableObj markObj = null;
		// Mark index 0 means no mark chosen yet, so the first child is selected.
		if( emblemMarkIndex == 0 )
		{
			markObj = clones[0].GetComponent<SelectableObj>();
		}
		else
		{
			string markSprNm = Singleton<ResourceManager>.Instance.GetClubFlagEmblemSprName(emblemMarkIndex);
			foreach(Transform clone in clones)
			{
				SelectableObj item = clone.GetComponent<SelectableObj>();
				if(markSprNm.Equals(item.SelectedName))
				{
					markObj = item;
					break;
				}
			}
		}

		// Selected in code so SelectedObj already holds a name when Next is pressed.
		markObj.OnClickSelectable();
	}
	
	void Awake()
	{
		// 마크 리스트를 만든다.
		List<UIAtlas.Sprite> sprList = m_MarkAtlas.spriteList;
		List<string> cloneList = new List<string>();
		foreach(UIAtlas.Sprite spr in sprList)
		{
			if(spr.name.StartsWith(markSpriteNm))
			{
				cloneList.Add(spr.name);
			}
		}

		// 클론들의 이벤트를 걸어준다.
		List<Transform> clones = Util.GetAlphaOrderChilds(m_Grid.transform);
		SelectedObj FocusObj = gameObject.GetComponent<SelectedObj>();
		for(int i = 0; i < clones.Count; i++)
		{
			// 다중 마크 서식 지정
			if(i >= cloneList.Count)
			{
				// Children beyond the available marks get empty data.
				clones[i].GetComponent<SelectableObj>().SetData(null, null, null);
			}
			else
			{
				// OnClickNext parses the last two characters, so these names must end in two
				// digits.
				clones[i].GetComponent<SelectableObj>().SetData(
					Singleton<ResourceManager>.Instance.GetClubFlagEmblemSprName(i+1), m_FocusObj, FocusObj);
			}
		}
	}
	
	private void OnClickNext()
	{
		string name = this.gameObject.GetComponent<SelectedObj>().SelectedName;
		int markIndex = int.Parse(name.Substring(name.Length - 2));
		// The mark is replaced and the flag already in the emblem is kept.
		m_ClubCreate.ClubCreateMsg.emblem = ClubManager.GetEmblem(ClubManager.GetEmblemFlagIndex(m_ClubCreate.ClubCreateMsg.emblem), markIndex);
		m_ClubCreate.ProceedNext();
	}
}
