// The scene table's PvP screens (see Scenes.cs): the PVP game list on the main page, and the PVP
// sub-scene: GameListLEAGUEInfo on its root (CPVPRewardPopup finds it there), the arena and league
// parts, the bracket of 16 and the popups it makes from its prefabs.
using System.Collections.Generic;
using System.Linq;

public static partial class UnityPlayer
{
	static readonly Dictionary<string, object> PvpValues = new Dictionary<string, object>
	{
		{ "SubScene_PVP.PVPLeagueInfo", Inactive },
	};

	// One side of a bracket match (CPVPMatchItem.SetEnableChild).
	static readonly string[] PvpMatchSide = {
		"{ClubName,LabelName}: UILabel", "ClubRanking: ClubRankingHelper", "{SprThumb,SprWin,SprDie}: UISprite", "CountryIconParent/CountryIcon: UISprite",
	};

	// A ranking row (CPVPRankItem): the top three's own rows, the others' row, what both show.
	static readonly string[] PvpRankItem = {
		": CPVPRankItem", "ParentHigh/Rank#3/LabelRank: UILabel", "ParentNormal/LabelRank: UILabel", "ClubName: UILabel",
	};

	// A reward list row (CPVPRewardInfoItem): its three reward panels, one a PVPRewardType.
	static readonly string[] PvpRewardInfoItem = {
		": CPVPRewardInfoItem", "LabelLeague: CTogglePosition", "Types/{Win,Promote,Season}: +RewardTypes",
		"Types/Promote/Cry/Label: UILabel +RewardPromoteCry", "Types/Promote/DS/Label: UILabel +RewardPromoteDS", "Types/Season/VS/Label: UILabel +LabelVS",
	};

	// The arena's bonus rows (CPVPArenaUserInfo, CPVPArenaVictoriesPopup).
	static readonly string[] PvpIncrease = { "{ParentIncEff,ParentIncGP,ParentIncGold}/Label: UILabel TweenAlpha", "{ParentIncEff,ParentIncGP,ParentIncGold}/Symbol: UISprite TweenAlpha",
		"!{ParentIncEff,ParentIncGP,ParentIncGold}/LabelInvaild: UILabel" };

	// The All-Star raid's button info (MatchButtonInfoALLSTAR) under path.
	static readonly string[] PvpAllStarInfo = { ": MatchButtonInfoALLSTAR", "{m_CanCreateRoomCtrlsObj,m_MatchStartEffCtrlsObj}: TweenAlpha",
		"m_MatchBtn: UIButtonMessage functionName=OnClickMatchBtn", "m_MatchBtn/Label: UILabel" };

	const string PvpRoom = "SubScene_AllStar/m_AllStarRoomPanel", PvpRoomForm = PvpRoom + "/m_Formation", PvpRoomCards = PvpRoomForm + "/m_CardListUI";

