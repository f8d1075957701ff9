// The scene table's card screens (see Scenes.cs): the card management menu of the main page, the card
// management sub-scene (formation, enchant, evolution and sell tabs over one card list), the card info
// popup, the spirit stone screen and the manager screens.
using System.Collections.Generic;
using System.Linq;

public static partial class UnityPlayer
{
	/// <summary>
	/// Values keyed by an object's path and field, joined with a dot; here the main menu's
	/// m_CardManageSubMenu field gets Inactive. The collection initializer adds each pair with
	/// Dictionary.Add, so a key listed twice throws when the type is initialized.
	/// </summary>
	static readonly Dictionary<string, object> CardsValues = new Dictionary<string, object>
	{
		{ "MenuMain.m_CardManageSubMenu", Inactive },
	};

	// What a card's slot (CardListUIContent and its kinds) finds under it.
	static IEnumerable<string> CardsSlot(string path)
	{
		// Builds seven lines for one card slot at path. Six join path, a slash and a relative
		// line: for path "X/Card0" this gives "X/Card0/m_DeployLabelObj: UILabel". The seventh
		// puts "!" ahead of the whole path and lists five of the slot's children in braces,
		// m_IsNewObj among them though no line above names it. CardsListCard and CardsTeamSlot put
		// their own root line ahead of these seven.
		return new[] { "m_SelectNumObj/Label: UILabel", "m_CostOverObj/ValueLabel: UILabel", "m_NoticeSpecializePointObj/Label: UILabel",
			"m_DeployLabelObj: UILabel", "m_ParentWeatherImmunity/SprEffect: TweenAlpha", "m_TextLabelFlicker: TweenAlpha>m_Tweener enabled=false" }.Select(line => path + "/" + line)
			.Concat(new[] { "!" + path + "/{m_SelectNumObj,m_CostOverObj,m_NoticeSpecializePointObj,m_DeployLabelObj,m_IsNewObj}" });
	}

	// A card of a card list: a tap and a long press go to its list.
	static IEnumerable<string> CardsListCard(string path)
	{
		// Eight lines for one card of a list. The first is its root line: the CardListUIContent is
		// gathered into m_CardContentList, a tap is sent as OnClickContent and a long press as
		// OnLongPressContent. CardsSlot's seven lines for the same path follow it.
		return new[] { path + ": CardListUIContent>m_CardContentList UIButtonMessage functionName=OnClickContent UIButtonMessageForLongPress functionName=OnLongPressContent" }.Concat(CardsSlot(path));
	}

	// A card or stone list's buttons: its pages and its sort (the options named by the sort's categories, as the list reads them,
	// each with its mark).
	static IEnumerable<string> CardsListButtons(string path, string sorts)
	{
		// Seven lines for a list's page and sort buttons. Each is made by appending the relative
		// line to path directly, since every one starts with a slash, so path must not end in one.
		// The sorts text is pasted into braces twice, once for the option buttons and once for
		// their OnCtrls children. It is written like the other braced lists here, commas with no
		// spaces: "ELEMENT,LV,GRADE,VALUE,GET,ZODIAC" gives six option buttons and six OnCtrls.
		return new[] { "/m_PrevBtn: UIButtonMessage functionName=OnClickPrevBtn", "/m_NextBtn: UIButtonMessage functionName=OnClickNextBtn",
			"/m_SortCategoryBtn: UIButtonMessage functionName=OnClickSortCategoryBtn", "/m_SortTypeBtn: UIButtonMessage functionName=OnClickSortTypeBtn",
			"/m_SortOptionListObj/ListBox/{" + sorts + "}: UIButtonMessage functionName=OnClickSortOptionBtn", "/m_SortOptionListObj/ListBox/{" + sorts + "}/OnCtrls",
			"/m_SortOptionListObj/ListBox/CloseBtn: UIButtonMessage functionName=OnClickSortOptionCloseBtn" }.Select(line => path + line);
	}
	/// <summary>
	/// The fourteen sort categories of a card list, which CardsCardList passes to CardsListButtons.
	/// CardsCardList also spells out the same fourteen names in its label line. A category added or
	/// renamed here has to be changed there too, or an option button and its label stop matching.
	/// </summary>
	const string CardsSorts = "FAVORITE,GET,ELEMENT,LV,POW,TEC,PHY,SPD,COST,RARITY,ROLE,SPECIAL,CLOVER,SUIT";
	// A card list's prime filter: its box's opener and buttons (named by ePrimeFilterCategory, as the list reads them).
	static readonly string[] CardsPrimeFilter = { "/m_OpenPrimeFilterBtn: UIButtonMessage functionName=OnClickOpenPrimeFilterBtn",
		"/m_ComeOutPrimeFilterBtnRoot/PLAYER: UIButtonMessage functionName=OnClickPrimeFilterBtn",
		"/m_ComeOutPrimeFilterBtnRoot/^m_ManagerPrimeFilterBtn: BoxCollider UIButtonMessage functionName=OnClickPrimeFilterBtn name=MANAGER",
		"/m_ComeOutPrimeFilterBtnRoot/^m_SpecialPrimeFilterBtn: BoxCollider UIButtonMessage functionName=OnClickPrimeFilterBtn name=SPECIAL" };

	// A card list (CardListUI): its sort and filter boxes, twelve cards a page (under ScrollPanel/Grid, as the tutorial's
	// steps find them).
	static IEnumerable<string> CardsCardList(string path)
	{
		// Builds a card list's lines, 116 in all, in three steps. First, thirteen relative lines
		// (nine of its own plus CardsPrimeFilter's four) are appended to path. Next come
		// CardsListButtons' seven, built with CardsSorts. Last come eight lines for each of twelve
		// cards, Card0 to Card11, under path/ScrollPanel/Grid. The scroll panel's own line gives
		// m_ScrollPanel the name ScrollPanel, and the card paths use that name. The method reads
		// the static CardsPrimeFilter, so it may only be called from initializers below that
		// field; above it the field is still null and Concat throws.
		return new[] { ": TweenPosition", "/m_SortOptionListObj/ListBox/TitleLabel: UILabel",
			"/m_SortOptionListObj/ListBox/{FAVORITE,GET,ELEMENT,LV,POW,TEC,PHY,SPD,COST,RARITY,ROLE,SPECIAL,CLOVER,SUIT}/Label: UILabel",
			"/m_SortCategoryBtn/Label: UILabel", "/m_SortCategoryBtn/Stars", "/m_ComeOut{PrimeFilterBtnRoot,FilterRadioBtnRoot}: TweenPosition BoxCollider",
			"/m_OpenPrimeFilterBtn: TweenPosition", "/m_ScrollPanel: TweenPosition TweenAlpha UIDraggablePanel name=ScrollPanel", "/m_{All,Fire,Wind,Electric,Light,Darkness}FilterBtn: UIButton" }.Concat(CardsPrimeFilter).Select(line => path + line)
			.Concat(CardsListButtons(path, CardsSorts)).Concat(Enumerable.Range(0, 12).SelectMany(i => CardsListCard(path + "/ScrollPanel/Grid/Card" + i)));
	}

