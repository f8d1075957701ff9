using System;
using UnityEngine;

/// <summary>
/// 클럽 만들기 이름, 소개글 입력 페이지
/// </summary>
public class ClubCreate_Name : MonoBehaviour
{
	public ClubCreate m_ClubCreate;  //!< 팝업창
	public EmblemBehaviour m_Emblem;  //!< 이미지
	public EmblemBehaviour m_EmblemMsg;  //!< 이미지 메시지
	public UIInput m_ClubName;  //!< 클럽 이름
	public UIInput m_ClubIntro;  //!< 클럽 정보(소개글)
	public GameObject m_JoinTypeMsgBox;  //!< 정말 만들지 물어보는 메시지 UI
	public UICheckbox m_JoinFree;  //!< 가입 형태 (자유가입 방식)
	public UICheckbox m_JoinInvite;  //!< 가입 형태 (신청서 방식)
	
	void OnEnable()
	{
		m_Emblem.SetData( m_ClubCreate.ClubCreateMsg.emblem );
		m_EmblemMsg.SetData( m_ClubCreate.ClubCreateMsg.emblem );
		
		m_ClubName.defaultText = DBManager.Instance.GetText("ui_club_information_popup_input");
		m_ClubIntro.defaultText = DBManager.Instance.GetText("ui_club_information_popup_input");
		
		// Only a non-null result overwrites the field, so text entered earlier comes back when the
		// page is reopened.
		string strClubName = Util.GetStringTrimNull(m_ClubCreate.ClubCreateMsg.name, 0, 0);
		if (strClubName != null)
		{
			m_ClubName.text = strClubName;
		}
		
		string strClubIntro = Util.GetStringTrimNull(m_ClubCreate.ClubCreateMsg.introduce, 0, 0);
		if (strClubIntro != null)
		{
			m_ClubIntro.text = strClubIntro;
		}
		
		m_JoinTypeMsgBox.SetActive(false);
	}
	
	void Awake()
	{
		m_ClubName.validator = OnValidateClubName;
		m_ClubName.onSubmit = OnSubmitName;
		m_ClubIntro.onSubmit = OnSubmitIntro;
		m_JoinFree.onStateChange = OnStateJoinFree;
		m_JoinInvite.onStateChange = OnStateJoinInvite;
	}

