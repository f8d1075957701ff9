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

	static readonly string[] ShopLayout = new[] {
		// The shop's sub menu: the categories' slide-in, the list items of the cash, gold and match pages.
		// The top bar: the money and gauges, and its buttons to the stores, the market and recall.
		"MenuMain/MainTopUserInfo: TopUserInfo", "MenuMain/MainTopUserInfo/{SliderST,SliderBP}/Foreground: UISprite",
		"MenuMain/MainTopUserInfo: PlayerAssetUpdater m_GoldLabel= m_CashLabel= m_GpLabel= m_STLabel= m_BPLabel= m_DimensionStoneLabel= m_BuffObjectList= m_UpdateGlobe= m_UpdateClubGlobe=",
		"MenuMain/MainTopUserInfo/LabelGold: @m_GoldLabel", "MenuMain/MainTopUserInfo/LabelCash: @m_CashLabel", "MenuMain/MainTopUserInfo/LabelGP: @m_GpLabel",
		"MenuMain/MainTopUserInfo/LabelST: @m_STLabel", "MenuMain/MainTopUserInfo/LabelBP: @m_BPLabel", "MenuMain/MainTopUserInfo/LabelDimensionStone: @m_DimensionStoneLabel",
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
	}.Concat(new[] { "m_RareTab", "m_ColorTab", "m_FriendTab" }.SelectMany(tab => GachaTab.Select(line => "SubScene_Gacha/m_GachaScenePanel/" + tab + "/" + line)))
	.Concat(ShowEffectParts.Select(line => "SubScene_Gacha/m_GachaScenePanel/m_ShowEffect/" + line)).ToArray();
}