	// A team's slot on the formation tab: a tap goes to the tab.
	static IEnumerable<string> CardsTeamSlot(string path)
	{
		// Takes the slot's own name, which is the text after the last slash: for "…/m_Grid/3/MF2"
		// it is "MF2". A path with no slash makes LastIndexOf return −1, so the whole path is
		// used.
		string slot = path.Substring(path.LastIndexOf('/') + 1);
		// Splits the slot name into a position and an index at its last character. "MF2" gives
		// m_Position=MF and m_Index=2, and "PVP0" gives PVP and 0, so slot names keep a one-digit
		// index; an empty name makes Substring throw. Each slot gets its content line (a tap goes
		// to the formation tab), its focus and cost-over tweens, and CardsSlot's seven lines, ten
		// lines in all. CardsLayout calls this for eleven slots in each of five teams.
		return new[] { path + ": FormationUIContent m_Position=" + slot.Substring(0, slot.Length - 1) + " m_Index=" + slot.Substring(slot.Length - 1)
			+ " UIButtonMessage functionName=OnClickContent target=@m_CardManageMain/m_FormationTap", path + "/m_FocusOnObj: TweenAlpha", path + "/m_CostOverObj: TweenAlphaGroup" }.Concat(CardsSlot(path));
	}

	// A tab's card popup (select, unselect, favourite, info), closed, over the card list.
	static IEnumerable<string> CardsPopup(string tab, string list = "@m_CardManageMain/m_CardListUI")
	{
		// The popup sits under the tab at m_CardManagePopupUI. The list reference defaults to the
		// card management's shared card list; the manager choice passes its own list instead.
		string path = tab + "/m_CardManagePopupUI";
		// Seven lines, the first being the popup's root line. Its leading "!" is placed ahead of
		// the whole path. CardsSlot's seven lines follow for the card shown inside, m_CardContent.
		// The braced displayer line stands for four displayers: POW, TEC, PHY and SPD.
		return new[] { "!" + path + ": CardManagePopupUI m_CardListUI=" + list, path + "/m_CardContent: CardListUIContent", path + "/m_{POW,TEC,PHY,SPD}Displayer: BasicStatDisplayBehaviour", path + "/m_BgObj: TweenAlpha", path + "/m_BoxObj: TweenPosition", path + "/m_NoticeSpecializePointObj/Label: UILabel",
			path + "/m_MainBtn: UIButtonMessage functionName=OnClickMainBtn" }
			.Concat(CardsSlot(path + "/m_CardContent"));
	}

	// The new card's (or stone's) show: its light, rarity text and reward, ended by a tap when it is over.
	static IEnumerable<string> CardsShowEffect(string path)
	{
		// Turns the show's path into the form the "@" references use by dropping everything up to
		// and including the first slash.
		// "SubScene_CardManage/m_CardManageMain/m_EnchantTap/m_ShowEffect" gives
		// "m_CardManageMain/m_EnchantTap/m_ShowEffect", which matches references such as
		// "@m_CardManageMain/m_CardListUI" in this file. With no slash, IndexOf returns −1 and the
		// whole path is kept.
		string show = path.Substring(path.IndexOf('/') + 1);
		// Eighteen lines, each appended to path; the first starts with a colon and sits on the
		// show's root. Both the card's reward and the stone's reward point back at the show
		// through m_Effect. Each reward lists seven rarity stars, 0 to 6, with a Bg and an Eff
		// under each star. BattleShowEffect, by contrast, lists five stars for the card only. A
		// star added to the prefab needs its number in all three brace lists of its kind.
		return new[] { ": ShowEffect UIButtonMessage target= BoxCollider enabled=false", "/m_Elements: TweenScale TweenAlpha", "/m_{Zodiacs,MidLight,LegendIconParent,LegendTextParent}: TweenScale",
			"/m_SlotParent/{CardSlot,StoneSlot}: TweenAlpha TweenScale", "/m_BackLight: TweenScale", "/m_BackLight/BackLightBG: TweenScale",
			"/m_Reward/Card: ShowEffectCard m_Effect=@" + show, "/m_Reward/Stone: ShowEffectStone m_Effect=@" + show, "/m_StarSpread: ParticleSystem",
			"/m_RarityTextParent: TweenScale TweenPosition", "/m_Reward/Card/m_RarityStarObj/{0,1,2,3,4,5,6}: TweenScale",
			"/m_Reward/Stone/m_RarityStars/{0,1,2,3,4,5,6}: TweenScale", "/m_Reward/Card/m_RarityStarObj/{0,1,2,3,4,5,6}/Bg: UISprite TweenAlpha",
			"/m_Reward/Stone/m_RarityStars/{0,1,2,3,4,5,6}/Bg: UISprite TweenAlpha", "/m_Reward/Card/m_RarityStarObj/{0,1,2,3,4,5,6}/Eff: UISprite UISpriteAnimationInstant",
			"/m_Reward/Stone/m_RarityStars/{0,1,2,3,4,5,6}/Eff: UISprite UISpriteAnimationInstant",
			"/m_Reward/Stone/m_RarityElementObj/ElementIcon: UISprite", "/m_Reward/Stone/m_RarityElementObj/RarityLabel: UILabel" }
			.Select(line => path + line);
	}