	/// <summary>
	///  UI를 지정된 텍스트로 바꾸고 출력
	/// </summary>
	/// <param name="ClubNameF">클럽이름인지 확인</param>
	/// <param name="titleId">나타낼 문구</param>
	/// <param name="ctId">설명</param>
	private void ReInput(bool ClubNameF, string titleId = null, string ctId = null)
	{
		UIInput ipt = ClubNameF ? m_ClubName : m_ClubIntro;
		ipt.text = string.Empty;
		ipt.defaultText = DBManager.Instance.GetText("ui_club_information_popup_input");
		// With no ids given, the field is cleared silently.
		if (titleId == null && ctId == null)
		{
			return;
		}
		if (MsgBoxManager.Instance != null)
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(null, titleId, ctId);
		}
	}

	/// <summary>
	/// 클럽 이름 타이핑 글자 수 체크
	/// </summary>
	private char OnValidateClubName(string currentText, char c)
	{
		// Limits by bytes, not characters, before the new char is added.
		byte[] utfBytes = Util.GetBytes(currentText);
		
		if(utfBytes.Length >= m_ClubName.maxChars)
		{
			// 한글과 전체 글자수의 차이로 한글 바이트(utf-8 3바이트 기준)로 만드는 방법
			int korLength = ( utfBytes.Length - currentText.Length ) / 2 + currentText.Length;
			if(korLength >= m_ClubName.maxChars)
			{
				// A zero char makes the input drop the typed character.
				return '\0';
			}
		}
		return c;
	}
	
	/// <summary>
	/// 이름문자열 엔터 입력시 처리
	/// </summary>
	/// <param name="name">입력 문자열</param>
	private void OnSubmitName(string name)
	{
		// Enter only clears an empty, prohibited or all-asterisk entry. Nothing is stored here;
		// OnClickNext reads the text again.
		name = NGUITools.StripSymbols(name);
		
		if (string.IsNullOrEmpty(name.Trim()))
		{
			ReInput(true);
			return;
		}
		if (DBManager.Instance.IsProhibited(name, true, false))
		{
			ReInput(true, string.Empty, "ui_forum_popup_impossible");
			return;
		}
		if (string.IsNullOrEmpty(name.Replace("*", string.Empty).Trim()))
		{
			ReInput(true);
			return;
		}
	}
	
	/// <summary>
	/// 자기소개 문자열 엔터 입력시 처리
	/// </summary>
	/// <param name="intro">입력 문자열</param>
	private void OnSubmitIntro(string intro)
	{
		intro = NGUITools.StripSymbols(intro);
		
		if (string.IsNullOrEmpty(intro.Trim()))
		{
			ReInput(false);
			return;
		}
		if (DBManager.Instance.IsProhibited(intro, false, true))
		{
			ReInput(false, string.Empty, "ui_forum_popup_impossible");
			return;
		}
		if (string.IsNullOrEmpty(intro.Replace("*", string.Empty).Trim()))
		{
			ReInput(false);
			return;
		}
	}

	/// <summary>
	/// 다음 페이지로 이동하기 전 처리
	/// </summary>
	private void OnClickNext()
	{
		string strClubName = NGUITools.StripSymbols(m_ClubName.text).Trim();
		foreach (char c in strClubName)
		{
			// Every character must fall in a listed range. Spaces inside the name and punctuation
			// reject the whole name.
			if( ( c >= 'a' && c <= 'z' ) ||
			    ( c >= 'A' && c <= 'Z' ) ||
			    ( c >= '0' && c <= '9' ) ||
			    ( c >= 0xac00 && c <= 0xd7af ) ||	// 한글 음절
			    ( c >= 0x00c0 && c <= 0x02af ) ||	// 라틴 보충 데이터
			    ( c >= 0x4e00 && c <= 0x9fbf ) ||	// 한자
			    ( c >= 0x3040 && c <= 0x309f ) ||	// 히라가나
			    ( c >= 0x30a0 && c <= 0x30ff ) ||	// 가타카나
			    ( c >= 0x4e00 && c <= 0xa000 ) ||	// 한중일 통합한자
			    ( c >= 0x3400 && c <= 0x4dc0 ) ||	// 한중일 통합한자 확장 A
			    ( c >= 0x20000 && c <= 0x2a6e0 ) ||	// CJK 통합한자 확장
			    ( c >= 0x2a700 && c <= 0x2b740 ) ||	// CJK 통합한자 확장 C
			    ( c >= 0x2b740 && c <= 0x2b820 ) ||	// CJK 통합한자 확장 D
			    ( c >= 0x2f800 && c <= 0x2fa20 ) ||	// CJK 호환용 한자
			    ( c >= 0xf900 && c <= 0xfb00 ) ||	// CJK 통합한자의 호환성 지원
			    ( c >= 0x4e00 && c <= 0xa000 ) ||	// 한중일 통합한자
			    ( c >= 0x9fa6 && c <= 0x9fcc )		// 한중일 통합한자 추가분
				)
			{
				continue;
			}
			ReInput(true, string.Empty, "ui_forum_popup_impossible");
			return;
		}

		// An empty name gets through the loop above and is caught here.
		if (string.IsNullOrEmpty(strClubName.Replace("*", string.Empty).Trim()))
		{
			ReInput(true, "ui_club_creation_popup_title", "ui_club_information_popup_content1");
			return;
		}
		if (DBManager.Instance.IsProhibited(strClubName, true, false))
		{
			ReInput(true, string.Empty, "ui_forum_popup_impossible");
			return;
		}

		// The introduction has no character whitelist, only the empty and prohibited checks.
		string strClubIntro = NGUITools.StripSymbols(m_ClubIntro.text).Trim();
		if (string.IsNullOrEmpty(strClubIntro.Replace("*", string.Empty).Trim()))
		{
			ReInput(false, "ui_club_creation_popup_title", "ui_club_information_popup_content2");
			return;
		}
		if (DBManager.Instance.IsProhibited(strClubIntro, false, true))
		{
			ReInput(false, string.Empty, "ui_forum_popup_impossible");
			return;
		}
		
		// New fixed-size buffers: 60 bytes for the name, 600 for the intro. Being new, they hold
		// no bytes left from a longer earlier entry.
		m_ClubCreate.ClubCreateMsg.name = new byte[60];
		CNetConverter.ByteCopy(strClubName, m_ClubCreate.ClubCreateMsg.name);
		m_ClubCreate.ClubCreateMsg.introduce = new byte[600];
		CNetConverter.ByteCopy(strClubIntro, m_ClubCreate.ClubCreateMsg.introduce);
		
		// The confirmation box opens only after every check passes. The message is sent only from
		// Yes.
		m_JoinTypeMsgBox.SetActive(true);
	}

	/// <summary>
	/// 자유가입형식 선택 처리
	/// </summary>
	/// <param name="state">활성 여부</param>
	private void OnStateJoinFree(bool state)
	{
		// Only the box that becomes checked writes join_type, so unchecking one leaves the value
		// the other set.
		if(state)
		{
			m_ClubCreate.ClubCreateMsg.join_type = 0;
		}
	}
	
	/// <summary>
	/// 신청서 형식 선택 처리
	/// </summary>
	/// <param name="state">활성 여부</param>
	private void OnStateJoinInvite(bool state)
	{
		if(state)
		{
			m_ClubCreate.ClubCreateMsg.join_type = 1;
		}
	}

	/// <summary>
	/// 닫기 버튼 클릭 처리
	/// </summary>
	private void OnClickCloseBtn()
	{
		m_JoinTypeMsgBox.SetActive(false);
	}
	
	/// <summary>
	/// 예 버튼 클릭 (진짜 만들래?) 처리
	/// </summary>
	private void OnClickYesBtn()
	{
		// Registered before sending so the reply is not missed.
		NetworkManager.Instance.RegMsgReceiver(MSG_COMMAND.SC_CLUB_CREATE, this);
		
		m_JoinTypeMsgBox.SetActive(false);
		NetworkManager.Instance.ReqSendMsg(m_ClubCreate.ClubCreateMsg);
	}

	/// <summary>
	/// 클럽 생성 시 처리
	/// </summary>
	/// <param name="msg">생성 완료된 클럽 정보 정보</param>
	private void OnRecv_SC_Club_Create(SC_Club_Create msg)
	{
		NetworkManager.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CLUB_CREATE, this);
		// Result 1 is a database error. Any other nonzero result picks a text key by number, e.g.
		// 3 gives "ui_club_creation_popup_error3".
		if( msg.result == 1 )
		{
			if (MsgBoxManager.Instance != null)
			{
				MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_club_creation_popup_title", "ui_forum_error_db_error");
			}
		}
		else if( msg.result != 0 ) 
		{
			if (MsgBoxManager.Instance != null)
			{
				MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_club_creation_popup_title", "ui_club_creation_popup_error" + msg.result);
			}
		}
		else
		{
			// On success, club info is requested with no receiver registered here, and the wizard
			// moves on to the completion page.
			CS_Club_Mem_ClubInfo sendMsg = new CS_Club_Mem_ClubInfo();
			NetworkManager.Instance.ReqSendMsg(sendMsg);
			
			m_ClubCreate.ClubCreateResultMsg = msg;
			m_ClubCreate.ProceedNext();
		}
	}
}
