// The scene table's profile and club sub-scenes (see Scenes.cs): what the profile popup and the club
// screens find under their roots.
public static partial class UnityPlayer
{
	const string Profile = "SubScene_Profile/m_ProfileInfoPopup/";

	static readonly string[] ClubLayout = {
		Profile + "Popup: TweenPosition", Profile + "Popup/LabelTitle: UILabel",
		Profile + "m_CHistory/LabelPage: UILabel", Profile + "m_CHistory/{BtnLeft,BtnRight}/Enable",
		Profile + "m_CHistory/ar_HistoryItem#5: ProfileHistoryItem", Profile + "m_CClub/Emblem: EmblemBehaviour",
		Profile + "m_CPlay/General: ProfilePlayGeneral +arProfilePlay", Profile + "m_CPlay/General/{PlayCount,MissionCount,SMissionCount}/{LabelType,LabelValue}: UILabel",
		Profile + "m_CPlay/Economy: ProfilePlayEconomy +arProfilePlay", Profile + "m_CPlay/Economy/{Gold,GP}/{LabelType,LabelValue}: UILabel",
		Profile + "m_CPlay/Card: ProfilePlayCard +arProfilePlay", Profile + "m_CPlay/Card/{CardCount,ManagerCount,SuperRareCount}/{LabelType,LabelValue}: UILabel",
		Profile + "m_CPlay/Colosseum: ProfilePlayColosseum +arProfilePlay", Profile + "m_CPlay/Colosseum/{ChampionLevel,Match,Score}/{LabelType,LabelValue}: UILabel",
		Profile + "m_CPlay/Interaction: ProfilePlayInteraction +arProfilePlay", Profile + "m_CPlay/Interaction/{Ranking,BestScore,Tournament,BestLeague}/{LabelType,LabelValue}: UILabel",
		Profile + "m_CPlay/Arena: ProfilePlayArena +arProfilePlay", Profile + "m_CPlay/Arena/{WinCount,MaxVictories,Gold,GP}/{LabelType,LabelValue}: UILabel",
		Profile + "m_CPlay/{General,Economy,Card,Colosseum,Interaction,Arena}/LabelTitle: UILabel",
		Profile + "ProfileItemInfo/m_RarityStarObj: UIGrid", Profile + "ProfileItemInfo/m_RarityStarObj/{0,1,2,3,4,5}/Bg: UISprite",
		Profile + "ProfileItemInfo/m_AceEffNameLabel: TweenAlpha",
	};
}