	static readonly string[] PvpLayout = new[] {
		"!MenuMain/gameList/PVP: GameListLEAGUE",
		// The top bar slides out for the PvP screen (whichever area's values made it).
		"MenuMain/MainTopUserInfo: TweenPosition",

		// SubScene_PVP's own references to its league info and title bar are to the one object of the
		// scene; their placeholders are put aside.
		"SubScene_PVP: GameListLEAGUEInfo>PVPLeagueInfo", "!SubScene_PVP/Aside", "SubScene_PVP/Aside/^ParentTitleBar", "SubScene_PVP/ParentTitleBar: TweenPosition",
		"!SubScene_PVP/{BtnRadioArena,BtnRadioLeague}", "SubScene_PVP/Tabs/BtnRadioArena: UICheckbox startsChecked=false +BtnRadioArena", "SubScene_PVP/Tabs/BtnRadioLeague: UICheckbox startsChecked=false +BtnRadioLeague",
		"SubScene_PVP/{SprArenaGrayBar,SprLeagueGrayBar}: TweenAlpha", "SubScene_PVP/ParentTitleBar/BtnBack: UIButtonMessage functionName=BackBtnClick",

		// The league: its stage and the two sides of the next match, the bracket, its popups; the points on top.
		"SubScene_PVP/ParentPVPLeague/{^ParentLeagueInfo,^ParentMatchList,^ParentLeaguePopup}",
		"SubScene_PVP/ParentPVPLeague/ParentLeagueInfo/{LabelLeague,LabelStage}: UILabel", "SubScene_PVP/ParentPVPLeague/ParentLeagueInfo/{SprLeague,BackgroundLayer}: UISprite", "SubScene_PVP/ParentPVPLeague/ParentLeagueInfo/GroupReset",
		"SubScene_PVP/ParentPVPLeague/ParentLeagueInfo/GroupStart/BattleInfo/{LeftInfo,RightInfo}/LabelName: UILabel", "SubScene_PVP/ParentPVPLeague/ParentLeagueInfo/GroupStart/BattleInfo/{LeftInfo,RightInfo}/{SprThumb,SprTeamCapacity}: UISprite",
		"SubScene_PVP/ParentPVPLeague/ParentLeagueInfo/GroupStart/BtnBattleStart: UIButtonMessage functionName=BattleStartBtnClick",
		"SubScene_PVP/ParentPVPLeague/ParentLeagueInfo/GroupReset/BtnReset: UIButtonMessage functionName=BattleResetBtnClick",
		"SubScene_PVP/ParentPVPLeague/BtnRanking: UIButtonMessage functionName=ShowPVPRankingBtnClick", "SubScene_PVP/ParentPVPLeague/BtnReward: UIButtonMessage functionName=ShowRewardBtnClick",
		"SubScene_PVP/ParentTopInfo/{LabelLeague,LabelPoint}: UILabel",
		"SubScene_PVP/ParentPVPLeague/ParentMatchList: UIPanel UIDraggablePanel",
		"SubScene_PVP/ParentPVPLeague/ParentMatchList/Group16/MatchList#8/PVPMatchItem: CPVPMatchItem nMatchItemStep=16", "SubScene_PVP/ParentPVPLeague/ParentMatchList/Group8/MatchList#4/PVPMatchItem: CPVPMatchItem nMatchItemStep=8",
		"SubScene_PVP/ParentPVPLeague/ParentMatchList/Group4/MatchList#2/PVPMatchItem: CPVPMatchItem nMatchItemStep=4", "SubScene_PVP/ParentPVPLeague/ParentMatchList/Group2/MatchList0/PVPMatchItem: CPVPMatchItem nMatchItemStep=2",
		"SubScene_PVP/ParentPVPLeague/ParentMatchList/GroupLine16/MatchListLine#8/PVPLineLeft: CPVPLine nMatchItemStep=16", "SubScene_PVP/ParentPVPLeague/ParentMatchList/GroupLine8/MatchListLine#4/PVPLineLeft: CPVPLine nMatchItemStep=8",
		"SubScene_PVP/ParentPVPLeague/ParentMatchList/GroupLine4/MatchListLine#2/PVPLineLeft: CPVPLine nMatchItemStep=4",
		"SubScene_PVP/ParentPVPLeague/ParentMatchList/GroupLine16/MatchListLine#8/PVPLineLeft/{Left,Right,Win}: UISprite", "SubScene_PVP/ParentPVPLeague/ParentMatchList/GroupLine8/MatchListLine#4/PVPLineLeft/{Left,Right,Win}: UISprite",
		"SubScene_PVP/ParentPVPLeague/ParentMatchList/GroupLine4/MatchListLine#2/PVPLineLeft/{Left,Right,Win}: UISprite",

		// The arena: the player, the targets (one shown), its popups.
		"SubScene_PVP/ParentPVPArena/{^PVPArenaUserInfo,^ParentArenaPopup}",
		"SubScene_PVP/ParentPVPArena/Item0: CPVPArenaItem +PVPArenaItemList", "SubScene_PVP/ParentPVPArena/Item0/{ParentTryGold,ParentTryGP}/Label: UILabel",
		"SubScene_PVP/ParentPVPArena/Item0/ParentTry/BtnTry: UIButtonMessage functionName=TryBtnClick",
		// A tried target's win or loss and the card's X are under its "not tried" part (a new list hides them).
		"SubScene_PVP/ParentPVPArena/Item0/ParentNotTry/{^ParentNotTryWin,^ParentNOtTryLose,^CardXObject}",
		"SubScene_PVP/ParentPVPArena/BtnRefresh: UIButtonMessage functionName=ArenaRefreshBtnClick", "SubScene_PVP/ParentPVPArena/BtnVictories: UIButtonMessage functionName=VictoriesInfoBtnClick",

		// The match info against the target: its league, arena or club war panel and start.
		"SubScene_MatchInfo/m_MainMatchInfo/ParentBattleInfo/LEAGUE: MatchInfoBattleLEAGUE", "SubScene_MatchInfo/m_MainMatchInfo/ParentBattleInfo/ARENA: MatchInfoBattleARENA",
		"SubScene_MatchInfo/m_MainMatchInfo/ParentBattleInfo/CLUB: MatchInfoBattleCLUB",
		"SubScene_MatchInfo/m_MainMatchInfo/ParentBattleInfo/{LEAGUE,ARENA,CLUB}/BattleGoBtnObject: UIButtonMessage functionName=BattleGoButtonClick",

		// The popups' prefabs.
		"SubScene_PVP/PrefabRankingPopup: CPVPRankingPopup", "SubScene_PVP/PrefabRankingPopup/BtnLeft: UIButtonMessage functionName=LeftPageBtnClick",
		"SubScene_PVP/PrefabRankingPopup/BtnRight: UIButtonMessage functionName=RightPageBtnClick", "SubScene_PVP/PrefabRankingPopup/BtnClose: UIButtonMessage functionName=CloseBtnClick",
		"SubScene_PVP/PrefabRankingPopup/GlobalTabBtns/HighRankBtn: UIButtonMessage functionName=HighRankBtnClick",
		"SubScene_PVP/PrefabRankingPopup/GlobalTabBtns/GlobalRankBtn: UIButtonMessage functionName=GlobalRankBtnClick",
		"SubScene_PVP/PrefabRewardInfoPopup: CPVPRewardInfoPopup", "!SubScene_PVP/PrefabRewardInfoPopup/{m_WinRadioBtn,m_PromoteRadioBtn,m_SeasonRadioBtn}",
		"SubScene_PVP/PrefabRewardInfoPopup/Tabs/m_WinRadioBtn: UICheckbox +m_WinRadioBtn", "SubScene_PVP/PrefabRewardInfoPopup/Tabs/{m_PromoteRadioBtn,m_SeasonRadioBtn}: UICheckbox startsChecked=false",
		"SubScene_PVP/PrefabRewardInfoPopup/Tabs/m_PromoteRadioBtn: +m_PromoteRadioBtn", "SubScene_PVP/PrefabRewardInfoPopup/Tabs/m_SeasonRadioBtn: +m_SeasonRadioBtn",
		"SubScene_PVP/PrefabRewardInfoPopup/Extra/{Win,Promote,Season}: +m_ExtraInfos", "SubScene_PVP/PrefabRewardInfoPopup/Notice/{Win,Promote,Season}: +m_Notices",
		"SubScene_PVP/PrefabRewardInfoPopup/BtnClose: UIButtonMessage functionName=CloseBtnClick",
		"SubScene_PVP/PrefabGlobeShopPopup: CPVPGlobeShopPopup", "SubScene_PVP/PrefabGlobeShopPopup/BtnOk: UIButtonMessage functionName=OkBtnClick",
		"SubScene_PVP/PrefabGlobeShopPopup/BtnCancel: UIButtonMessage functionName=CancelBtnClick",
		"SubScene_PVP/PrefabRewardPopup: CPVPRewardPopup", "SubScene_PVP/PrefabRewardPopup/{ParentGetPoint,ParentTotalPoint}/LabelPoint: UILabel",
		"SubScene_PVP/PrefabRewardPopup/BtnRewardOk: UIButtonMessage functionName=RewardBtnClick", "SubScene_PVP/PrefabRewardPopup/BtnRewardReset: UIButtonMessage functionName=ResetBtnClick",
		"SubScene_PVP/PrefabRewardPopup/RewardSelect/Rewards/{GP,Gold,Stone}: UILabel +PVPRewards", "SubScene_PVP/PrefabRewardPopup/RewardSelect/Jackpots/{GP,Gold,Stone}: +PVPRewardJackpots",
		"SubScene_PVP/PrefabRewardPopup/Results/{GP,Gold,Stone}: +PVPRewardResults", "SubScene_PVP/PrefabRewardPopup/Results/GP/LabelGPText: UILabel",
		"SubScene_PVP/PrefabRewardPopup/Results/Gold/LabelText: UILabel", "SubScene_PVP/PrefabRewardPopup/Results/Stone/Stone0/SpiritStone: SpiritStoneBehaviour",
		"SubScene_PVP/PrefabPromoteRewardPopup: PVPPromoteRewardPopup", "SubScene_PVP/PrefabAwayWinPopup: CPVPAwayWinPopup", "SubScene_PVP/PrefabArenaVictoriesPopup: CPVPArenaVictoriesPopup",
		"SubScene_PVP/{PrefabPromoteRewardPopup,PrefabAwayWinPopup,PrefabArenaVictoriesPopup}/BtnClose: UIButtonMessage functionName=CloseBtnClick",
	}.Concat(new[] { "Group16/MatchList#8", "Group8/MatchList#4", "Group4/MatchList#2", "Group2/MatchList0" }.SelectMany(list => new[] {
		"SubScene_PVP/ParentPVPLeague/ParentMatchList/" + list + "/PVPMatchItem/Enable/SprUserFrame: UISprite", "SubScene_PVP/ParentPVPLeague/ParentMatchList/" + list + "/PVPMatchItem/Disable/Label: UILabel" }
		.Concat(PvpMatchSide.Select(line => Under("SubScene_PVP/ParentPVPLeague/ParentMatchList/" + list + "/PVPMatchItem/Enable/{LeftInfo,RightInfo}", line)))))
	.Concat(new[] { "SubScene_PVP/PrefabRankingPopup/ParentUserRankItem/PVPRankItem", "SubScene_PVP/PrefabRankingPopup/ParentRankItems/Item#5/PVPRankItem" }.SelectMany(path => PvpRankItem.Select(line => Under(path, line))))
	.Concat(PvpRewardInfoItem.Select(line => Under("SubScene_PVP/PrefabRewardInfoPopup/m_Items/Item#7/PVPRewardInfoItem", line)))
	.Concat(new[] { "SubScene_PVP/ParentPVPArena/PVPArenaUserInfo", "SubScene_PVP/PrefabArenaVictoriesPopup" }.SelectMany(path => PvpIncrease.Select(line => Under(path, line))))
	// The All-Star raid: its content button's info, the room list (its info above, the rooms), the room
	// panel (sub-scene allstar) with the formation of the room: the player's cards, the team's places,
	// the raid's supporter.
	.Concat(PvpAllStarInfo.Select(line => Under("MenuMain/gameContents/contentPrefab/UnLockGroup/GroupALLSTAR", line)))
	.Concat(new[] {
		"!MenuMain/gameList/ALLSTAR: GameListALLSTAR", "MenuMain/gameList/ALLSTAR/GameListInfoObject: GameListInfo TweenPosition",
		"MenuMain/gameList/ALLSTAR/DragPanel: UIPanel UIDraggablePanel +PanelObject", "MenuMain/gameList/ALLSTAR/DragPanel/Grid: UIGrid arrangement=Vertical cellHeight=100",
		"!MenuMain/Assets", "MenuMain/Assets/^AllStarRoomListItem: MenuAllStarRoomListItem TweenPosition UIButtonMessage functionName=ItemClick",
		"MenuMain/Assets/AllStarRoomListItem/m_StateCtrlsObj/{NONE_JOIN,JOIN_COMPLETE,WIN,LOSE,CANCEL}", "MenuMain/Assets/AllStarRoomListItem/Places/Place#10: UISprite +m_JoinSlots",
		PvpRoom + "/ComeOut: TweenPosition SimpleComeOutBehaviour +m_ComeOutObjList",
		PvpRoomCards + ": CardListUI TweenPosition", PvpRoomCards + "/m_SortOptionListObj/ListBox/TitleLabel: UILabel",
		PvpRoomCards + "/m_SortOptionListObj/ListBox/{FAVORITE,GET,ELEMENT,LV,POW,TEC,PHY,SPD,COST,RARITY,ROLE,SPECIAL,CLOVER,SUIT}/Label: UILabel",
		PvpRoomCards + "/m_SortCategoryBtn/Label: UILabel", PvpRoomCards + "/m_SortCategoryBtn/Stars",
		PvpRoomCards + "/m_ComeOut{PrimeFilterBtnRoot,FilterRadioBtnRoot}: TweenPosition BoxCollider", PvpRoomCards + "/m_OpenPrimeFilterBtn: TweenPosition",
		PvpRoomCards + "/m_ScrollPanel: TweenPosition TweenAlpha",
		"!" + PvpRoomForm + "/m_CardManagePopupUI: CardManagePopupUI m_CardListUI=@m_AllStarRoomPanel/m_Formation/m_CardListUI",
		PvpRoomForm + "/m_CardManagePopupUI/m_BgObj: TweenAlpha", PvpRoomForm + "/m_CardManagePopupUI/m_BoxObj: TweenPosition", PvpRoomForm + "/m_CardManagePopupUI/m_NoticeSpecializePointObj/Label: UILabel",
		PvpRoomForm + "/m_CardManagePopupUI/m_MainBtn: UIButtonMessage functionName=OnClickMainBtn",
		PvpRoomForm + "/m_PrevSceneBtn: UIButtonMessage functionName=BackBtnClick", PvpRoomForm + "/m_FriendContent: FormationFriendUIContent",
	})
	.Concat(PvpAllStarInfo.Select(line => Under("MenuMain/gameList/ALLSTAR/GameListInfoObject/ALLSTAR", line)))
	.Concat(new[] { "MenuMain/gameList/ALLSTAR/GameListInfoObject/ALLSTAR: MatchButtonInfoALLSTAR m_IsGameListInfo=true" })
	.Concat(CardsPrimeFilter.Select(line => PvpRoomCards + line)).Concat(CardsListButtons(PvpRoomCards, CardsSorts))
	.Concat(Enumerable.Range(0, 12).SelectMany(i => CardsListCard(PvpRoomCards + "/m_ScrollPanel/Card" + i)))
	.Concat(CardsSlot(PvpRoomForm + "/m_CardManagePopupUI/m_CardContent")).Concat(CardsSlot(PvpRoomForm + "/m_FriendContent"))
	.Concat(new[] { "FW0", "FW1", "FW2", "MF0", "MF1", "MF2", "DF0", "DF1", "DF2", "GK0" }.SelectMany(slot => new[] {
		PvpRoomForm + "/m_FormationParentObj/" + slot + ": FormationUIContent m_Position=" + slot.Substring(0, 2) + " m_Index=" + slot.Substring(2) + " UIButtonMessage functionName=OnClickContent",
		PvpRoomForm + "/m_FormationParentObj/" + slot + "/m_FocusOnObj: TweenAlpha", PvpRoomForm + "/m_FormationParentObj/" + slot + "/m_CostOverObj: TweenAlphaGroup" }
		.Concat(CardsSlot(PvpRoomForm + "/m_FormationParentObj/" + slot))))
	.ToArray();

