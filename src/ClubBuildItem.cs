using UnityEngine;

/// <summary>
/// 클럽건물 아이템
/// 클럽타입마다 아이템마다 ParentInfo 의 위치값이 다릅니다.
/// </summary>
public class ClubBuildItem : MonoBehaviour 
{	
	/// <summary>
	/// Parent of the bubble and labels. It is moved per building and level from the skill table.
	/// </summary>
	public Transform ParentInfo;  //!< 전체 부모

	public UISprite SprBuild;  //!< 클럽건물
	public UILabel LabelBuildName;  //!< 클럽건물 이름
	public UILabel LabelBuildLevel;  //!< 클럽건물 레벨
	public UISprite SprBubble;  //!< 말풍선
	public BoxCollider ColliderBuild;  //!< 클럽건물 콜라이더

	private eCLUBBUILD m_eBuild;  //!< 이름
	private int m_nSkillLevel;  //!< 레벨
	
	private System.Action<eCLUBBUILD, int> m_ActActItemClick;  //!< 아이템 버튼 클릭 메소드 캐싱 변수

	/// <summary>
	/// 아이템 버튼 클릭 이벤트 처리기
	/// </summary>
	private void ItemClick()
	{
		// Clicks do nothing when the player has no club.
		if (Singleton<ClubManager>.Instance.MyClub == null)
		{
			return;
		}
		if (m_ActActItemClick != null)
		{
			m_ActActItemClick(m_eBuild, m_nSkillLevel);
		}
	}

	/// <summary>
	/// 클럽 건물 데이터를 설정합니다.
	/// </summary>
	/// <param name="eBuild">건물 이름</param>
	/// <param name="nSkillLevel">스킬 레벨</param>
	/// <param name="ActItemClick">액션 처리기</param>
	public void SetBuildItem(eCLUBBUILD eBuild, int nSkillLevel, System.Action<eCLUBBUILD, int> ActItemClick)
	{
		m_eBuild = eBuild;
		m_nSkillLevel = nSkillLevel;
		m_ActActItemClick = ActItemClick;

		ClubSkill skill = DBManager.Instance.GetClubSkill((int)m_eBuild);
		if (skill != null)
		{
			// Row nSkillLevel - 1 of the table gives x (column 0) and y (column 1), so the level
			// must be 1 or more. With no skill row the old position stays.
			ParentInfo.localPosition = Vector3.right * skill.Club_speech_pos[nSkillLevel - 1, 0] + Vector3.up * skill.Club_speech_pos[nSkillLevel - 1, 1];
		}
		
		SprBuild.spriteName = ResourceManager.Instance.GetClubBuildSpriteName(eBuild, nSkillLevel);
		// Pixel-perfect first, so the scale read below is the sprite's pixel size.
		SprBuild.MakePixelPerfect();
		ColliderBuild.size = new Vector3(SprBuild.transform.localScale.x, SprBuild.transform.localScale.y + 10.0f, -1.0f);
		// The collider is 10 units taller than the sprite and grows upward from the sprite's y.
		// For a 100x80 sprite at y 0: size 100x90, center y 45.
		ColliderBuild.center = Vector3.up * (ColliderBuild.size.y * 0.5f + SprBuild.transform.localPosition.y);
		
		LabelBuildName.text = DBManager.Instance.GetText(Singleton<ResourceManager>.Instance.GetClubBuildName(eBuild));
		LabelBuildLevel.text = string.Format(DBManager.Instance.GetText("ui_ch_level"), nSkillLevel);
	}
}