	// The card info popup of the main scene's boxes: tabs (stats, skills, spirit stones, story), the card,
	// lock, evolution, skills and specialize, spirit stone slots, skins.
	const string CardsInfo = "MsgBoxManager/CardInfoPopup";
	static readonly string[] CardsInfoLayout = new[] {
		"/Weather/Icon: UISprite", ": CardInfoPopup m_WeatherIcon=@CardInfoPopup/Weather/Icon UIPanel", "/m_PlayVoiceBtn: BoxCollider", "/m_PlayVoiceBtn/tweenTarget: UISprite", "/m_FullSizeCard: TweenTransform enabled=false TweenPosition", "/m_FullSizeCard/m_RarityStarObj: UIGrid",
		"/m_PositionPointsObj/{FW0,FW1,FW2,MF0,MF1,MF2,DF0,DF1,DF2,GK0}/Point: UISprite", "/m_PositionPointsObj/{FW0,FW1,FW2,MF0,MF1,MF2,DF0,DF1,DF2,GK0}/Label: UILabel",
		"/m_FullScreenCardBack{Normal,Evolution}RadioBtn: UICheckbox startsChecked=false BoxCollider", "/m_FullScreenCardBack{Normal,Evolution}RadioBtn/Label: UILabel",
		"/m_RadioBtnsRootObj/m_{Stats,Skill,SpiritStone,Story}RadioBtn: UICheckbox startsChecked=false radioButtonRoot=@CardInfoPopup/m_RadioBtnsRootObj",
		"/m_RadioBtnsRootObj/m_StatsRadioBtn: UICheckbox startsChecked=true", ": CardInfoPopup m_StatsRadioBtn=@CardInfoPopup/m_RadioBtnsRootObj/m_StatsRadioBtn"
			+ " m_SkillRadioBtn=@CardInfoPopup/m_RadioBtnsRootObj/m_SkillRadioBtn m_SpiritStoneRadioBtn=@CardInfoPopup/m_RadioBtnsRootObj/m_SpiritStoneRadioBtn"
			+ " m_StoryRadioBtn=@CardInfoPopup/m_RadioBtnsRootObj/m_StoryRadioBtn",
		"!/m_SpecialCharInfoPopupObj: TweenPosition TweenAlpha BoxCollider", "/m_SpecialCharInfoPopupObj/Content/{CharType,Special}/Icon: UISprite",
		"/m_SpecialCharInfoPopupObj/Content/{CharType,Special}/TitleLabel: UILabel", "/m_SpecialCharInfoPopupObj/Content/CharType/DescLabel: UILabel",
		"/m_SpecialCharInfoPopupObj/Content/Special/DescLabel{0,1,2}: UILabel", "/m_SpecialCharBtnObj/Background: UISprite",
		"/m_StatsContentObj/CharForumBtn: UIButton UIButtonMessage functionName=OnClickCharForumBtn", "/m_EvolutionBtn/tweenTarget: TweenAlpha", "/m_FavoriteBtnObj/Icon: UISprite", "/TitleLabel: UILabel",
		"!/m_EvolutionBtn: UIButtonMessage functionName=OnClickEvolutionBtn", "/m_FavoriteBtnObj: UIButtonMessage functionName=OnClickFavoriteBtn",
		"!/m_OpenSpecializePopupBtn: UIButtonMessage functionName=OnClickOpenSpecializePopupBtn", "/m_CloseBtn: UIButtonMessage functionName=OnClickCloseBtn",
		"/ParentTeamAffection/LabelEffect: UILabel", "/ParentTeamAffection/Heart/Enable{0,1,2,3,4}: UISprite",
		"/m_{Attack,Steal,Pass,ActionSpeed,CriticalChance,CriticalDamage,Defence,HitPoint,Reflexes,Recovery,CounterResist,CriticalResist,DecDamage,Penetration}Label: TweenAlpha",
		"/m_EvolutionObjTrans/Material#4: CardListUIContentCopy>m_MatContents", "/m_EvolutionObjTrans/Material{0,1,2,3}/m_TextLabel: UILabel TweenAlpha",
		"!/{m_EvolutionPopup,m_SpecializePopup,m_StatInfoPopupObj,m_PrismSlotInfoPopupObj,m_SpiritStoneInfoPopupObj,m_CloverInfoPopupObj,m_CharChainPopup,m_SpiritEnchantPopup,m_SpiritManageMain,m_MsgBoxNotice,m_MsgBoxYN}",
		"/Skills/Skill#4: SpecializeSlotBehaviour>m_SpecializeSlots", "/CurSkArrows/Arrow#4: Transform>m_CurSkArrowObjs",
		// Its contents side by side (a manager's shows alone: the one named Manager).
		"/Contents/^{m_StatsContentObj,m_SkillContentObj,m_SpiritStoneContentObj,m_StoryContentObj}", "/Contents/Manager",
		": CardInfoPopup m_ManagerContentObj=@CardInfoPopup/Contents/Manager",
		"/{m_ActiveSkillInfo,m_PassiveSkillInfo}/m_SkillSlot: SkillSlotBehaviour", "/{m_ActiveSkillInfo,m_PassiveSkillInfo}/m_SkillSlot/m_SkillIconTexture: TweenAlpha",
		"/{m_ActiveSkillInfo,m_PassiveSkillInfo}/m_SpiritsObj/Spirits/Spr#5: UISprite", "/m_CurSkScrollPanel/Grid: UIGrid", ": CardInfoPopup m_CurSkGrid=@CardInfoPopup/m_CurSkScrollPanel/Grid",
		"/m_CurSkScrollPanel/Grid/{0,1,2,3,4,5}: SkillInfoBehaviour>m_CurSkInfoList",
		"/m_CurSkScrollPanel/Grid/{0,1,2,3,4,5}/m_SpiritsObj/Spirits/Spr#5: UISprite", "/Stones/Slot#5: SpiritStoneSlotBehaviour>m_SpiritStoneSlotList", "!/Stones/Slot{0,1,2,3,4}/{m_LockObj,m_EquipBtnObj}",
		": CardInfoPopup m_SpiritManageMain=@SpiritStoneMain m_SpiritEnchantPopup=@SpiritStoneMain/m_EnchantTab/m_EnchantPopup",
		"/m_SpecializePopup: SpecializePopupBehaviour m_MsgBoxYN=@CardInfoPopup/m_MsgBoxYN m_MsgBoxNotice=@CardInfoPopup/m_MsgBoxNotice",
		"/m_SpecializePopup/Special#4: SpecializeSlotBehaviour>m_Slots", "/m_SpecializePopup/Special{0,1,2,3}/Desc: UILabel>m_DescNameLabels",
		"/m_SpecializePopup/Special{0,1,2,3}/Buttons/Plus: UIButton>m_PlusBtns UIButtonMessage functionName=OnClickPlusBtn target=@CardInfoPopup/m_SpecializePopup",
		"/m_SpecializePopup/m_ConfirmBtn: UIButtonMessage functionName=OnClickConfirmBtn", "/m_SpecializePopup/m_ResetBtn: UIButtonMessage functionName=OnClickResetBtn",
		// Its other buttons, and its small popups each closed by a tap.
		"/m_PlayVoiceBtn: UIButtonMessage functionName=OnClickPlayVoiceBtn",
		"/m_SpecialCharBtnObj: UIButtonMessage functionName=OnClickSpecialCharBtn", "/m_SpecialCharInfoPopupObj: UIButtonMessage functionName=OnClickSpecialCharInfoPopup",
		"/m_CloverBtnObj: UIButtonMessage functionName=OnClickCloverBtn", "/m_CloverInfoPopupObj/CloseBtn: UIButtonMessage functionName=OnClickCloverInfoCloseBtn",
		"/m_StatInfoPopupObj: UIButtonMessage functionName=OnClickStatInfoPopup", "/m_PrismSlotInfoPopupObj: UIButtonMessage functionName=OnClickPrismSlotPopup",
		"/m_SpiritStoneInfoPopupObj: UIButtonMessage functionName=OnClickSpiritStoneInfoPopup", "/m_ClubWarSuitBtnObj: UIButtonMessage functionName=OnClickClubWarSuitBtn",
		"/m_SpiritOptBtns/SellBtn: UIButtonMessage functionName=OnClickSellStone", "/m_SpiritOptBtns/CollectionBtn: UIButtonMessage functionName=OnClickCollectionStone",
		"!/Skills/Skill{0,1,2,3}/m_SkillInfoPopup", "/Skills/Skill{0,1,2,3}/m_SkillInfoPopup/Slot: SpecializeSlotBehaviour>m_Slot",
		"!/m_SpecializePopup/Special{0,1,2,3}/m_SkillInfoPopup", "/m_SpecializePopup/Special{0,1,2,3}/m_SkillInfoPopup/Slot: SpecializeSlotBehaviour>m_Slot",
		"/Skills/Skill{0,1,2,3}/m_SkillInfoPopup/Box/SkillSpirits/Spirits/Spr#5: UISprite CSwitchOnOff2",
		"/m_SpecializePopup/Special{0,1,2,3}/m_SkillInfoPopup/Box/SkillSpirits/Spirits/Spr#5: UISprite CSwitchOnOff2",
	}.Select(line => (line.StartsWith("!") ? "!" + CardsInfo + line.Substring(1) : CardsInfo + line))
	.Concat(new[] { "Skills/Skill", "m_SpecializePopup/Special" }.SelectMany(slots => Enumerable.Range(0, 4).SelectMany(i => new[] { "", "/m_SkillInfoPopup/Slot" }
		.Select(slot => CardsInfo + "/" + slots + i + slot + "/LvPoints/Row/Point#5: Transform>m_LvPoints"))))
	.Concat(Enumerable.Range(0, 5).SelectMany(i => CardsStone(CardsInfo + "/Stones/Slot" + i + "/m_Stone")))
	.Concat(Enumerable.Range(0, 4).SelectMany(i => CardsSlot(CardsInfo + "/m_EvolutionObjTrans/Material" + i)))
	// Each tab's parts under its contents, a manager's under Manager (Open switches only those), after the lines making them.
	.Concat(new[] { "m_StatsContentObj/{^Weather,^m_WeatherImmuneLabel,^m_PositionPointsObj,^m_TwAlphaLabelJobSkillDesc,^m_EvolutionPlayerTrans}", "m_StatsContentObj/^m_CharacterType{Icon,TitleLabel,DescLabel}",
		"m_StatsContentObj/^m_{POW,TEC,PHY,SPD}Displayer", "m_StatsContentObj/^m_{Attack,Steal,Pass,ActionSpeed,CriticalChance,CriticalDamage,Defence,HitPoint,Reflexes,Recovery,CounterResist,CriticalResist,DecDamage,Penetration}Label",
		"m_SkillContentObj/{^Skills,^CurSkArrows,^m_CurSkObj,^m_CurSkSpinEffObj,^m_CurSkScrollPanel,^m_OpenSpecializePopupBtn}", "m_SkillContentObj/^m_AceEff{NameLabel,DescLabel,NotExistLabel}",
		"m_SpiritStoneContentObj/{^Stones,^m_SpiritOptBtns}", "Manager/{^m_ActiveSkillInfo,^m_PassiveSkillInfo,^m_ActiveSkillCoolTimeLabel,^m_EvolutionManagerTrans}",
		"Manager/m_ManagerStoryScrollPanel/^m_ManagerStoryLabel" }
		.Select(line => CardsInfo + "/Contents/" + line))
	// The evolution's parts under the two objects RenderEvolution switches: the materials, cost and button; the completed label.
	.Concat(new[] { "m_EvolutionObjTrans/^m_EvolutionableObj/{^Material0,^Material1,^Material2,^Material3,^m_EvolutionGoldObj,^m_EvolutionBtn}", "m_EvolutionObjTrans/m_EvolutionableObj/m_EvolutionGoldObj/^m_EvolutionGoldLabel",
		"m_EvolutionObjTrans/m_EvolutionableObj/m_EvolutionBtn/^m_EvolutionableBtnLabel", "m_EvolutionObjTrans/^m_EvolutionCompletedObj/^m_EvolutionCompletedLabel" }
		.Select(line => CardsInfo + "/" + line)).ToArray();
	// The battle's box (PopupPanelManager.CardInfoPopupObject: a goal card won, after its show) is the same, without
	// the main scene's spirit stone screens.
	static readonly string[] BattleCardInfoLayout = CardsInfoLayout.Where(line => !line.Contains("SpiritStoneMain"))
		.Select(line => line.Replace(CardsInfo, "PopupPanelManager/CardInfoPopupObject").Replace("@CardInfoPopup/", "@CardInfoPopupObject/")).ToArray();

