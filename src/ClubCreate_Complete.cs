using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 클럽 만들기 완료 페이지
/// </summary>
public class ClubCreate_Complete : MonoBehaviour
{
	public ClubCreate m_ClubCreate;  //!< 클럽 생성 페이지
	public EmblemBehaviour m_Emblem;  //!< 클럽 문양
	public UILabel m_ClubName;  //!< 클럽 이름
	public UILabel m_ClubIntro;  //!< 클럽 정보
	public List<GameObject> m_JoinType = new List<GameObject>();  //!< 클럽 가입 형식 (자유가입/가입승인)

	void OnEnable()
	{
		m_Emblem.SetData( m_ClubCreate.ClubCreateMsg.emblem );
		m_ClubName.text = Util.GetStringTrimNull(m_ClubCreate.ClubCreateMsg.name);
		m_ClubIntro.text = Util.GetStringTrimNull(m_ClubCreate.ClubCreateMsg.introduce);
		for( int i = 0; i < m_JoinType.Count; i++ )
		{
			// Only the object whose index equals join_type is shown: 0 is free join, 1 is
			// application.
			m_JoinType[i].SetActive( i == m_ClubCreate.ClubCreateMsg.join_type );
		}	
		// Set on arrival at this page, so the next ProceedNext closes the wizard and fires
		// onFinish.
		m_ClubCreate.Complete = true;
	}
	
	private void OnClickNext()
	{
		m_ClubCreate.ProceedNext();
	}
}
