// The scene table's shop screens (see Scenes.cs): the gacha, the transfer market, recall, the collection,
// the stores and packages, as their code finds them.
using System.Collections.Generic;
using System.Linq;

public static partial class UnityPlayer
{
	static readonly Dictionary<string, object> ShopValues = new Dictionary<string, object>
	{
	};

	// A gacha tab: its buttons' tween, its banner, the 1x and 10x price layouts; the rare tab also has the
	// weekend box's carousel of seven banners with their page spots.
	static readonly string[] GachaTab = {
		": TweenScale @m_BtnsTw", "m_SingleBanner: GachaBanner", "m_Gacha1: RareGacha1Layout", "m_Gacha1/m_FreeIconObj: TweenAlphaGroup @m_FreeIconTw",
		"m_CharForumBtnObj: UIButtonMessage functionName=OnClickCharForumBtn",
		"m_Gacha1/m_FreeIconObj/{Top,Bottom}", "m_Gacha10: RareGacha10Layout",
	};

	// The card reveal: each stage's tweens, the card and stone slots and rewards, the card's rarity stars
	// (children named by index).
	static readonly string[] ShowEffectParts = {
		": BoxCollider UIButtonMessage", "m_Elements: TweenScale TweenAlpha", "{m_Zodiacs,m_MidLight,m_LegendTextParent,m_LegendIconParent}: TweenScale",
		"m_SlotParent/{CardSlot,StoneSlot}: TweenAlpha TweenScale", "m_BackLight: TweenScale", "m_BackLight/BackLightBG: TweenScale", "m_StarSpread: ParticleSystem",
		"m_RarityTextParent: TweenScale TweenPosition", "m_Reward/Card: ShowEffectCard m_Effect=", "m_Reward/Stone: ShowEffectStone m_Effect=", ": @m_Effect",
		"m_Reward/Card/m_RarityStarObj/{0,1,2,3,4,5}: TweenScale", "m_Reward/Card/m_RarityStarObj/{0,1,2,3,4,5}/Bg: UISprite TweenAlpha",
		"m_Reward/Card/m_RarityStarObj/{0,1,2,3,4,5}/Eff: UISpriteAnimationInstant",
	};

	// A market slot: the card (its rarity stars by index), what the slot offers in each state (children named
	// by eTransferMarketSlotState: the price, the slot's opening, the event's count) and its hold (by
	// eTransferMarketHoldState, with the hold's time left).
	static readonly string[] MarketSlot = {
		": MenuFriendListItem +m_PlayerListItems", "m_CardInfoObj/^m_RarityStarObj: UIGrid", "m_CardInfoObj/m_RarityStarObj/{0,1,2,3,4,5}/Bg: UISprite", "m_CardInfoObj/^m_AceEffNameLabel: UILabel TweenAlpha",
		"m_CardInfoObj/{^m_LvTitleSpr,^m_CurLvLabel,^m_CardNameLabel,^m_AceEffDescLabel,^m_PowLabel,^m_TecLabel,^m_PhyLabel,^m_SpdLabel,^m_CardImgTexture,^m_SprCardBg,^m_CloverObj}",
		"m_CardInfoObj/m_CloverObj/{^m_CloverLabel,^m_CloverBySkinLabel,^m_CloverFlicker}", "m_StoneInfoObj/^m_StoneItem", "m_PvpObj/^m_PvpIcon",
		"m_PlayerInfoObj/{^m_CountryIcon,^m_RankLabel,^m_PlayerNameLabel,^m_ClubNameLabel,^m_ClubRanking,^m_SprTeamCapacity,^m_IsFriendLabel,^m_LastPlayTimeLabel}",
		"m_EtcItemInfo/{^m_EtcDesc,^m_TypeParent,^m_EtcSubDesc}", "m_ClubItemInfo/{^m_ClubItemDesc,^m_ClubItemIcon,^m_ClubSuitItemIcon,^m_ClubSuitParent}",
		"m_SkinInfoObj/{^m_SkinCardImgTexture,^m_SkinSprCardBg,^m_SkinNameLabel,^m_SkinStatNoticeLabel,^m_SkinCloverNoticeLabel}",
		"m_AdditionalInfoObj/AVAILABLE/^m_BuyCostLabel: UILabel", "m_AdditionalInfoObj/EMPTY", "m_AdditionalInfoObj/LOCK/^m_OpenCostLabel: UILabel", "m_AdditionalInfoObj/LOCK/^m_OpenSlotBtn: UIButton",
		// Each state's button.
		"m_AdditionalInfoObj/AVAILABLE/BuyBtn: UIButtonMessage functionName=OnClickBuyBtn", "m_AdditionalInfoObj/LOCK/m_OpenSlotBtn: UIButtonMessage functionName=OnClickOpenSlotBtn",
		"m_AdditionalInfoObj/AVAILABLE_EVENT/BuyBtn: UIButtonMessage functionName=OnClickEventBuyBtn", "m_AdditionalInfoObj/AVAILABLE_EVENT2/BuyBtn: UIButtonMessage functionName=OnClickEvent2BuyBtn",
		"m_AdditionalInfoObj/AVAILABLE_CLUB/BuyBtn: UIButtonMessage functionName=OnClickClubBuyBtn",
		"m_AdditionalInfoObj/AVAILABLE_EVENT/{^m_EventBuyCostLabel,^m_EventRemainCntLabel,^m_EventBossPointIcon}", "m_AdditionalInfoObj/EMPTY_EVENT",
		"m_AdditionalInfoObj/AVAILABLE_EVENT2/{^m_EventMileageBuyCostLabel,^m_EventMileageRemainCntLabel,^m_EventMileageIcon}", "m_AdditionalInfoObj/EMPTY_EVENT2/^m_EventMileageEmptyRemainCntLabel",
		"m_AdditionalInfoObj/AVAILABLE_CLUB/{^m_ClubBuyCostIcon,^m_ClubBuyCostLabel,^m_ClubRemainCntLabel}", "m_AdditionalInfoObj/EMPTY_CLUB/^m_ClubEmptyRemainCntLabel",
		"m_HoldInfoObj/HOLDABLE", "m_HoldInfoObj/EMPTY/HoldBtn: UIButtonMessage functionName=OnClickHoldBtn", "m_HoldInfoObj/HOLDING/{^m_NormalSliderTimeLabel,^m_NormalSliderTime}",
		"m_HoldInfoObj/HOLDING/UnHoldBtn: UIButtonMessage functionName=OnClickUnHoldBtn",
	};