	// The evolution show (a card's or a stone's): the wheel, the card before, its materials, the
	// dummies that spin, the flash, the card after.
	static IEnumerable<string> CardsEvolutionEffect(string path)
	{
		// Thirteen lines for an evolution show, each appended to path; the first, a colon, sits on
		// the show's root. The numbered lists name three materials, three stone materials and two
		// spinning dummies, gathered into m_mats, m_matSSs and m_dummyMats. The thumbnail and
		// stone lines repeat Material0 to Material2 in braces, so a count changed in one place
		// must be changed in the other. Only CardsEvolutionLayout calls this, for its m_Evolution.
		return new[] { ": EvolutionEffect", "/m_wheel: TweenScale TweenAlpha", "/m_{wheel_in,aftCha,aftSS,DummyAft_in}: TweenScale",
			"/m_{befCha,befSS,DummyAft}: TweenScale TweenAlpha", "/m_{befCha,aftCha}/Thumbnail: UISprite", "/m_{befSS,aftSS}/Stone: SpiritStoneBehaviour",
			"/m_Flash: TweenAlpha", "/m_StarSpread: ParticleSystem", "/Materials/Material#3: TweenScale TweenAlpha Transform>m_mats",
			"/Materials/Material{0,1,2}/Thumbnail: UISprite", "/StoneMaterials/Material#3: TweenScale TweenAlpha Transform>m_matSSs",
			"/StoneMaterials/Material{0,1,2}/Stone: SpiritStoneBehaviour", "/Dummies/Dummy#2: TweenAlphaGroup Tween360Rotation TweenScale Transform>m_dummyMats" }
			.Select(line => path + line);
	}