	const string War = "SubScene_Club/m_ClubMainPanel/m_ClubMatchContentsObj";

	// The club war (the club screen's war tab): its contents on the tab's object (the club panel's war
	// contents, both its references).
	static readonly string[] ClubWarLayout = new[] {
		War + ": ClubMatchContents @m_ClubMatch",
		"!" + War + "/{m_ClubMatchMain,m_ClubMatchMemberSelect,m_ClubMatchVSInfo,m_ClubWarVSResult,m_WeatherSelect,m_ClubWarItemPopup,m_ClubScoutPanel}",
		War + "/m_ClubMatchMain/m_ClubMemRanking: UICheckbox radioButtonRoot=@m_ClubMainPanel/m_ClubMatchContentsObj/m_ClubMatchMain",
		War + "/m_ClubMatchMain/m_LeftPageBtn: UIButtonMessage functionName=OnClickLeftPageBtn", War + "/m_ClubMatchMain/m_RightPageBtn: UIButtonMessage functionName=OnClickRightPageBtn",
		War + "/m_ClubMatchMain/m_ClubRanking: UICheckbox startsChecked=false radioButtonRoot=@m_ClubMainPanel/m_ClubMatchContentsObj/m_ClubMatchMain",
		War + "/m_ClubMatchMain/Ranks/Rank#5: ClubRankItem +m_ClubRankItem", War + "/m_ClubMatchMain/Ranks/Rank#5/m_HighRank/Deco#3: +m_HighRankDeco", War + "/m_ClubMatchMain/Ranks/Rank#5/m_CountryParent/CountryIcon: UISprite",
	}.Concat(new[] { "m_ClubMatchMain/m_MyMemberInfo", "m_ClubMatchMain/m_EnemyMemberInfo", "m_ClubMatchMemberSelect/m_MyInfo", "m_ClubMatchVSInfo/m_EnemyClub",
		"m_ClubMatchVSInfo/m_MyClubMember", "m_ClubMatchVSInfo/m_EnemyClubMember", "m_ClubWarVSResult/m_MyClubMember", "m_ClubWarVSResult/m_EnemyClubMember" }
		.SelectMany(info => new[] { War + "/" + info + ": ClubMatchVSMemberInfo", War + "/" + info + "/m_Emblem: EmblemBehaviour", "!" + War + "/" + info + "/m_Defeated" }))
	.Concat(new[] { "m_ClubMatchMain/m_ClubInfo", "m_ClubMatchMain/m_MyClubNotice" }.SelectMany(info => ClubInfoLines("m_ClubMatchContentsObj/" + info)))
	.Concat(new[] { "m_ClubMatchMain/m_ClubGateEffect", "m_ClubMatchMemberSelect/m_ClubGate", "m_ClubMatchVSInfo/m_ClubGateEffect" }.SelectMany(gate => ClubGate(War + "/" + gate)))
	// The club balls' refill box (a prefab, made under its parent); the members to pick (rows made from its prefab in the list, a checkbox each), the four places they
	// fill in order (after the starter: 2nd to 5th), the free pick's time left; the search's cover
	// (SideCover: its two frames slid in on their tweens).
	.Concat(new[] {
		War + "/m_ClubMatchMain/m_ClubballRefill/ClubballShopPopupPrefab: MsgBoxYNBehaviour", War + "/m_ClubMatchMain/m_ClubballRefill/^m_PopupParent",
		War + "/m_ClubMatchMemberSelect/List: UIPanel UIDraggablePanel", War + "/m_ClubMatchMemberSelect/List/^m_Grid",
		War + "/m_ClubMatchMemberSelect/m_ClubMatchMemberPrefab: ClubMatchMemberListItem UICheckbox startsChecked=false",
		War + "/m_ClubMatchMemberSelect/m_SelectedMemberParent/Selected#4: ClubMatchMemberListItem m_Cooltime= UICheckbox startsChecked=false +m_Selected",
		War + "/m_ClubMatchMemberSelect/CooltimeFree/^m_CooltimeFree",
		// The war's places before a match (its two sides' orders, five each), the bonus of the weaker side, the cool-time
		// item's button (shown after a win), the deck's view (a place's team, shown once asked; a tap on its back closes it)
		// and its top panel.
		War + "/m_ClubMatchVSInfo/MyOrders/Order#5: ClubMatchOrderItem +m_MyMemberOrder", War + "/m_ClubMatchVSInfo/EnemyOrders/Order#5: ClubMatchOrderItem +m_EnemyMemberOrder",
		War + "/m_ClubMatchVSInfo/MyRevision/^m_MyRevision", War + "/m_ClubMatchVSInfo/EnemyRevision/^m_EnemyRevision",
		War + "/m_ClubMatchVSInfo/CoolTimeBtn: BoxCollider UIButtonMessage functionName=OnClickUseCooltimeItem", War + "/m_ClubMatchVSInfo/CoolTimeBtn/^m_ActiveCool",
		"!" + War + "/m_ClubMatchVSInfo/m_DeckView", War + "/m_ClubMatchVSInfo/m_DeckView/m_ParentTopInfo: SimpleComeOutBehaviour TweenPosition",
		War + "/m_ClubMatchVSInfo/m_DeckView/m_ParentTopInfo/TeamCapacity/CapacityIcon: UISprite", War + "/m_ClubMatchVSInfo/m_DeckView/m_ParentUserCards/POS_#4",
		War + "/m_ClubMatchVSInfo/m_DeckView/m_ParentCapacity/ValLabel: UILabel", War + "/m_ClubMatchVSInfo/m_DeckView/m_ParentBack/BG/{GroundUser,GroundRival}",
		War + "/m_ClubMatchVSInfo/m_DeckView/m_ParentBack: BoxCollider UIButtonActivate target=@m_ClubMainPanel/m_ClubMatchContentsObj/m_ClubMatchVSInfo/m_DeckView state=false",
		// The war's result: both sides' places, the member's points (the bonus cell apart).
		War + "/m_ClubWarVSResult/MyOrders/Order#5: ClubMatchOrderItem +m_MyMemberOrder", War + "/m_ClubWarVSResult/EnemyOrders/Order#5: ClubMatchOrderItem +m_EnemyMemberOrder",
		War + "/m_ClubWarVSResult/m_MemPointParent/BPoint/^m_MemBPoint",
		"SubScene_Club/SideCover: SideCover", "SubScene_Club/SideCover/{Top,Bot}: TweenPosition", "SubScene_Club/SideCover/Top/^topFrame", "SubScene_Club/SideCover/Bot/^botFrame",
		"SubScene_Club/SideCover/Top/topFrame/FrameLogo", "SubScene_Club/SideCover/Bot/botFrame/FrameLogo",
	}).ToArray();

	// A club gate's effect (ClubGateEffect): its door, disk, back and the three waves of sparks.
	static string[] ClubGate(string path)
	{
		return new[] { path + ": ClubGateEffect", path + "/Sparks/Spark#30: SparkEffect", path + "/m_Door: TweenScale", path + "/m_Door/EfViolet",
			path + "/m_Disk: Tween360Rotation", path + "/{m_DiskPattern,m_BackEff}: TweenAlpha", path + "/m_Back: TweenTransform", path + "/Points/Point#2: +m_BackPoints" };
	}

	// A layout line of a part under path (an inactive one keeps its '!' first).
	static string Under(string path, string line)
	{
		return line[0] == '!' ? "!" + path + "/" + line.Substring(1) : path + "/" + line;
	}
}