	// A collection row: its title and reward, its characters (each dimmed or lit, with its legend mark and
	// evolution spot), its pager.
	const string Collection = "SubScene_Collection/m_CollectionPanel";
	const string ChainPopup = "MsgBoxManager/CardInfoPopup/m_CharChainPopup";
	const string Recall = "SubScene_Recall/m_MsgBoxRecall";
	static readonly string[] CollectionRow = {
		": CollectionListItem", "Characters/Char#14: CollectionListCharacter +m_Characters", "Characters/Char#14/Legend: UILocalizeSprite",
		"Characters/Char#14/m_CharImgParentObj/^m_CharImg", "Characters/Char#14/Evolution/{^m_EvolutionSpot,^m_EvolutionLabel}",
		"Characters/Char#14/m_AffectionParentObj/{^m_AffectionGauge,^m_TwAffectionGauge,^m_AffectionLabel}",
		"m_PageObj/{^m_PrevPageBtn,^m_NextPageBtn}: UIButton", "m_PageObj/^m_PageLabel",
		"m_RewardParentObj/{^m_RewardValueLabel,^m_RewardBodyTw,^m_RewardTxtTw,^m_RewardCompleteEffTw,^m_GetCheckObj}",
	};

	// The main store: a tab for each category (its decorations and its "Store" mark), and the list each tab
	// puts under m_TwContents: the packages on sale, the crystals, gold, the functions (slots, refills), the
	// extra match entries, the VIP store's rows (named by Vipstores id); the select box's goods.
	const string Store = "SubScene_MainStore/m_MsgBoxMainStore";
	static readonly string[] StoreTabs = { "Package", "Crystal", "Gold", "Function", "Match", "Dimension" };
	static readonly string[] StoreLayout = StoreTabs.Select(tab => Store + "/m_" + tab + "RadioBtn: UICheckbox startsChecked=false radioButtonRoot=@m_MsgBoxMainStore eventReceiver=@m_MsgBoxMainStore functionName=OnActivate" + tab)
		.Concat(StoreTabs.SelectMany(tab => new[] { Store + "/m_" + tab + "RadioBtn/{Deco0,Deco1}: UISprite", Store + "/m_" + tab + "RadioBtn/Store" })).Concat(new[] {
		Store + "/m_PackageListItemsPrefab: PackageListItems", Store + "/m_PackageListItemsPrefab/m_Grid/Bonus: PackageListItem_Bonus +m_Items",
		Store + "/m_PackageListItemsPrefab/m_Grid/Daily: PackageListItem_Daily +m_Items", Store + "/m_PackageListItemsPrefab/m_Grid/ThirtyDays: PackageListItem_30Days +m_Items",
		// (The 30-day pass's row counts no time left: PackageListItem_30Days never fills one.)
		"!" + Store + "/m_PackageListItemsPrefab/m_Grid/ThirtyDays/{m_RemainTimeObj,m_RemainTimeProgressBar,m_RemainTimeLabel}",
		Store + "/m_CashListItemsPrefab: CashListItems", Store + "/m_CashListItemsPrefab/Crystal#2: CashListItem +m_Items",
		Store + "/m_CashListItemsPrefab/Crystal#2/m_BonusFlashEff: FlashColorEffect m_ColorList=white,gray",
		Store + "/m_GoldListItemsPrefab: GoldListItems", Store + "/m_GoldListItemsPrefab/Gold#3: GoldListItem +m_Items",
		Store + "/m_FunctionListItemsPrefab: FunctionListItems", Store + "/m_FunctionListItemsPrefab/CardSlots: FunctionListItem_ExtendInven m_Type=CARD +m_Items",
		Store + "/m_FunctionListItemsPrefab/ItemSlots: FunctionListItem_ExtendInven m_Type=ITEM +m_Items", Store + "/m_FunctionListItemsPrefab/Stamina: FunctionListItem_Energy m_Type=ST +m_Items",
		Store + "/m_FunctionListItemsPrefab/Spirit: FunctionListItem_Energy m_Type=BP +m_Items",
		Store + "/m_MatchShopListItemsPrefab: MatchShopListItems", Store + "/m_MatchShopListItemsPrefab/m_MatchShopListItemPrefab: MatchShopListItem",
		Store + "/m_MatchShopListItemsPrefab/m_MatchShopListItemPrefab/m_BuyBtn: UIButton UIButtonMessage functionName=OnClickBuyBtn",
		Store + "/m_MatchShopListItemsPrefab/m_MatchShopListItemPrefab/m_RarityStarObj: UIGrid", Store + "/m_MatchShopListItemsPrefab/m_MatchShopListItemPrefab/m_RarityStarObj/{0,1,2,3,4}/Bg: UISprite",
		Store + "/m_VipStoreItmesPrefab: VipStoreItems", Store + "/m_VipStoreItmesPrefab/1: UIButtonMessage functionName=OnClickItem", Store + "/m_VipStoreItmesPrefab/1/{Name,Cost}: UILabel",
		Store + "/m_MsgBoxSelectItem: MsgBoxSelectItem", Store + "/m_MsgBoxSelectItem/m_ItemPrefab: VipStoreSelectItem",
		Store + "/m_MsgBoxVipStoreBuy: MsgBoxYN_VipStoreBuy m_MsgBoxSelectItem=@m_MsgBoxMainStore/m_MsgBoxSelectItem", Store + "/m_MsgBoxVipStoreNotice: MsgBoxVipStoreNotice",
		Store + "/m_MsgBoxVipStoreBuy/m_Item: VipStoreSelectItem",
		"!" + Store + "/{m_MsgBoxSelectItem,m_MsgBoxVipStoreBuy,m_MsgBoxVipStoreNotice,m_MsgBoxPurcEvent}",
		// The bonus package's and the 30-day pass's boxes: their items (the crystals rows the package names),
		// each bought with money.
		// The skin store: the characters with skins (a select box), each one's skins.
		"SubScene_SkinStore/m_SkinStore/m_MsgBoxSelectItem: MsgBoxSelectItem", "SubScene_SkinStore/m_SkinStore/m_MsgBoxSelectItem/m_ItemPrefab: VipStoreSelectItem",
		"!SubScene_SkinStore/m_SkinStore/{m_MsgBoxSkinList,m_MsgBoxSkinPackage,m_ShowEffect}", "!MsgBoxManager/CardInfoPopup/m_PerfabMsgBoxSkinList",
		"MsgBoxManager/CardInfoPopup/m_ClubWarSuitBtnObj: BoxCollider",
		"SubScene_BonusPackage/m_MsgBoxBonusPackage/Item#2: PackageItem +m_PackageItemList", "SubScene_30DaysPackage/m_MsgBox30DaysPackage/m_Item: PackageItem",
		"!SubScene_BonusPackage/m_MsgBoxBonusPackage/{m_MsgboxNotice,m_MsgBox2Btn_hub}",
	}).Concat(ShowEffectParts.Select(line => Store + "/m_ShowEffect/" + line)).ToArray();