	// The evolution popup of the card info: the card before and after, their stats and skills, the
	// materials, the gold, and the show.
	const string CardsEvolution = CardsInfo + "/m_EvolutionPopup";
	/// <summary>
	/// The evolution popup's lines, in this order. The relative lines go under CardsEvolution with
	/// any "!" moved ahead of the whole path, so m_Evolution and m_ScreenCoverObj are marked.
	/// CardsSlot's seven lines follow for each of the four material slots, then the evolution
	/// show's thirteen lines and the show's eighteen. The popup lies inside the card info popup,
	/// but BattleCardInfoLayout is made only from CardsInfoLayout, so none of these lines reach the
	/// battle's copy.
	/// </summary>
	static readonly string[] CardsEvolutionLayout = new[] {
		"/m_{Before,After}FullSizeCard: FullSizeCard", "/m_{Before,After}FullSizeCard/m_RarityStarObj: UIGrid",
		"/m_{Before,After}{POW,TEC,PHY,SPD}Displayer: BasicStatDisplayBehaviour", "/BeforeSkills/Skill#4: SpecializeSlotBehaviour>m_BeforeSkillSlots",
		"/AfterSkills/Skill#4: SpecializeSlotBehaviour>m_AfterSkillSlots", "/Materials/Material#4: CardListUIContentCopy>m_MatSlots",
		"/m_ConfirmBtn: UIButtonMessage functionName=OnClickConfirmBtn", "/m_ConfirmBtn/Label: UILabel", "!/{m_Evolution,m_ScreenCoverObj}",
	}.Select(line => (line.StartsWith("!") ? "!" + CardsEvolution + line.Substring(1) : CardsEvolution + line))
	.Concat(Enumerable.Range(0, 4).SelectMany(i => CardsSlot(CardsEvolution + "/Materials/Material" + i)))
	.Concat(CardsEvolutionEffect(CardsEvolution + "/m_Evolution")).Concat(CardsShowEffect(CardsEvolution + "/m_ShowEffect")).ToArray();

	// A stone (SpiritStoneBehaviour): its level and its five options' lines.
	static IEnumerable<string> CardsStone(string path)
	{
		// Two lines for a stone at path: the SpiritStoneBehaviour on its root, and five option
		// labels gathered into m_OptLabels. It is called for the info popup's five slots, the
		// stone list's twelve entries, the combine tab's five slots and five stones of the enchant
		// popup.
		return new[] { path + ": SpiritStoneBehaviour", path + "/Options/Option#5: UILabel>m_OptLabels TweenAlpha" };
	}

