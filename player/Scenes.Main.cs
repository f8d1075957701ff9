// The scene table's main scene (see Scenes.cs): the main page and its boxes.
using System.Collections.Generic;

public static partial class UnityPlayer
{
	static readonly Dictionary<string, object> MainValues = new Dictionary<string, object>
	{
		{ "MenuMain.background", new With("MainBackground", "UIDraggablePanel") },
		{ "MenuMain.pageObj", new With("MainPage") },
		{ "MenuMain.centerMenus", new With("MainMenus", "TweenPosition") },
		{ "MenuMain.gameContents", new With("MenuContents") },
		{ "MenuMain.m_MatchRankingPopup m_DailyEventPopup m_QuietDailyEventPopup m_NewuserRewardNoticePopup m_RankupRewardNoticePopup", Inactive },
		{ "MsgBoxManager.*", Inactive },
	};

	static readonly string[] MainLayout = {
		// The anchor the full screens load under: the tutorial's overlay goes there too (its first active UIAnchor),
		// where its steps find the card bag (SubScene_CardManage).
		"MenuMain/AnchorTrans: UIAnchor",
		// The gift box's picture plays its animation while a box can be opened.
		"MenuMain/GiftBox/m_Background: UISprite UISpriteAnimation",
		// The packages on sale take turns, a spot each (six kinds) under their index.
		"MenuMain/PackageNotice/m_IndexGrid/Spot#6: +m_IndexSpots",
		// The pages the background scrolls between, named by page number (eMAINPAGE: BATTLE, MAIN, MANAGE).
		"MenuMain/background/m_Grid/{0,1,2}: UIDragPanelContents +m_ContentObjs",
		"MenuMain/m_ShopSubMenu/{m_CashList,m_TitleBar,m_MatchShopTitleBar}: TweenPosition",
		// The shop's page holds its list: closed, the page goes with the items listed.
		"MenuMain/m_ShopSubMenu/m_BuyCashPageObj/^m_CashList/^m_BuyCashPageListPanel/^m_BuyCashPageGrid",
		// The daily login calendar's 28 days.
		"MenuMain/m_DailyEventPopup/m_ParentList/DailyEventItem#28: DailyEventItem",
		"MenuMain/m_DailyEventPopup/m_ParentBottom: TweenPosition",
	};
}