	// A skin list box (the skin store's, or the card info popup's): three basic and seven special skins, each
	// with its card, its texts, its buy and wear buttons; its buy box and its notice.
	static IEnumerable<string> SkinList(string path)
	{
		return new[] { ": MsgBoxSkinList", "/Skin#10: SkinListContent +m_ContentList", "/Skin#10/m_FullSizeCard: FullSizeCard TweenTransform TweenPosition",
			"/Skin#10/m_FullSizeCard/m_RarityStarObj: UIGrid", "/Skin#10/{m_UniqueStarEff0,m_UniqueStarEff1}: UISpriteAnimationInstant", "/Skin#10/m_TwSpecialTexts: TweenAlphaGroup",
			"/Skin#10/m_TwDiscount: TweenAlphaGroupCustom", "/Skin#10/m_FinishedObj/Label: UILabel", "/Skin#10/m_PurchaseBtn: UIButton UIButtonMessage functionName=OnClickPurchase",
			"/Skin#10/m_PurchaseObj/{^m_PurchasePanel,^m_CrystalLabel,^m_DimensionStoneLabel,^m_PurchaseBtn}", "/Skin#10/m_PurchaseObj/m_PurchaseBtn/^m_PurchaseBtnLabel",
			"/Skin#10/m_SelectObj/^m_SelectCheckbox: UIButtonMessage functionName=OnClickSelect",
			"/Skin#10/m_SelectObj/m_SelectCheckbox/^m_SelectCheckboxActiveObj",
			"/Skin#10/m_LimitedObj/{^m_RemainTimeProgressBar,^m_RemainTimeLabel}",
			"/m_MsgBoxBuy: MsgBoxYN_SkinStoreBuy", "/m_MsgBoxNotice: MsgBoxSkinStoreNotice", "!" + path + "/{m_MsgBoxBuy,m_MsgBoxNotice}" }
			.Select(line => line[0] == '!' ? line : path + line);
	}