	// The spirit stone screen of the main scene's boxes: the stone list, the enchant, combine and sell tabs
	// and the enchant popup (enchant, definite and auto enchant, lock, option re-roll, equip).
	const string CardsStones = "MsgBoxManager/SpiritStoneMain";
	/// <summary>
	/// The enchant popup's full path, used by the stone lines and the show appended at the end of
	/// CardsStonesLayout. The relative lines of that layout spell out the same path as
	/// /m_EnchantTab/m_EnchantPopup, so a rename has to change both.
	/// </summary>
	const string CardsStonePopup = CardsStones + "/m_EnchantTab/m_EnchantPopup";
	/// <summary>
	/// The stone screen's lines, in this order. The relative lines go under CardsStones with any
	/// "!" moved ahead of the whole path. Next come the stone list's buttons with six sorts, then
	/// two lines for each of the twelve listed stones (Stone0 to Stone11, the numbers in the braces
	/// above). Two lines follow for each of the five combine slots and for the enchant popup's five
	/// named stones, then the popup's show. The six sort names appear both in the label line and in
	/// the CardsListButtons call, and the two must match.
	/// </summary>
	static readonly string[] CardsStonesLayout = new[] {
		": SpiritStoneManageMain", "/m_{Enchant,Combine,Sell}RadioBtn: UICheckbox startsChecked=false radioButtonRoot=@SpiritStoneMain",
		"/m_SpiritStoneListUI: SpiritStoneListUI", "/m_SpiritStoneListUI/m_SortOptionListObj/ListBox/TitleLabel: UILabel",
		"/m_SpiritStoneListUI/m_SortOptionListObj/ListBox/{ELEMENT,LV,GRADE,VALUE,GET,ZODIAC}/Label: UILabel",
		"/m_SpiritStoneListUI/m_SortCategoryBtn/Label: UILabel", "/m_SpiritStoneListUI/m_SortCategoryBtn/Stars", "/m_SpiritStoneListUI/m_ScrollPanel: TweenPosition TweenAlpha",
		"/m_SpiritStoneListUI/m_ScrollPanel/Stone#12: SpiritStoneListUIContent>m_StoneContentList UIButtonMessage functionName=OnClickContent",
		"/m_SpiritStoneListUI/m_ScrollPanel/Stone{0,1,2,3,4,5,6,7,8,9,10,11}/m_SelectNumObj/Label: UILabel",
		"/m_SpiritStoneListUI/m_ScrollPanel/Stone{0,1,2,3,4,5,6,7,8,9,10,11}/m_DeployLabelObj: UILabel",
		"!/m_SpiritStoneListUI/m_ScrollPanel/Stone{0,1,2,3,4,5,6,7,8,9,10,11}/{m_SelectNumObj,m_FavoriteIconObj,m_DeployLabelObj}",
		"/m_EnchantTab: SSEnchantTab m_SpiritStoneListUI=@SpiritStoneMain/m_SpiritStoneListUI",
		"/m_CombineTab: SSCombineTab m_SpiritStoneListUI=@SpiritStoneMain/m_SpiritStoneListUI", "/m_CombineTab/Slots/Slot#5: SpiritStoneBehaviour>m_SlotList",
		"/m_SellTab: SSSellTab m_SpiritStoneListUI=@SpiritStoneMain/m_SpiritStoneListUI", "!/{m_EnchantTab,m_CombineTab,m_SellTab}",
		"!/m_EnchantTab/m_EnchantPopup: SSEnchantPopupUI m_MsgBoxYN= m_MsgBoxNotice= m_StoneListUI=@SpiritStoneMain/m_SpiritStoneListUI BoxCollider",
		"/m_EnchantTab/m_EnchantPopup/{m_BoxObj,m_DefPopupObj,m_OptSelectConfirmObj,m_OptSelectPopupTopObj,m_OptSelectRefundObject}: TweenPosition",
		"/m_EnchantTab/m_EnchantPopup/m_OptSelectPopup{New,Old}Obj: TweenPosition TweenTransform", "/m_EnchantTab/m_EnchantPopup/{m_EnchantDesc,m_AutoEnchantGuideLabel}: TweenAlpha",
		"/m_EnchantTab/m_EnchantPopup/{m_EnchantSale,m_EnchantAutoSale}: TweenAlphaGroup", "/m_EnchantTab/m_EnchantPopup/DefCurrent/Current#3: DefiniteEnchantItem>m_DefPopupCurs",
		"/m_EnchantTab/m_EnchantPopup/DefFull/Step#15: DefiniteEnchantItem>m_DefPopupFull",
		"/m_EnchantTab/m_EnchantPopup/DefCurrent/Current{0,1,2}/Count: UILabel>m_MatCntLabels", "/m_EnchantTab/m_EnchantPopup/DefFull/Step{0,1,2,3,4,5,6,7,8,9,10,11,12,13,14}/Count: UILabel>m_MatCntLabels",
		"/m_EnchantTab/m_EnchantPopup/OwnMaterials/Material: UISprite>m_OwnDefMats", "/m_EnchantTab/m_EnchantPopup/OwnMaterials/Count: UILabel>m_OwnDefMatCnts",
		"/m_EnchantTab/m_EnchantPopup/m_AutoEnchantStepPrefab: SSAutoEnchantStepUI", "/m_EnchantTab/m_EnchantPopup/m_AutoEnchantStepPrefab/m_SlotOn: TweenAlpha",
		"!/m_EnchantTab/m_EnchantPopup/{m_DefPopupObj,m_DefPopupBg,m_DefPopupInfoPopupObj,m_OptRefreshPopupObj,m_OptSelectPopupObj,m_UniqueGetInfoPopupObj,m_EvolEffect,m_MsgBoxAuto}",
		"/m_EnchantTab/m_EnchantPopup/m_EvolEffect: SSEvolEffect", "/m_EnchantTab/m_EnchantPopup/m_FailCnt/^m_FailCntLabel", "/m_EnchantTab/m_EnchantPopup/m_DefPopupObj/^m_DefEnchantBtn: UIButtonMessage functionName=OnClickDefEnchantBtn",
		"/m_CombineTab/m_CombineBtn: UIButtonMessage functionName=OnClickCombineBtn", "/m_SellTab/m_SellBtn: UIButtonMessage functionName=OnClickSellBtn",
		// The enchant popup's buttons in their parts (the enchant's, the equip's, the definite and auto enchant's, the option re-roll's and pick's).
		"/m_EnchantTab/m_EnchantPopup/m_Enchant/^m_EnchantBtn: UIButtonMessage functionName=OnClickEnchantBtn",
		"/m_EnchantTab/m_EnchantPopup/m_Enchant/^m_DefEnchantPopupBtn: UIButtonMessage functionName=OnClickDefEnchantPopupBtn",
		"/m_EnchantTab/m_EnchantPopup/m_Enchant/^m_OptRefreshBtn: UIButtonMessage functionName=OnClickOptRefreshBtn",
		"/m_EnchantTab/m_EnchantPopup/m_Equip/^m_EquipBtn: UIButtonMessage functionName=OnClickEquipBtn", "/m_EnchantTab/m_EnchantPopup/m_Equip/^m_UnEquipBtn: UIButtonMessage functionName=OnClickReplaceBtn",
		"/m_EnchantTab/m_EnchantPopup/m_DefPopupObj/^m_AutoEnchantBtn: UIButtonMessage functionName=OnClickAutoEnchantBtn",
		"/m_EnchantTab/m_EnchantPopup/m_DefPopupObj/^m_AutoCloseBtn: UIButtonMessage functionName=OnClickDefCancelBtn",
		"/m_EnchantTab/m_EnchantPopup/m_DefPopupObj/^m_AutoEnchantPlusBtn: UIButtonMessage functionName=OnClickPlusBtn",
		"/m_EnchantTab/m_EnchantPopup/m_DefPopupObj/^m_AutoEnchantMinusBtn: UIButtonMessage functionName=OnClickMinusBtn",
		"/m_EnchantTab/m_EnchantPopup/m_DefPopupObj/InfoBtn: UIButtonMessage functionName=OnClickDefInfoBtn",
		"/m_EnchantTab/m_EnchantPopup/m_DefPopupInfoPopupObj: UIButtonMessage functionName=OnClickInfoCancleBtn",
		"/m_EnchantTab/m_EnchantPopup/m_UniqueGetInfoPopupObj: UIButtonMessage functionName=OnClickUniqueInfoPopup",
		"/m_EnchantTab/m_EnchantPopup/m_OptRefreshPopupObj/CloseBtn: UIButtonMessage functionName=OnClickOptRefreshClose",
		"/m_EnchantTab/m_EnchantPopup/m_OptRefreshPopupObj/^m_OptRefreshFirstObj/RefreshBtn: UIButtonMessage functionName=OnClickOptRefreshFirst",
		"/m_EnchantTab/m_EnchantPopup/m_OptRefreshPopupObj/^m_OptRefreshRefreshingObj/SelectBtn: UIButtonMessage functionName=OnClickOptRefreshing",
		"/m_EnchantTab/m_EnchantPopup/m_OptSelectPopupObj/^m_OptSelectPopupOldObj: UIButtonMessage functionName=OnClickOptSelectOld",
		"/m_EnchantTab/m_EnchantPopup/m_OptSelectPopupObj/^m_OptSelectPopupNewObj: UIButtonMessage functionName=OnClickOptSelectNew",
		"/m_EnchantTab/m_EnchantPopup/m_OptSelectPopupObj/^m_OptSelectConfirmObj/OkBtn: UIButtonMessage functionName=OnClickOptSelectConfirm",
		"/m_EnchantTab/m_EnchantPopup/m_OptSelectPopupObj/m_OptSelectConfirmObj/CancelBtn: UIButtonMessage functionName=OnClickOptSelectConfirmCancel",
	}.Select(line => (line.StartsWith("!") ? "!" + CardsStones + line.Substring(1) : CardsStones + line))
	.Concat(CardsListButtons(CardsStones + "/m_SpiritStoneListUI", "ELEMENT,LV,GRADE,VALUE,GET,ZODIAC"))
	.Concat(Enumerable.Range(0, 12).SelectMany(i => CardsStone(CardsStones + "/m_SpiritStoneListUI/m_ScrollPanel/Stone" + i + "/m_Stone")))
	.Concat(Enumerable.Range(0, 5).SelectMany(i => CardsStone(CardsStones + "/m_CombineTab/Slots/Slot" + i)))
	.Concat(new[] { "m_StoneContent", "m_RefreshTop", "m_SelectBef", "m_SelectAft", "m_NewUnique" }.SelectMany(stone => CardsStone(CardsStonePopup + "/" + stone)))
	.Concat(CardsShowEffect(CardsStonePopup + "/m_ShowEffect")).ToArray();

	const string CardsManage = "SubScene_CardManage/m_CardManageMain";
	const string CardsList = CardsManage + "/m_CardListUI";
	const string CardsFormation = CardsManage + "/m_FormationTap";
	const string CardsEnchant = CardsManage + "/m_EnchantTap";
	/// <summary>
	/// The sell tab. The upgrade tab has no constant of its own; its lines write out CardsManage
	/// plus /m_UpgradeTap each time.
	/// </summary>
	const string CardsSell = CardsManage + "/m_SellTap";
	// The team's ability popup (its values, a row of blocks for each element's cards) shows the captain in a
	// friend list's slot: the card's parts shown, the rest of the slot closed.
	const string CardsAceItem = CardsFormation + "/m_TeamCapacityPopup/m_AceCardInfoItem";

