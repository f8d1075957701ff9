// The scene table's profile and club sub-scenes (see Scenes.cs): what the profile popup and the club
// screens find under their roots.
using System.Linq;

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

	const string Forum = "MsgBoxManager/CharForumPopup/";

	// The character forum (MsgBoxManager.CharForumPopup): the two sort tabs, the list and its rows (prefab)
	// with their buttons.
	static readonly string[] ForumLayout = {
		Forum + "Frame: SimpleComeOutBehaviour TweenPosition +m_ComeOutObjList",
		Forum + "{m_SortNewRadioBtn,m_SortRecommendRadioBtn}: UICheckbox startsChecked=false radioButtonRoot=@CharForumPopup",
		Forum + "m_NonRecPopup/YBtn: UIButtonMessage functionName=OnClickUnblind", Forum + "m_NonRecPopup/NBtn: UIButtonMessage functionName=OnClickCloseBlinded",
		Forum + "List: UIPanel UIDraggablePanel", Forum + "List/^m_DragTable", Forum + "m_Write: UIInput maxChars=600",
		Forum + "m_ListItemPrefab: ForumListItem BoxCollider UIButtonMessage functionName=OnClickBody",
		Forum + "m_ListItemPrefab/m_DelBtn: UIButtonMessage functionName=OnClickDelBtn",
		Forum + "m_ListItemPrefab/m_ReccomendBtn: UIButtonMessage functionName=OnClickReccomendBtn",
		Forum + "m_ListItemPrefab/m_NonReccomendBtn: UIButtonMessage functionName=OnClickNonReccomendBtn",
		// A post's icons and buttons in its content, the end row's label in its own (RefreshInfo switches the two).
		Forum + "m_ListItemPrefab/^m_ContentP/{^m_BestIconObj,^m_CharIcon,^m_DelBtnObj,^m_BlindedObj,^m_ReccomendBtn,^m_NonReccomendBtn}",
		Forum + "m_ListItemPrefab/m_ContentP/m_DelBtnObj/^m_DelBtn", Forum + "m_ListItemPrefab/^m_EndContentP/^m_MoreLabel",
		"!" + Forum + "m_NonRecPopup",
	};

	const string Rename = "MsgBoxManager/MsgBoxChangeName/";

	// The main store's function page (the shop's m_FunctionListItemsPrefab, whose list it also names here in
	// case this file's lines apply first): the nickname's and the club name's rows, each with the name, the
	// cooldown's time left, the buy button and the collider over it for the club's members; the rename box
	// (MsgBoxManager.MsgBoxChangeName): its steps (the cost, the name typed, its check; the fourth without a
	// club), their two notices, the name's input and the yes and no buttons.
	static readonly string[] RenameLayout = new[] {
		Store + "/m_FunctionListItemsPrefab: FunctionListItems",
		Store + "/m_FunctionListItemsPrefab/NickName: FunctionListItem_ChangeName m_Type=NICKNAME +m_Items",
		Store + "/m_FunctionListItemsPrefab/ClubName: FunctionListItem_ChangeName m_Type=CLUBNAME +m_Items",
	}.Concat(new[] { "NickName", "ClubName" }.SelectMany(row => new[] { "m_NameObj/^m_NameLabel", "m_RemainTimeObj/{^m_RemainTimeProgressBar,^m_RemainTimeLabel}",
		"m_BuyBtn: UIButtonMessage functionName=OnClickBuyBtn", "m_VirtualBuyBtnCol: BoxCollider UIButtonMessage functionName=OnClickVirtualBuyBtn" }.Select(line => Store + "/m_FunctionListItemsPrefab/" + row + "/" + line))).Concat(new[] {
		Rename + "Step#4: +m_StepObjs", Rename + "Step#3/{NoticeLabel0,NoticeLabel1}: UILabel", Rename + "m_Input: BoxCollider UIInput maxChars=8",
		Rename + "m_NameObj/^m_NameLabel", Rename + "m_YBtnObj/^m_YBtnLabel", Rename + "m_NBtnObj/^m_NBtnLabel",
	}).ToArray();

	const string Club = "SubScene_Club/m_ClubMainPanel/";

	// A club's data shown (ClubInfoBehaviour) and the parts it finds.
	static string[] ClubInfoLines(string path)
	{
		return new[] { Club + path + ": ClubInfoBehaviour", Club + path + "/m_ClubExpSlider/LabelPoint: UILabel",
			Club + path + "/m_CountryParent/CountryIcon: UISprite", Club + path + "/m_ClubRankingHelper: ClubRankingHelper", Club + path + "/m_Emblem: EmblemBehaviour" };
	}

	// The club screen: the list of clubs (with the club shown on the left) and one's own club, the
	// build panel, the popups (closed) and the club creation's four steps. The club war's parts start closed.
	static readonly string[] ClubSceneLayout = new[] {
		// The screen's frame comes out first (the first of the list: its close unloads the screen), then the
		// club's info and buildings (closed on their own for the war tab).
		Club + "Frame: SimpleComeOutBehaviour TweenPosition +m_ComeOutObjList", Club + "{m_ClubMainInfo,m_ClubBuildPanel}: SimpleComeOutBehaviour TweenPosition +m_ComeOutObjList",
		Club + "{m_ClubListContentsObj,m_MyClubCntsObj}/{INCLUB,OUTCLUB}", Club + "m_ClubMatchRadioBtn: BoxCollider", Club + "m_ClubMatchRadioBtn/Label: UILabel",
		Club + "{m_SprClubListBarGray,m_SprMyClubBarGray,m_SprClubMatch}: TweenAlpha", Club + "m_EmptyList/Notice: UIStaticLabel", Club + "m_JoiningCheck: UICheckbox startsChecked=false",
		Club + "m_ClubListContentsObj/List/Club#5: ClubListItem ClubInfoBehaviour UIButtonMessage target=@m_ClubMainPanel +m_ClubListItems",
	}.Concat(new[] { "m_ClubMainInfo/{m_MyClub,m_OthersClub}", "m_MyClubNotice", "m_ClubListContentsObj/List/Club#5", "m_ClubMemberHisPanel" }.SelectMany(ClubInfoLines)).Concat(new[] {
		Club + "m_ClubBuildPanel/BuildItemList#5: ClubBuildItem", Club + "m_ClubBuildPanel/BuildItemList#5/ColliderBuild: UIButtonMessage functionName=ItemClick",
		Club + "m_ClubBuildPanel/ClubBuildInfoPopupObject: ClubBuildInfoPopup m_ClubMainPanel=@m_ClubMainPanel",
		Club + "m_MyClubCntsObj/INCLUB/^m_MyInClubPanel: MyInClub m_ClubBuildPanel=@m_ClubMainPanel/m_ClubBuildPanel",
		Club + "m_MyClubCntsObj/INCLUB/m_MyInClubPanel/ParentPointInfo/LabelPoint: UILabel",
		Club + "m_MyClubCntsObj/INCLUB/m_MyInClubPanel/ImpossibleBtnAttendRewardObject/LabelRemainTime: UILabel",
		Club + "m_MyClubCntsObj/INCLUB/m_MyInClubPanel/m_BtnBattleEmblem: EmblemBehaviour",
		Club + "m_MyClubCntsObj/INCLUB/m_MyInClubPanel/BtnClubUsersObject: UIButtonMessage functionName=ClubUsersBtnClick",
		Club + "m_MyClubCntsObj/INCLUB/m_MyInClubPanel/BtnClubBattleObject: UIButtonMessage functionName=ClubBattleBtnClick",
		Club + "m_MyClubCntsObj/INCLUB/m_MyInClubPanel/PossibleBtnAttendRewardObject: UIButtonMessage functionName=AttendRewardBtnClick",
		Club + "m_MyClubCntsObj/INCLUB/m_MyInClubPanel/BtnClubResetObject: UIButtonMessage functionName=ClubSkillResetBtnClick",
		Club + "m_ClubBuildPanel/ClubBuildInfoPopupObject/{BtnOK,BtnCancel}: UIButtonMessage functionName=CloseBtnClick",
		Club + "m_ClubBuildPanel/ClubBuildInfoPopupObject/BtnLevelUp: UIButtonMessage functionName=LevelupBtnClick",
		Club + "m_ClubMsg/YBtn/^m_YBtnLabel", Club + "m_ClubMsg/NBtn/^m_NBtnLabel", Club + "m_ClubMsg/m_Emblem: EmblemBehaviour",
		Club + "m_ClubMsg/YBtn: UIButtonMessage functionName=OnClickYesBtn", Club + "m_ClubMsg/NBtn: UIButtonMessage functionName=OnClickCloseBtn",
		Club + "m_ClubCreate/Mark: ClubCreate_EmblemMark m_ClubCreate=@m_ClubMainPanel/m_ClubCreate SelectedObj +m_ClubCreateOrder",
		Club + "m_ClubCreate/Mark/m_Grid/Mark#4: SelectableObj", Club + "m_ClubCreate/Mark/m_MarkAtlas: UIAtlas spriteList=Club_flag_emblem_01|Club_flag_emblem_02|Club_flag_emblem_03|Club_flag_emblem_04",
		Club + "m_ClubCreate/Flag: ClubCreate_EmblemFlag m_ClubCreate=@m_ClubMainPanel/m_ClubCreate SelectedObj +m_ClubCreateOrder",
		Club + "m_ClubCreate/Flag/m_DragPanel: UIPanel UIDraggablePanel", Club + "m_ClubCreate/Flag/m_DragPanel/^m_Grid: UIGrid UICenterOnChild",
		Club + "m_ClubCreate/Flag/m_DragPanel/m_Grid/Flag#4: SelectableObj", Club + "m_ClubCreate/Flag/m_MarkAtlas: UIAtlas spriteList=Club_flag_bg_01|Club_flag_bg_02|Club_flag_bg_03|Club_flag_bg_04",
		Club + "m_ClubCreate/Name: ClubCreate_Name m_ClubCreate=@m_ClubMainPanel/m_ClubCreate +m_ClubCreateOrder",
		Club + "m_ClubCreate/Name/m_JoinInvite: UICheckbox startsChecked=false", Club + "m_ClubCreate/Name/m_ClubName: UIInput maxChars=24",
		Club + "m_ClubCreate/Complete: ClubCreate_Complete m_ClubCreate=@m_ClubMainPanel/m_ClubCreate +m_ClubCreateOrder", Club + "m_ClubCreate/Complete/JoinType#2: +m_JoinType",
		// The steps' buttons: back, the flags' arrows, the name's confirmation box.
		Club + "m_ClubCreate/m_PrevBtn: UIButtonMessage functionName=OnClickPrevBtn", Club + "m_ClubCreate/Flag/m_PrevBtn: UIButtonMessage functionName=OnLeftArrowClick",
		Club + "m_ClubCreate/Flag/m_NextBtn: UIButtonMessage functionName=OnRightArrowClick", Club + "m_ClubCreate/Name/m_JoinTypeMsgBox/YBtn: UIButtonMessage functionName=OnClickYesBtn",
		Club + "m_ClubCreate/Name/m_JoinTypeMsgBox/NBtn: UIButtonMessage functionName=OnClickCloseBtn",
		// The members and history panel, its rows (prefabs) and the member's popup.
		Club + "m_ClubMemberHisPanel/{m_JoinFree,m_JoinInvite}: UICheckbox startsChecked=false",
		Club + "m_ClubMemberHisPanel/Frame: SimpleComeOutBehaviour TweenPosition +m_ComeOutObjList",
		Club + "m_ClubMemberHisPanel/List: UIPanel UIDraggablePanel", Club + "m_ClubMemberHisPanel/List/^m_DragTable",
		Club + "m_ClubMemberHisPanel/m_MemberItemPrefab: ClubMemberListItem UIButtonMessage functionName=OnClickMember",
		Club + "m_ClubMemberHisPanel/m_MemberItemPrefab/m_CountryParent/CountryIcon: UISprite",
		Club + "m_ClubMemberHisPanel/m_HistoryItemPrefab: ClubHistoryListItem UIButtonMessage", Club + "m_ClubMemberHisPanel/m_LinePrefab: ChatNoticeLine",
		Club + "m_ClubMemberHisPanel/JoinType#2: UICheckbox +m_JoinTypeMaster",
		Club + "m_ClubMemberHisPanel/m_MemberInfoPopup: ClubMemberInfoPopup",
		Club + "m_ClubMemberHisPanel/m_JoinTypeMsgBox/YBtn: UIButtonMessage functionName=OnClickYesBtn", Club + "m_ClubMemberHisPanel/m_JoinTypeMsgBox/NBtn: UIButtonMessage functionName=OnClickNoBtn",
		// The member popup's buttons, each to its handler.
		Club + "m_ClubMemberHisPanel/m_MemberInfoPopup/m_MasterMandate: UIButtonMessage functionName=OnClickMandateBtn",
		Club + "m_ClubMemberHisPanel/m_MemberInfoPopup/m_Intro: UIButtonMessage functionName=OnClickIntroWriteBtn",
		Club + "m_ClubMemberHisPanel/m_MemberInfoPopup/m_UserInfo: UIButtonMessage functionName=OnClickUserViewBtn",
		Club + "m_ClubMemberHisPanel/m_MemberInfoPopup/m_Friend: UIButtonMessage functionName=OnClickUserReqBtn",
		Club + "m_ClubMemberHisPanel/m_MemberInfoPopup/m_Withdraw: UIButtonMessage functionName=OnClickUserWithdrawBtn",
		Club + "m_ClubMemberHisPanel/m_MemberInfoPopup/m_Deport: UIButtonMessage functionName=OnClickUserDeportBtn",
		Club + "m_ClubMemberHisPanel/m_MemberInfoPopup/m_Withdraw/Label: UIStaticLabel",
		Club + "m_ClubMemberHisPanel/{m_ClubMemberRadioBtn,m_ClubHistoryRadioBtn}: UICheckbox startsChecked=false radioButtonRoot=@m_ClubMainPanel/m_ClubMemberHisPanel",
		// The notice popup (over the own club's notice, whose data it refreshes), its lines (prefab).
		Club + "m_MyClubNotice/^m_ClubNoticePopup: ClubNoticePopup", Club + "m_MyClubNotice/m_ClubNoticePopup/m_LinePrefab: ChatNoticeLine",
		// The board: its rows (prefab; a post's icon and delete in its content, the end row's label in its own) and their delete buttons.
		Club + "m_ClubBoardPanel: ClubBoardPanel", Club + "m_ClubBoardPanel/Frame: SimpleComeOutBehaviour TweenPosition +m_ComeOutObjList",
		Club + "m_ClubBoardPanel/List: UIPanel UIDraggablePanel", Club + "m_ClubBoardPanel/List/^m_DragTable",
		Club + "m_ClubBoardPanel/m_ListItemPrefab: ClubBoardListItem BoxCollider UIButtonMessage functionName=OnClickBody",
		Club + "m_ClubBoardPanel/m_ListItemPrefab/^m_ContentP/{^m_CharIcon,^m_DelBtnObj}", Club + "m_ClubBoardPanel/m_ListItemPrefab/m_ContentP/m_DelBtnObj/^m_DelBtn",
		Club + "m_ClubBoardPanel/m_ListItemPrefab/m_ContentP/m_DelBtnObj: UIButtonMessage functionName=OnClickDelBtn", Club + "m_ClubBoardPanel/m_ListItemPrefab/^m_EndContentP/^m_MoreLabel",
		Club + "m_ClubBoardPanel/m_Emblem: EmblemBehaviour",
		// The rank-up and build effect: its parts' tweens in the order its Init takes them.
		Club + "m_ClubRankUpEffect: ClubRankUpEffect", Club + "m_ClubRankUpEffect/m_BgObj: TweenScale>m_TwScaleBgIn TweenScale>m_TwScaleBgOut TweenAlpha",
		Club + "m_ClubRankUpEffect/m_LightsObj: Tween360Rotation", Club + "m_ClubRankUpEffect/m_RankTxtObj: TweenPosition>m_TwPosRankTxtIn TweenPosition>m_TwPosRankTxtSlide TweenPosition>m_TwPosRankTxtOut",
		Club + "m_ClubRankUpEffect/m_RankLabelObj: TweenScale>m_TwScaleRankLabelIn TweenScale>m_TwScaleRankLabelOut TweenAlpha TweenColor", Club + "m_ClubRankUpEffect/ClubEmblem: EmblemBehaviour",
		"!" + Club + "m_ClubMemberHisPanel/{m_MemberInfoPopup,m_JoinTypeMsgBox}",
		"!" + Club + "m_MyClubNotice/m_ClubNoticePopup", "!" + Club + "{m_ClubCreate,m_ClubMsg,m_ClubMemberHisPanel,m_ClubBoardPanel,m_ClubRankUpEffect,m_ChatBrokenState,m_ClubMatch,m_ClubMemGet,m_ClubPrevSeason}",
		"!" + Club + "m_ClubCreate/{Mark,Flag,Name,Complete}", "!" + Club + "m_ClubBuildPanel/ClubBuildInfoPopupObject", "!" + Club + "m_MyClubCntsObj/INCLUB/m_MyInClubPanel/m_ClubBuildPanel",
	}).ToArray();
}
