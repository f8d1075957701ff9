// The scene table's profile and club sub-scenes (see Scenes.cs): what the profile popup and the club
// screens find under their roots.
public static partial class UnityPlayer
{
	const string Profile = "SubScene_Profile/m_ProfileInfoPopup/";

	static readonly string[] ClubLayout = {
		Profile + "Popup: TweenPosition", Profile + "Popup/LabelTitle: UILabel",
		Profile + "m_CHistory/LabelPage: UILabel", Profile + "m_CHistory/{BtnLeft,BtnRight}/Enable",
		Profile + "m_CHistory/ar_HistoryItem#5: ProfileHistoryItem", Profile + "m_CClub/Emblem: EmblemBehaviour",
		Profile + "m_CPlay/arProfilePlay0: ProfilePlayGeneral>arProfilePlay", Profile + "m_CPlay/arProfilePlay0/{PlayCount,MissionCount,SMissionCount}/{LabelType,LabelValue}: UILabel",
		Profile + "m_CPlay/arProfilePlay1: ProfilePlayEconomy>arProfilePlay", Profile + "m_CPlay/arProfilePlay1/{Gold,GP}/{LabelType,LabelValue}: UILabel",
		Profile + "m_CPlay/arProfilePlay2: ProfilePlayCard>arProfilePlay", Profile + "m_CPlay/arProfilePlay2/{CardCount,ManagerCount,SuperRareCount}/{LabelType,LabelValue}: UILabel",
		Profile + "m_CPlay/arProfilePlay3: ProfilePlayColosseum>arProfilePlay", Profile + "m_CPlay/arProfilePlay3/{ChampionLevel,Match,Score}/{LabelType,LabelValue}: UILabel",
		Profile + "m_CPlay/arProfilePlay4: ProfilePlayInteraction>arProfilePlay", Profile + "m_CPlay/arProfilePlay4/{Ranking,BestScore,Tournament,BestLeague}/{LabelType,LabelValue}: UILabel",
		Profile + "m_CPlay/arProfilePlay5: ProfilePlayArena>arProfilePlay", Profile + "m_CPlay/arProfilePlay5/{WinCount,MaxVictories,Gold,GP}/{LabelType,LabelValue}: UILabel",
		Profile + "m_CPlay/arProfilePlay#6/LabelTitle: UILabel",
		Profile + "ProfileItemInfo/m_RarityStarObj: UIGrid", Profile + "ProfileItemInfo/m_RarityStarObj/{0,1,2,3,4,5}/Bg: UISprite",
		Profile + "ProfileItemInfo/m_AceEffNameLabel: TweenAlpha",
	};
}