	/// <summary>
	/// The card management's lines, in this order: the menu's tweens, the four tab radio buttons,
	/// and the tabs marked with "!". Then come the shared card list (116 lines) and the formation
	/// tab. The tab gets ten blocks per element, gathered into a field named after it: Fire gives
	/// FireBlocks/Block#10 into m_FireCntBlockList, so element names must match the tab's fields.
	/// Next are the captain item with any "!" moved ahead of its path, the tab's popup, and 55 team
	/// slots. The enchant, upgrade and sell tabs follow, with the root's name line last.
	/// </summary>
	static readonly string[] CardsLayout = new[] {
		"MenuMain/m_CardManageSubMenu: TweenScale>m_ContentTwList",
		CardsManage + "/m_{Formation,Enchant,Upgrade,Sell}RadioBtn: UICheckbox startsChecked=false radioButtonRoot=@m_CardManageMain",
		"!" + CardsManage + "/{m_FormationTap,m_EnchantTap,m_UpgradeTap,m_SellTap}",
	}.Concat(CardsCardList(CardsList)).Concat(new[] {
		CardsFormation + ": FormationTap m_CardListUI=@m_CardManageMain/m_CardListUI UIPanel UIDraggablePanel",
		CardsFormation + "/m_{LeftArrow,RightArrow}: UISprite TweenPosition", CardsFormation + "/m_LeftArrow: UIButtonMessage functionName=OnLeftArrowClick",
		CardsFormation + "/m_RightArrow: UIButtonMessage functionName=OnRightArrowClick", "!" + CardsFormation + "/{m_SelectMainTeamPopup,m_TeamRankInfoPopup,m_TeamCapacityPopup}",
		CardsFormation + "/Spots/Spot#5: UISprite>m_TeamIdxSpots",
		CardsFormation + "/m_Grid/{1,2,3,4,5}: Transform>m_TeamObjList",
	}).Concat(new[] { "Fire", "Electric", "Wind", "Light", "Darkness" }.Select(element => CardsFormation + "/m_TeamCapacityPopup/" + element + "Blocks/Block#10: Transform>m_" + element + "CntBlockList"))
	.Concat(new[] {
		"m_CardInfoObj/^m_RarityStarObj: UIGrid", "m_CardInfoObj/^m_AceEffNameLabel: UILabel TweenAlpha", "m_CardInfoObj/m_CloverObj/{^m_CloverLabel,^m_CloverBySkinLabel,^m_CloverFlicker}",
		"m_CardInfoObj/{^m_LvTitleSpr,^m_CurLvLabel,^m_CardNameLabel,^m_AceEffDescLabel,^m_PowLabel,^m_TecLabel,^m_PhyLabel,^m_SpdLabel,^m_CardImgTexture,^m_SprCardBg}",
		"!{m_PlayerInfoObj,m_SkinInfoObj,m_EtcItemInfo,m_ClubItemInfo,m_StoneInfoObj,m_PvpObj,m_AdditionalInfoObj,m_HoldInfoObj}",
		"m_PlayerInfoObj/{^m_CountryIcon,^m_RankLabel,^m_PlayerNameLabel,^m_ClubNameLabel,^m_ClubRanking,^m_SprTeamCapacity,^m_IsFriendLabel,^m_LastPlayTimeLabel}",
		"m_SkinInfoObj/{^m_SkinCardImgTexture,^m_SkinSprCardBg,^m_SkinNameLabel,^m_SkinStatNoticeLabel,^m_SkinCloverNoticeLabel}",
		"m_EtcItemInfo/{^m_EtcDesc,^m_TypeParent,^m_EtcSubDesc}", "m_ClubItemInfo/{^m_ClubItemDesc,^m_ClubItemIcon,^m_ClubSuitItemIcon,^m_ClubSuitParent}",
		"m_StoneInfoObj/^m_StoneItem", "m_PvpObj/^m_PvpIcon", "m_HoldInfoObj/{^m_NormalSliderTimeLabel,^m_NormalSliderTime}",
		"m_AdditionalInfoObj/{^m_BuyCostLabel,^m_OpenCostLabel,^m_OpenSlotBtn,^m_EventBuyCostLabel,^m_EventRemainCntLabel,^m_EventBossPointIcon,^m_EventMileageBuyCostLabel}",
		"m_AdditionalInfoObj/{^m_EventMileageRemainCntLabel,^m_EventMileageEmptyRemainCntLabel,^m_EventMileageIcon,^m_ClubBuyCostIcon,^m_ClubBuyCostLabel,^m_ClubRemainCntLabel,^m_ClubEmptyRemainCntLabel}",
	}.Select(line => (line.StartsWith("!") ? "!" + CardsAceItem + "/" + line.Substring(1) : CardsAceItem + "/" + line)))
	.Concat(CardsPopup(CardsFormation))
	.Concat(new[] { "1", "2", "3", "4", "5" }.SelectMany(team => new[] { "FW0", "FW1", "FW2", "MF0", "MF1", "MF2", "DF0", "DF1", "DF2", "GK0", "PVP0" }
		.SelectMany(slot => CardsTeamSlot(CardsFormation + "/m_Grid/" + team + "/" + slot))))
	.Concat(new[] {
		CardsEnchant + ": EnchantTap m_CardListUI=@m_CardManageMain/m_CardListUI",
		"!" + CardsEnchant + "/m_BaseEnchantEffects/Tween: TweenScale>m_1stTweeners", "!" + CardsEnchant + "/m_BaseEnchantEffects/Effect: UISprite UISpriteAnimationInstant>m_2ndEffects",
		CardsEnchant + "/m_ExpectedPlusBonusEffTw/Labels/ValueLabel: UILabel", "!" + CardsEnchant + "/{m_CardLvUpEffect,m_ScreenCoverBtnMsg,m_CardDisassemblePopup}",
		CardsEnchant + "/m_CardLvUpEffect/m_LevelUp: UISpriteAnimation", CardsEnchant + "/m_CardLvUpEffect/m_LvLabel: TweenColor",
		CardsEnchant + "/m_CardLvUpEffect/m_LightsObj: TweenAlphaGroup Tween360Rotation",
		CardsEnchant + "/Materials/Material#5: CardListUIContentCopy>m_MatContentList TweenTransform EnchantMatPerfomBehaviour UIButtonMessage functionName=OnClickMatContent target=@m_CardManageMain/m_EnchantTap",
		CardsEnchant + "/m_BaseContent: UIButtonMessage functionName=OnClickBaseContent target=@m_CardManageMain/m_EnchantTap",
		CardsEnchant + "/m_EnchantBtn: UIButtonMessage functionName=OnClickEnchantBtn",
	}).Concat(CardsPopup(CardsEnchant)).Concat(CardsShowEffect(CardsEnchant + "/m_ShowEffect")).Concat(CardsSlot(CardsEnchant + "/m_BaseContent")).Concat(Enumerable.Range(0, 5).SelectMany(i => CardsSlot(CardsEnchant + "/Materials/Material" + i)))
	.Concat(new[] {
		CardsManage + "/m_UpgradeTap: UpgradeTap m_CardListUI=@m_CardManageMain/m_CardListUI", CardsManage + "/m_UpgradeTap/Materials/Material#5: CardListUIContentCopy>m_MatContentList",
		CardsManage + "/m_UpgradeTap/m_UpgradeBtn: UIButtonMessage functionName=OnClickUpgradeBtn",
		CardsSell + ": SellTap m_CardListUI=@m_CardManageMain/m_CardListUI",
		CardsSell + "/Sold/Sold#10: CardListUIContentCopy>m_ContentList UIButtonMessage functionName=OnClickMatContent target=@m_CardManageMain/m_SellTap",
		CardsSell + "/m_SellBtn: UIButtonMessage functionName=OnClickSellBtn", CardsSell + "/m_ClearBtn: UIButtonMessage functionName=OnClickClearBtn",
		"!" + CardsSell + "/{m_GetGoldGpDisplay,m_ScreenCoverBtnMsg}", CardsSell + "/m_GetGoldGpDisplay: TweenAlpha",
		CardsSell + "/m_GetGoldGpDisplay/Bg: TweenScale>m_BgTw", CardsSell + "/m_GetGoldGpDisplay/m_GoldObj: TweenAlphaGroup",
	}).Concat(Enumerable.Range(0, 10).SelectMany(i => CardsSlot(CardsSell + "/Sold/Sold" + i))).Concat(CardsSlot(CardsManage + "/m_UpgradeTap/m_BaseContent"))
	.Concat(Enumerable.Range(0, 5).SelectMany(i => CardsSlot(CardsManage + "/m_UpgradeTap/Materials/Material" + i)))
	// Its name in the scene, as the tutorial's steps find it (STEP_ENCHANT10), given last: the lines above find it by its field's.
	.Concat(new[] { CardsManage + ": CardManageMain name=CardManagePanel" }).ToArray();

