// The scene table's missions, rewards, events, tutorials, options and guide (see Scenes.cs): the sponsor
// screen (sub-scene "sponsor"), the reward box, the options and the game guide of the main scene.
using System.Collections.Generic;

public static partial class UnityPlayer
{
	static readonly Dictionary<string, object> MissionsValues = new Dictionary<string, object>
	{
		{ "MenuMain.m_OptionInfoPopup m_GameGuidePopup", Inactive },
	};

	static readonly string[] MissionsLayout = {
		// The sponsor screen: the mission popup (its logos: daily, season, challenge; its list of missions,
		// a row each) over the sponsor list to choose the season sponsor from.
		"!SubScene_Sponsor/m_SponsorMissionUI/m_MissionPopup: SponsorMissionPopup",
		"SubScene_Sponsor/m_SponsorMissionUI/m_MissionPopup/Logo{Daily,Season,Challenge}: SponsorLogo +m_LogoList",
		"SubScene_Sponsor/m_SponsorMissionUI/m_MissionPopup/m_ScrollParent: SMissionItemList CMissionItemList UIPanel UIDraggablePanel2>ItemListPanel",
		"SubScene_Sponsor/m_SponsorMissionUI/m_MissionPopup/m_ScrollParent/ItemPrefab: CMissionListItem",
		// Its buttons: all rewards, the sponsor list, close, the free crystals' offer wall.
		"SubScene_Sponsor/m_SponsorMissionUI/m_MissionPopup/BtnAllReceive: UIButtonMessage functionName=AllReceiveBtnClick",
		"SubScene_Sponsor/m_SponsorMissionUI/m_MissionPopup/BtnChange: UIButtonMessage functionName=ChangeBtnClick",
		"SubScene_Sponsor/m_SponsorMissionUI/m_MissionPopup/BtnClose: UIButtonMessage functionName=CloseBtnClick",
		"SubScene_Sponsor/m_SponsorMissionUI/m_MissionPopup/m_BtnFreeCry: UIButtonMessage functionName=FreeCrystalBtnClick",
		"!SubScene_Sponsor/m_SponsorMissionUI/m_ChangePopup: SponsorChangePopup",
		"SubScene_Sponsor/m_SponsorMissionUI/m_ChangePopup/Sponsor#3: SponsorListItem +m_SponsorItemList",
		"SubScene_Sponsor/m_SponsorMissionUI/m_ChangePopup/Sponsor#3/{Normal,Select}/LabelName: UILabel",
		"SubScene_Sponsor/m_SponsorMissionUI/m_ChangePopup/Sponsor#3/Logo: UISprite UIAtlas>mAtlas",
		// The reward box: its star effect, notice bar, and a row for each reward, showing the child named
		// after the reward's kind.
		"MsgBoxManager/MsgBoxReward/m_BackStar: ParticleSystem",
		"MsgBoxManager/MsgBoxReward/m_NoticeBar: TweenPosition TweenAlpha",
		"MsgBoxManager/MsgBoxReward/m_Grid/Reward#3: RewardListItem +m_RewardListItems",
		"MsgBoxManager/MsgBoxReward/m_Grid/Reward#3/m_ContentObj/GOLD: GOLDRewardBehaviour",
		"MsgBoxManager/MsgBoxReward/m_Grid/Reward#3/m_ContentObj/CASH: CRYRewardBehaviour",
		"MsgBoxManager/MsgBoxReward/m_Grid/Reward#3/m_ContentObj/FP: FPRewardBehaviour",
		"MsgBoxManager/MsgBoxReward/m_Grid/Reward#3/m_ContentObj/GP: GPRewardBehaviour",
		// The login's notices: the return event's fourteen days, the new player's gifts and the ranks'
		// rewards (each showing the child named after its reward's kind); the buffs running (a child for
		// each kind of buff), their box; the notices' banner.
		"MenuMain/m_QuietDailyEventPopup/arQuietDailyEventItems#14: QuietDailyEventItem",
		"MenuMain/m_QuietDailyEventPopup/arQuietDailyEventItems#14/SprType: UIAtlas>mAtlas",
		"MenuMain/m_QuietDailyEventPopup/m_ParentBottom: TweenPosition",
		"MenuMain/m_NewuserRewardNoticePopup/Item#4: NewuserRewardNoticeItem +m_NoticeItems",
		"MenuMain/m_RankupRewardNoticePopup/Item#4: RankupRewardNoticeItem +m_NoticeItems",
		"MenuMain/{m_NewuserRewardNoticePopup,m_RankupRewardNoticePopup}/Item#4/m_TypeParent/{GOLD,CASH,GP,BUFFEXP,BUFFGOLD}",
		"MenuMain/BuffItemListObject: CMainBuffItemList",
		"MenuMain/BuffItemListObject/arBuffItem#4: MainBuffItem",
		"MenuMain/BuffItemListObject/arBuffItem#4/ParentType/{1,2}",
		"MsgBoxManager/MsgBoxBuffPopup/ParentTopType/{1,2}",
		"MenuMain/eventBanner/LabelNotice: TweenAlpha",
		// The league button the beginner's arrow points at, on the home page.
		"MenuMain/background/m_Grid/1/MainPageCtrls/BtnDirectLeague",
		// The options: the popup hides itself when it has moved away; its switches (ItemList0..6), the
		// languages and the servers each a radio group of checkboxes whose clicks tell the popup; the
		// chat's broken-link notice that a return to the login resets.
		"MenuMain/m_OptionInfoPopup: OptionInfoPopup m_Parent=@m_OptionInfoPopup",
		"MenuMain/m_OptionInfoPopup/m_TwPosPopup/LabelVersion: UILabel", "MenuMain/m_OptionInfoPopup/m_BtnLogout: UIButtonMessage functionName=LogoutBtnClick",
		"MenuMain/m_OptionInfoPopup/Langs/^LangItemList#7/LangCheck: UICheckbox startsChecked=false radioButtonRoot=@m_OptionInfoPopup/Langs UIButtonMessage functionName=OnActivateLang",
		"MenuMain/m_OptionInfoPopup/Langs/^LangItemList#7/LangCheck/Label: UILabel",
		"MenuMain/m_OptionInfoPopup/Servers/^ServerList#6/ServerCheck: UICheckbox startsChecked=false radioButtonRoot=@m_OptionInfoPopup/Servers UIButtonMessage functionName=OnActivateServer",
		"MenuMain/m_OptionInfoPopup/Servers/^ServerList#6/ServerCheck/Label: UILabel",
		"MenuMain/ChatServerBroken: TweenAlphaGroup",
		// The game guide: its menu's buttons (named after their categories), the pages' pieces are prefabs.
		"MenuMain/m_GameGuidePopup/ParentMenu/{10001,10002}: UIButtonMessage functionName=MenuBtnClick",
		// The page arrows, on the pages (the popup shows each only when there's a page that way).
		"MenuMain/m_GameGuidePopup/ParentGuide/^ParentPrevBtn: UIButtonMessage functionName=PrevPageBtnClick",
		"MenuMain/m_GameGuidePopup/ParentGuide/^ParentNextBtn: UIButtonMessage functionName=NextPageBtnClick",
		// A page's info (GG_INFO), shown over the page on demand, its pieces in it.
		"MenuMain/m_GameGuidePopup/ParentGuideInfo/^ParentGuideInfoObjects", "!MenuMain/m_GameGuidePopup/ParentGuideInfo",
	};
}