	static readonly string[] ShopLayout = new[] {
		// The shop's sub menu: the categories' slide-in, the list items of the cash, gold and match pages.
		// The top bar: the money and gauges, and its buttons to the stores, the market and recall.
		"MenuMain/MainTopUserInfo: TopUserInfo", "MenuMain/MainTopUserInfo/{SliderST,SliderBP}/Foreground: UISprite",
		"MenuMain/MainTopUserInfo: PlayerAssetUpdater m_GoldLabel= m_CashLabel= m_GpLabel= m_STLabel= m_BPLabel= m_DimensionStoneLabel= m_BuffObjectList=@BuffItemListObject m_UpdateGlobe= m_UpdateClubGlobe=",
		"MenuMain/MainTopUserInfo/LabelGold: @m_GoldLabel", "MenuMain/MainTopUserInfo/LabelCash: @m_CashLabel", "MenuMain/MainTopUserInfo/LabelGP: @m_GpLabel",
		"MenuMain/MainTopUserInfo/LabelST: @m_STLabel", "MenuMain/MainTopUserInfo/LabelBP: @m_BPLabel", "MenuMain/MainTopUserInfo/LabelDimensionStone: @m_DimensionStoneLabel",
		"MenuMain/MainTopUserInfo/RecallButton: UISprite UIButton tweenTarget=@MainTopUserInfo/RecallButton UIButtonMessage functionName=RecallBtnClick", "MenuMain/MainTopUserInfo/RecallButton/Label: UILabel",
		"MenuMain/m_ShopSubMenu/m_CategoryListObj: TweenScale +m_ContentTwList", "MenuMain/m_ShopSubMenu/m_GoldListItemPrefab: GoldListItem",
		"MenuMain/m_ShopSubMenu/m_CashListItemPrefab: CashListItem", "MenuMain/m_ShopSubMenu/m_CashListItemPrefab/m_BonusFlashEff: FlashColorEffect m_ColorList=white,gray", "MenuMain/m_ShopSubMenu/m_MatchShopListItemPrefab: MatchShopListItem",
		"SubScene_Gacha/m_GachaScenePanel: GachaScenePanel PlayerAssetUpdater m_BuffObjectList= m_UpdateGlobe= m_UpdateClubGlobe=", "SubScene_Gacha/m_GachaScenePanel/m_FriendTab: GachaSceneTab m_TabType=FRIEND m_SliderTime= m_SliderTimeLabel= m_BannerScorll=",
		"SubScene_Gacha/m_GachaScenePanel/m_ColorTab: GachaSceneTab m_TabType=COLOR m_BannerScorll=", "SubScene_Gacha/m_GachaScenePanel/m_RareTab/m_BannerScorll/Banner#7: GachaBanner +m_BannerList +m_ObjList",
		"SubScene_Gacha/m_GachaScenePanel/m_RareTab/Spots/Spot/Spot#7: UISprite +m_SpotOnList",
		// The card lists: a block of text for each rarity, the friend box's special cards.
		"SubScene_Gacha/m_GachaScenePanel/{m_MsgBoxCardList,m_MsgBoxFriendCardList}/{m_Content5StarObj,m_Content4StarObj,m_Content3StarObj}/{TitleLabel,ListLabel}: UILabel",
		"SubScene_Gacha/m_GachaScenePanel/{m_MsgBoxCardList,m_MsgBoxFriendCardList}/{m_Content5StarObj,m_Content4StarObj,m_Content3StarObj}/Bg: UISprite",
		"SubScene_Gacha/m_GachaScenePanel/m_MsgBoxFriendCardList/m_ContentSpecialObj: FlashColorEffect m_ColorList=white,gray", "SubScene_Gacha/m_GachaScenePanel/m_MsgBoxFriendCardList/m_ContentSpecialObj/TitleLabel: UILabel",
		"SubScene_Gacha/m_GachaScenePanel/m_MsgBoxFriendCardList/m_ContentSpecialObj/Chars",
		"!SubScene_Gacha/m_GachaScenePanel/{m_MsgBoxCardList,m_MsgBoxFriendCardList,m_MsgBoxYNWarnMileage}",
		// The transfer market: its three markets' tabs, the slots, the reloads' count (three icons), the week's info box.
		"SubScene_TransferMarket/m_TransferMarketPanel: TweenPosition SimpleComeOutBehaviour>m_ComeOutObjList",
		"SubScene_TransferMarket/m_TransferMarketPanel/{m_NormalScoutRadioBtn,m_EventScoutRadioBtn,m_Event2ScoutRadioBtn}: UICheckbox startsChecked=false radioButtonRoot=@m_TransferMarketPanel",
		"SubScene_TransferMarket/m_TransferMarketPanel/m_TransferMarketRefresh/Icon#3: UISprite +m_CntIconObjList",
		"SubScene_TransferMarket/m_TransferMarketPanel/m_TransferMarketRefresh/^m_RefreshBtn: BoxCollider UIButtonMessage functionName=OnClickRefreshBtn", "SubScene_TransferMarket/m_TransferMarketPanel/m_TransferMarketRefresh/m_RefreshBtn/Label: UILabel",
		"SubScene_TransferMarket/m_TransferMarketPanel/m_MsgBoxScoutInfo/Weekly#3: +m_TextObjs1", "SubScene_TransferMarket/m_TransferMarketPanel/m_MsgBoxScoutInfo/Manager#3: +m_TextObjs2",
		"SubScene_TransferMarket/m_TransferMarketPanel/m_MsgBoxScoutInfo/{Weekly,Manager}#3/Label: UILabel",
		"!SubScene_TransferMarket/m_TransferMarketPanel/{m_MsgBoxScoutInfo,m_StonePopup}",
		// The collection: a tab for each element and the spirit stones, the rows, the stone sets (a line each
		// of ItemCollections, four stones a grade); the chain items of the card info popup's story tab.
		Collection + ": TweenPosition SimpleComeOutBehaviour>m_ComeOutObjList", Collection + "/m_ScrollPanel: UIPanel",
		Collection + "/{m_FireRadioBtn,m_WindRadioBtn,m_ElectricRadioBtn,m_LightRadioBtn,m_DarknessRadioBtn,m_SpecialRadioBtn,m_SpiritStoneRadioBtn}: UICheckbox startsChecked=false radioButtonRoot=@m_CollectionPanel",
		Collection + "/{m_ItemGridCommon,m_ItemGridRare,m_ItemGridUnique}/0: ItemCollectionSet", Collection + "/{m_ItemGridCommon,m_ItemGridRare,m_ItemGridUnique}/0/Stones: UIGrid",
		Collection + "/{m_ItemGridCommon,m_ItemGridRare,m_ItemGridUnique}/0/Stones/Stone#4: ItemColInfo +m_ItemColInfos", "!" + Collection + "/{m_CollectionPopup,m_StoneCollectionPopup}",
		"MsgBoxManager/CardInfoPopup/Contents/m_StoryContentObj/{^m_SexPropertyObj,^m_TeamPropertyObj,^m_SkinPropertyObj}/IconSprite: UISprite",
		"MsgBoxManager/CardInfoPopup/Contents/m_StoryContentObj/{^m_SexPropertyObj,^m_TeamPropertyObj,^m_SkinPropertyObj}/TextLabel: UILabel",
		"MsgBoxManager/CardInfoPopup/Contents/m_StoryContentObj/{^m_StoryScrollPanel,^m_AcquisitionRouteLabel}", "MsgBoxManager/CardInfoPopup/Contents/m_StoryContentObj/m_StoryScrollPanel/^m_StoryLabel",
		"MsgBoxManager/CardInfoPopup/Contents/m_StoryContentObj/Chain#4: ChainItem +m_ChainItems m_CharChainPopup=@CardInfoPopup/m_CharChainPopup",
		// A chain mission's box: its effect, the main character and the partners (each lit when held), the start button.
		ChainPopup + ": CharChainPopupBehaviour", ChainPopup + "/m_TopLabel: TweenAlpha", ChainPopup + "/m_TopEffectIcon: TweenScale",
		ChainPopup + "/m_FriendsGrid/Friend#5: +m_FriendsObj",
		ChainPopup + "/m_StartBtnPanel: BoxCollider UIButtonMessage functionName=OnClickStartBtn", "!" + ChainPopup + "/m_CharChainConfirmPopup: CharChainConfirmPopup",
		// Recall: the start (the week's recalled characters, the one picked with its forms), the box for a
		// recall refused, the preview (its forms before and after, a card count each) and its result; the
		// rewards' select box, the buy box, the cards' details.
		Recall + "/m_RecallStartObj/{^m_RecallStartCharNameLabel,^m_RecallStartRemainTimeProgressBar,^m_RecallStartRemainTimeLabel,^m_RecallStartCharImgsPanel,^m_RecallStartRecallableListCharImgsGrid}",
		Recall + "/m_RecallStartObj/{^m_RecallStartSelectCheckTr,^m_RecallStartRecallableNotice,^m_RecallStartRecalledNotice,^m_RecallStartSelectBtnLabel,^m_RecallStartPrevBtn,^m_RecallStartNextBtn}",
		Recall + "/m_RecallStartObj/m_RecallStartCharImgsPanel/^m_RecallStartCharImgsGrid", Recall + "/m_RecallStartObj/m_RecallStartCharImgsPanel/m_RecallStartCharImgsGrid/{0,1,2,3}/Img: UISprite +m_RecallStartCharImgs",
		Recall + "/m_RecallStartObj/m_RecallStartRecallableListCharImgsGrid/{0,1,2,3,4}: UIButtonMessage functionName=OnClickRecallableChar",
		Recall + "/m_RecallStartObj/m_RecallStartRecallableListCharImgsGrid/{0,1,2,3,4}/Img: UISprite +m_RecallStartRecallableListCharImgs",
		Recall + "/m_NoticeObj/^m_NoticeLabel", Recall + "/m_MsgBoxBuyObj/^m_MsgBoxBuyCharImg", Recall + "/m_RecallPreviewObj/{^m_RecallPreviewPartObj,^m_RecallResultPartObj}",
		Recall + "/m_RecallPreviewObj/m_RecallPreviewPartObj/{^m_RecallPreviewNoticeLabel,^m_RecallPreviewBeforeNameLabel,^m_RecallPreviewBeforeCharSlotGrid,^m_RecallPreviewAfterNameLabel,^m_RecallPreviewAfterCharSlotGrid,^m_RecallPreviewChangeBtn}",
		Recall + "/m_RecallPreviewObj/m_RecallPreviewPartObj/m_RecallPreviewBeforeCharSlotGrid/Before#4: RecallCharSlot +m_RecallPreviewBeforeCharSlots",
		Recall + "/m_RecallPreviewObj/m_RecallPreviewPartObj/m_RecallPreviewAfterCharSlotGrid/After#4: RecallCharSlot +m_RecallPreviewAfterCharSlots",
		Recall + "/m_RecallPreviewObj/m_RecallResultPartObj/^m_RecallResultNoticeLabel",
		Recall + "/m_MsgBoxSelectItem: MsgBoxSelectItem", Recall + "/m_MsgBoxSelectItem/m_ItemPrefab: VipStoreSelectItem", Recall + "/m_MsgBoxDetailInfo/m_RecallCharContentPrefab: RecallCharContent",
		"!" + Recall + "/{m_MsgBoxBuyObj,m_MsgBoxDetailInfo,m_MsgBoxRecallNoticeObj,m_MsgBoxSelectItem}",
		// The recall's buttons in its states and boxes.
		Recall + "/m_RecallStartObj/m_RecallStartPrevBtn: UIButtonMessage functionName=OnClickPrevBtn", Recall + "/m_RecallStartObj/m_RecallStartNextBtn: UIButtonMessage functionName=OnClickNextBtn",
		Recall + "/m_RecallStartObj/SelectBtn: UIButtonMessage functionName=OnClickSelectBtn", Recall + "/m_NoticeObj/CloseBtn: UIButtonMessage functionName=OnClickNoticeCloseBtn",
		Recall + "/m_RecallPreviewObj/m_RecallPreviewPartObj/m_RecallPreviewChangeBtn: UIButtonMessage functionName=OnClickChangeBtn",
		Recall + "/m_RecallPreviewObj/m_RecallPreviewPartObj/SelectRewardBtn: UIButtonMessage functionName=OnClickSelectRewardBtn",
		Recall + "/m_RecallPreviewObj/m_RecallPreviewPartObj/DetailInfoBtn: UIButtonMessage functionName=OnClickDetailInfoBtn",
		Recall + "/m_RecallPreviewObj/m_RecallResultPartObj/ConfirmBtn: UIButtonMessage functionName=OnClickResultConfirmBtn",
		Recall + "/m_MsgBoxBuyObj/YBtn: UIButtonMessage functionName=OnClickMsgBoxBuyYesBtn", Recall + "/m_MsgBoxBuyObj/NBtn: UIButtonMessage functionName=OnClickMsgBoxBuyCloseBtn",
		Recall + "/m_MsgBoxRecallNoticeObj/CloseBtn: UIButtonMessage functionName=OnClickMsgBoxRecallNoticeCloseBtn", Recall + "/m_BackBtnObj: UIButtonMessage functionName=OnClickBackBtn",
		Recall + "/m_TwSticker: UIButtonMessage functionName=OnClickSticker",
	}.Concat(new[] { "/m_MainCharObj", "/m_FriendsGrid/Friend#5" }.SelectMany(slot => new[] { "/{Eff,NotGetLabel}", "/CharImg: UISprite", "/Cover: TweenAlpha" }.Select(part => ChainPopup + slot + part)))
	.Concat(SkinList("SubScene_SkinStore/m_SkinStore/m_MsgBoxSkinList")).Concat(SkinList("MsgBoxManager/CardInfoPopup/m_PerfabMsgBoxSkinList"))
	.Concat(CollectionRow.Select(line => Collection + "/m_CollectionListItemPrefab" + (line[0] == ':' ? line : "/" + line)))
	.Concat(new[] { "m_CardContent1", "m_CardContent2" }.Select(card => "SubScene_TransferMarket/m_TransferMarketPanel/m_MsgBoxScoutInfo/" + card)
		.SelectMany(card => new[] { card + ": CardListUIContent" }.Concat(CardsSlot(card))))
	.Concat(MarketSlot.Select(line => "SubScene_TransferMarket/m_TransferMarketPanel/m_DragPanel/Slot#10" + (line[0] == ':' ? line : "/" + line)))
	.Concat(new[] { "m_RareTab", "m_ColorTab", "m_FriendTab" }.SelectMany(tab => GachaTab.Select(line => "SubScene_Gacha/m_GachaScenePanel/" + tab + "/" + line)))
	.Concat(ShowEffectParts.Select(line => "SubScene_Gacha/m_GachaScenePanel/m_ShowEffect/" + line)).ToArray();
}
