// The scene table's match screens (see Scenes.cs): the BATTLE page's content buttons and game lists on
// the main page, and the match info, team preview and match forum the lists open.
using System.Collections.Generic;

public static partial class UnityPlayer
{
	static readonly Dictionary<string, object> MatchesValues = new Dictionary<string, object>
	{
		{ "MenuMain.leftMenus", new With("MainMenus", "TweenPosition") },
		{ "MenuMain.subContentsMenuBg", new With("SubContentsMenuBackground", "TweenPosition") },
		{ "MenuMain.eventBanner", new With("EventBanner", "TweenPosition") },
		{ "MenuMain.MainTopUserInfo", new With("TweenPosition") },
		{ "SubScene_MatchInfo.m_MainMatchInfo", new With("MainMatchInfo") },
	};

	static readonly string[] MatchesLayout = {
		// The BATTLE page's content buttons: copies of one prefab, the group of each content shown.
		"MenuMain/gameContents: TweenPosition",
		"MenuMain/gameContents/contentPrefab: MenuContent UIDragPanelContents",
		"MenuMain/gameContents/contentPrefab/UnLockGroup: +UnlockGroup",
		"MenuMain/gameContents/contentPrefab/UnLockGroup/Group{NORMAL,SPECIAL,ALLSTAR}/{Lock,UnLock}",
		"MenuMain/gameContents/contentPrefab/UnLockGroup/GroupCOLOSSEUM/{Lock,UnLock}",
		"MenuMain/gameContents/contentPrefab/UnLockGroup/GroupCOLOSSEUM: MatchButtonInfoCOLOSSEUM",
		"MenuMain/gameContents/contentPrefab/UnLockGroup/GroupPVP/{Lock,UnLock}",
		"MenuMain/gameContents/contentPrefab/UnLockGroup/GroupNORMAL: MatchButtonInfoNORMAL",

		// The story list (GameListNORMAL): its chapter rows in a list panel, the three matches of a chapter.
		"!MenuMain/gameList/NORMAL: GameListNORMAL",
		"MenuMain/gameList/NORMAL/GameListInfoObject: GameListInfo TweenPosition",
		"MenuMain/gameList/NORMAL/GameListInfoObject/NORMAL: MatchButtonInfoNORMAL m_IsGameListInfo=true",
		"MenuMain/gameList/NORMAL/GameListInfoObject/NORMAL/m_ParentGameListInfoCtrls/{NORMAL,CHALLENGE,HELL}",
		"MenuMain/gameList/NORMAL/GameListInfoObject/NORMAL/m_arModeRadioBtns0: UICheckbox startsChecked=false",
		"MenuMain/gameList/NORMAL/GameListInfoObject/NORMAL/m_arModeRadioBtns1: UICheckbox startsChecked=false",
		"MenuMain/gameList/NORMAL/GameListInfoObject/NORMAL/m_arModeRadioBtns2: UICheckbox startsChecked=false",
		"MenuMain/gameList/NORMAL/GameListInfoObject/NORMAL/m_arModeRadioBtns#3/BackgroundCtrls",
		"MenuMain/gameList/NORMAL/DragPanel: +PanelObject",
		"MenuMain/gameList/NORMAL/DragPanel/Grid: UIGrid arrangement=Vertical cellHeight=100",
		"MenuMain/gameList/NORMAL/DragPanel/ChapterItem: MenuChapterListItem TweenPosition +ItemPrefab",
		// (A button on a line of its own: a script's line fills its empty references, the button's target too.)
		"MenuMain/gameList/NORMAL/DragPanel/ChapterItem: UIButtonMessage functionName=ItemClick",
		"MenuMain/gameList/NORMAL/DragPanel/ChapterItem/{LabelName,CntLabel}: UILabel",
		"MenuMain/gameList/NORMAL/DragPanel/ChapterItem/LabelRemainTime: UILabel CSwitchOnOff2",
		"MenuMain/gameList/NORMAL/DragPanel/ChapterItem/EventMileage/Background/Background: UISprite",
		"MenuMain/gameList/NORMAL/DragPanel/ChapterItem/{SprStory,SprStory_dis,CntComplete,DoubleDrop,DoubleExp,DoubleGold}",
		"MenuMain/gameList/NORMAL/DragPanel/ChapterItem/CntSpr: UISprite",
		"MenuMain/gameList/NORMAL/DragPanel/ChapterItem/m_ParentStatus/NORMAL/{NORMAL,CHALLENGE,HELL}/{SprNew,SprLeague}",
		"MenuMain/gameList/NORMAL/DragPanel/ChapterItem/m_ParentStatus/NORMAL/{NORMAL,CHALLENGE,HELL}/LabelType: UILabel",
		"MenuMain/gameList/NORMAL/DragPanel/ChapterItem/m_ParentStatus/NORMAL/{NORMAL,CHALLENGE,HELL}/FREE/MissionCntLabel: UILabel TweenAlpha",
		"MenuMain/gameList/NORMAL/DragPanel/ChapterItem/m_ParentStatus/NORMAL/HELL/SprEFFEyeParent/SprEFFEye: UISprite UIPauseSpriteAnimation",
		"MenuMain/gameList/NORMAL/m_ParentGroupMatch/NormalMatchInfo/{Free,Normal}/LabelDesc: UILabel",
		"MenuMain/gameList/NORMAL/m_ParentGroupMatch/NormalMatchInfo/Normal/BtnRank/LabelRank: UILabel",
		"MenuMain/gameList/NORMAL/m_ParentGroupMatch/NormalMatchInfo/Normal/WinReward/Type/Type{0,1,2,4,5,6,7,8}",
		"MenuMain/gameList/NORMAL/m_ParentGroupMatch/NormalMatchInfo/Normal/WinReward/Type/Type3/Card: UISprite",
		"MenuMain/gameList/NORMAL/m_ParentGroupMatch/ListPanel/Grid/MatchListItem#3: MenuMatchListItem",
		"MenuMain/gameList/NORMAL/m_ParentGroupMatch/ListPanel/Grid/MatchListItem#3: UIButtonMessage functionName=ItemClick",
		"MenuMain/gameList/NORMAL/m_ParentGroupMatch/ListPanel/Grid/MatchListItem#3/LabelName: UILabel",
		// A new league (or quest) opening: the hill, the chapter bar turning, its fragments.
		"MenuMain/LeagueOpenEffectPrefab: LeagueOpenEffect",
		"MenuMain/LeagueOpenEffectPrefab/m_ListTweenEffectHill: CListTween#1",
		"MenuMain/LeagueOpenEffectPrefab/m_ListTWeenScaleChapter: CListTween#1 CCameraShake2",
		"MenuMain/LeagueOpenEffectPrefab/m_SprChapterItemIcon: CCameraShake2 TweenScale enabled=false",
		"MenuMain/LeagueOpenEffectPrefab/{m_SprChapterItemIcon2,m_SprChapterFlash2}: TweenAlpha",
		"MenuMain/LeagueOpenEffectPrefab/m_StarSpread: ParticleSystem",
		"MenuMain/LeagueOpenEffectPrefab/m_GroupFragments/Fragment: UISprite TweenScale +m_TwScaleFragment",
		// The match info (sub-scene matchinfo): title by chapter type, drops, the start panel by chapter type.
		"SubScene_MatchInfo/m_MainMatchInfo/ParentTitleMatchType/{HELL,NORMAL,FREE,COLOSSEUM,LEAGUE,ARENA,CLUB}",
		"SubScene_MatchInfo/m_MainMatchInfo/ParentTitleMatchType/SPECIAL/{DAILY,EVENT,BOSS,RIVAL,LIMIT,EXP,SPECIAL,QUEST}",
		"SubScene_MatchInfo/m_MainMatchInfo/ParentTitleMatchType/COLOSSEUMEXT/Rank: UISprite",
		"SubScene_MatchInfo/m_MainMatchInfo/ParentRestrictMatch/ParentInfo/Label: UILabel",
		"SubScene_MatchInfo/m_MainMatchInfo/ParentRestrictMatch/ParentInfo/{SprOver,SprUnder}: UISprite",
		"SubScene_MatchInfo/m_MainMatchInfo/PanelDrag/Grid: UIGrid cellWidth=100",
		"SubScene_MatchInfo/m_MainMatchInfo/PanelDrag/DropItem: MainMatchInfoDropItem +ItemPrefab",
		"!SubScene_MatchInfo/m_MainMatchInfo/PopupStoryEvent",
		"SubScene_MatchInfo/m_MainMatchInfo/MatchForumBtnObject: UIButtonMessage functionName=MatchForumButtonClick",
		"SubScene_MatchInfo/m_MainMatchInfo/StoryBtnObject: UIButtonMessage functionName=StoryButtonClick",
		"SubScene_MatchInfo/m_MainMatchInfo/HomeBtnObject: UIButtonMessage functionName=HomeButtonClick",
		"SubScene_MatchInfo/m_MainMatchInfo/BtnBack: UIButtonMessage functionName=AppBackButtonClick",
		"SubScene_MatchInfo/m_MainMatchInfo/ParentBattleInfo/NORMAL: MatchInfoBattleNORMAL",
		"SubScene_MatchInfo/m_MainMatchInfo/ParentBattleInfo/FREE: MatchInfoBattleFREE",
		"SubScene_MatchInfo/m_MainMatchInfo/ParentBattleInfo/FREE/ParentStars/Star#3",
		"SubScene_MatchInfo/m_MainMatchInfo/ParentBattleInfo/FREE/BtnAllReceive: UIButtonMessage functionName=AllReceiveBtnClick",
		"SubScene_MatchInfo/m_MainMatchInfo/ParentBattleInfo/{NORMAL,FREE}/m_ParentSTNormal: UIPanel TweenAlpha",
		"SubScene_MatchInfo/m_MainMatchInfo/ParentBattleInfo/{NORMAL,FREE}/m_ParentSTDec: TweenAlpha",
		"SubScene_MatchInfo/m_MainMatchInfo/ParentBattleInfo/{NORMAL,FREE}/BattleGoBtnObject: UIButtonMessage functionName=BattleGoButtonClick",
	};
}
