using UnityEngine;

/// <summary>
/// 클럽건물 패널
/// </summary>
public class ClubBuildPanel : MonoBehaviour 
{
	public UITexture TexBG;  //!< 클럽건물 배경화면
	public ClubBuildInfoPopup ClubBuildInfoPopupObject;  //!< 건물 정보 팝업창

	public ClubBuildItem[] BuildItemList = new ClubBuildItem[5];  //!< 클럽건물들

	void Awake () 
	{
		SetClubBG();
	}

	void OnEnable()
	{
		// Rebuilt on every show, so levels reflect the latest MyClub.
		SetBuildItemList();
	}

	/// <summary>
	/// 클럽 배경화면 설정
	/// </summary>
	private void SetClubBG()
	{
		AssetBundleManager.Instance.ExecutePlayTextureAssetLoad(TexBG.gameObject, "Club_art_back", typeof(UITexture));
	}
	
	/// <summary>
	/// 건물 아이템들의 데이터를 설정합니다.
	/// </summary>
	public void SetBuildItemList()
	{
		bool bValid = (Singleton<ClubManager>.Instance.MyClub != null);
		
		for(int i = 0; i < BuildItemList.Length; ++i)
		{
			// invest[i] holds the level of building i + 1. Without a club, level 1 keeps the table
			// lookups in range while the items stay hidden.
			int nSkillLevel = (Singleton<ClubManager>.Instance.MyClub == null) ? 1 : Singleton<ClubManager>.Instance.MyClub.Club.invest[i];
			ClubBuildItem item = BuildItemList[i];
			item.gameObject.SetActive(bValid);
			// Building ids start at 1: slot 0 is building 1.
			item.SetBuildItem((eCLUBBUILD)(i + 1), nSkillLevel, ActionBuildItemClick);
		}
	}

	/// <summary>
	/// 건물 아이템 클릭 이벤트 처리기
	/// </summary>
	/// <param name="eBuild">건물 이름</param>
	/// <param name="nSkillLevel">건물 스킬 레벨</param>
	private void ActionBuildItemClick(eCLUBBUILD eBuild, int nSkillLevel)
	{
		// Activated before the data is set, so the popup's OnEnable reset runs first.
		ClubBuildInfoPopupObject.gameObject.SetActive(true);
		ClubBuildInfoPopupObject.SetClubBuildInfo(Singleton<ClubManager>.Instance.MyClub, eBuild, nSkillLevel);
	}
}