	// The manager page (the main page's right): a place for each manager (the Japanese game's three shown:
	// sponsor, trainer, scout), its skill's show; the manager choice over it (the managers of a place's
	// position, the one picked, its skills, select).
	const string CardsManagement = "SubScene_Management/m_ManagementMain";
	const string CardsManagerChoice = "SubScene_ManagementSelection/m_ManagementSelection";
	/// <summary>
	/// Each place string holds a position, a type and a name, split on spaces; a name not ending in
	/// JP gets Slot appended. "SP SUB SubSponsor" becomes m_SubSponsorSlot with m_Position=SP and
	/// m_Type=SUB, and its root line starts with "!". "SP MAIN SponsorSlotJP" keeps its name and
	/// gets no "!". Each place gives its root line and eight child lines, 81 lines in all. After
	/// these come the use-skill box and popup, the choice's own lines and card list, its popup
	/// bound to its own list, its base slot and the show. A place with fewer than three words makes
	/// the index throw.
	/// </summary>
	static readonly string[] CardsManagersLayout = new[] { "SP MAIN Sponsor", "SP SUB SubSponsor", "TR MAIN Trainer", "TR SUB SubTrainer", "CT MAIN Scouter", "CT SUB SubScouter",
		"SP MAIN SponsorSlotJP", "TR MAIN TrainerSlotJP", "CT MAIN ScouterSlotJP" }.Select(place => place.Split(' ')).Select(place => new[] { place[0], place[1], place[2].EndsWith("JP") ? place[2] : place[2] + "Slot" })
		.SelectMany(place => new[] { (place[2].EndsWith("JP") ? "" : "!") + CardsManagement + "/m_" + place[2] + ": ManagerSlotBehaviour m_Position=" + place[0] + " m_Type=" + place[1]
			+ " m_ParentBehaviour=@m_ManagementMain UIButtonMessage functionName=OnClickSlot" }
			.Concat(new[] { "m_CardObj/^m_CardImgTexture", "m_CardObj/^m_SprCardBg", "m_CardObj/^m_SkillLabel", "m_LockObj/^m_LockRankValLabel", "m_TimeInfoObj/^m_TimeLabel",
				"m_CardObj/^m_ActiveCtrls", "m_CardObj/m_ActiveCtrls/^m_UseEff", "m_CardObj/m_ActiveCtrls/^m_UseBtn: UIButtonMessage functionName=OnClickUseBtn" }
				.Select(line => CardsManagement + "/m_" + place[2] + "/" + line)))
	.Concat(new[] {
		CardsManagement + "/m_{SponsorSlotJP,TrainerSlotJP,ScouterSlotJP}/m_CardObj/m_ActiveCtrls/m_UseEff: UISpriteAnimationInstant",
		"MsgBoxManager/MsgBoxUseManagerSkill/m_SkillInfo/m_SkillSlot: SkillSlotBehaviour", "MsgBoxManager/MsgBoxUseManagerSkill/m_SkillInfo/m_SkillSlot/m_SkillIconTexture: TweenAlpha",
		"MsgBoxManager/MsgBoxUseManagerSkill/m_SkillInfo/m_SpiritsObj/Spirits/Spr#5: UISprite",
		CardsManagement + "/m_ManagerSlots: TweenPosition", "!SubScene_Management/m_ManagerUseSkillPopup", "!" + CardsManagement + "/m_ShowEffect",
		// Its two parts slide in, then out: two tweens each (Type>name that no script has: a component of its own).
		"SubScene_Management/m_ManagerUseSkillPopup/{m_MainObj,m_BottomObj}: TweenPosition TweenPosition>out",
		"SubScene_Management/m_ManagerUseSkillPopup/m_SkillBarInfoPopup/{LabelName,LabelDesc}: UILabel",
		"SubScene_Management/m_ManagerUseSkillPopup/m_SkillBarInfoPopup/SkillSlot: SkillSlotBehaviour", "SubScene_Management/m_ManagerUseSkillPopup/m_SkillBarInfoPopup/SkillSlot/m_SkillIconTexture: TweenAlpha",
		CardsManagerChoice + ": TweenPosition", CardsManagerChoice + "/m_SelectionBtn/Label: UILabel",
		CardsManagerChoice + "/m_SelectionBtn: UIButtonMessage functionName=OnClickSelectBtn",
		CardsManagerChoice + "/m_BaseContent: UIButtonMessage functionName=OnClickBaseContent target=@m_ManagementSelection",
		CardsManagerChoice + "/{m_ActiveSkillInfo,m_PassiveSkillInfo}/m_SpiritsObj/Spirits/Spr#5: UISprite",
		CardsManagerChoice + "/{m_ActiveSkillInfo,m_PassiveSkillInfo}/m_SkillSlot: SkillSlotBehaviour", CardsManagerChoice + "/{m_ActiveSkillInfo,m_PassiveSkillInfo}/m_SkillSlot/m_SkillIconTexture: TweenAlpha",
	}).Concat(CardsCardList(CardsManagerChoice + "/m_CardListUI")).Concat(CardsPopup(CardsManagerChoice, "@m_ManagementSelection/m_CardListUI"))
	.Concat(CardsSlot(CardsManagerChoice + "/m_BaseContent")).Concat(CardsShowEffect(CardsManagement + "/m_ShowEffect")).ToArray();
}
