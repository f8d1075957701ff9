// The scene table's Battle scene (see Scenes.cs): what the battle's code finds under its root objects
// and their placeholders. A card's content is in the card prefabs and in the spare keepers' cards.
using System.Linq;

public static partial class UnityPlayer
{
	/// <summary>
	/// Lines for one battle card, each relative to the card's root. The first line starts with a
	/// colon and names the root's own components; the others name a child path and its components.
	/// BattleLayout appends every line to five card paths: the three card prefabs and the card
	/// under each side's temporary keeper. A line added here therefore appears five times in the
	/// scene table. The card places under the Player and Rival card rows, the line push cards and
	/// the kick-off cards get no lines from here.
	/// </summary>
	static readonly string[] BattleCard = {
		": TweenPosition UIButtonMessage", "ATKInfo: TweenPosition", "ATKInfo/{Label,LabelValue}: UILabel", "ActiveGoalKeeperGuard: CActiveGoalKeeperGuard", "BallOwn/SprAnim: UISprite UISpriteAnimation",
		"BrokenFlash/SprAnimEffect: UISprite UISpriteAnimationInstant", "ClubWarSuit", "Damage/Parent/LabelDamage: UILabel", "Damage/Parent/SprDamage: UISprite",
		"Damage/Parent/ParentAnimEffect/SprAnimEffect: UISprite UISpriteAnimationInstant", "DamageCritical/Parent/LabelDamage0: UILabel",
		"DamageCritical/Parent/LabelDamage1: UILabel CSwitchOnOffLabel Destory=false", "DamageCritical/Parent/SprAnimCriticalTxt: UISprite UISpriteAnimation",
		"DamageCritical/Parent/ParentAnimEffect/SprAnimEffect: UISprite UISpriteAnimationInstant", "EffectByBlock: CEffectByBlock", "EffectByPass: CEffectByPass",
		"Elements/Element0/Icon: UISprite", "{ImgBack,SprGray}: UISprite", "{EnableSelect,FightFlash,Frame}: UISprite TweenAlpha", "EnableTarget: CSprAnimInstantEffect",
		"EnableTarget/Effect: UISprite TweenScale TweenAlpha", "GK/SprElement: UISprite", "ImgEnableSkill: UISprite UISpriteAnimation", "ImgTexture: UITexture ResourceLoadAssetCheck",
		"InvalidDEF/Label: UILabel", "InvalidDEF/SprInvalidDef: UISprite UIPauseSpriteAnimation", "LabelHP: UILabel", "PassTypeEffect: TweenAlphaGroup", "PassTypeEffect/Active",
		"PassTypeEffect/{SprBG,SprIcon}: UISprite", "ProgressATB: UISlider", "ProgressATB/SprAnimMaxATB: UISprite UISpriteAnimation",
		"ProgressHP: UISlider CSmoothIncreaseUISlider CSmoothDecreaseUISlider", "ProgressHP/Foreground: UISprite", "ProgressHPRed: UISlider CSmoothDecreaseUISlider",
		"ProgressHPRed/Foreground: UISprite TweenAlpha", "SkillEffect/Effect", "SkillEffect/EffectIcon", "SkillEffect/EffectIconBG/SprEffectIconBG: UISprite",
		"SkillEffectIcon/SprIcon#4: UISprite TweenAlpha", "StatusBlackOut", "StatusDie", "StatusGK/{warning,chance}: TweenAlpha", "Teamwork/SprTeamwork: UISprite UIPauseSpriteAnimation",
		"Teamwork/LabelTeamwork: UILabel",
	};

	// The reveal of a card won (PopupPanelManager.m_ShowEffect): its elements, slot, back light, the card with
	// its rarity stars (named by number), the rarity text; its collider on only while it shows (StartCardAni,
	// ResetAni), a tap on it ends it (its own OnClickEnd, once armed).
	static readonly string[] BattleShowEffect = {
		": BoxCollider enabled=false UIButtonMessage target=", "m_Elements: TweenScale TweenAlpha", "{m_Zodiacs,m_MidLight,m_BackLight}: TweenScale", "m_BackLight/BackLightBG: TweenScale",
		"m_SlotParent/{CardSlot,StoneSlot}: TweenAlpha TweenScale", "m_StarSpread: ParticleSystem", "m_RarityTextParent: TweenScale TweenPosition",
		"m_Reward/Card: ShowEffectCard m_Effect=@m_ShowEffect", "m_Reward/Card/m_RarityStarObj/{0,1,2,3,4}: TweenScale", "m_Reward/Card/m_RarityStarObj/{0,1,2,3,4}/Bg: UISprite TweenAlpha",
		"m_Reward/Card/m_RarityStarObj/{0,1,2,3,4}/Eff: UISprite UISpriteAnimationInstant", "m_Reward/Stone: ShowEffectStone m_Effect=@m_ShowEffect",
	};

	/// <summary>
	/// Builds the Battle scene's full line list in three parts, in this order. First come the
	/// literal lines. Then every BattleCard line is joined with a slash under each of five card
	/// paths: "Damage/Parent/LabelDamage: UILabel" under the prefab gives
	/// "CardPanelManager/BattleCardPrefab/Damage/Parent/LabelDamage: UILabel". Last, every
	/// BattleShowEffect line goes under PopupPanelManager/m_ShowEffect; a line starting with a
	/// colon is joined without a slash so it stays on the show's root. BattleCard and
	/// BattleShowEffect must stay above this field: static initializers run in textual order, and a
	/// null source makes Select throw.
	/// </summary>
	static readonly string[] BattleLayout = new[] {
		"!PopupPanelManager/{CardInfoPopupObject,MsgBoxAlreadyFriend,MsgBoxReqFriend,MsgBoxNotice,MsgBoxYN,MsgBoxShop,PresentSituationPopup}",
		// The forum tag shown after a win; a tap opens the match's forum.
		"!PopupPanelManager/m_MatchForumTag: TweenPosition UIButtonMessage functionName=MatchForumBtnClick",
		"PopupPanelManager/m_ChatBtnObject: UIButtonMessage functionName=ChatBtnClick",
		// The boxes asking for a helper's friendship after the match (or telling he is a friend already), with his card.
		"PopupPanelManager/{MsgBoxReqFriend,MsgBoxAlreadyFriend}/m_CardContent/m_TextLabelFlicker: TweenAlpha>m_Tweener enabled=false",
		"PopupPanelManager/{MsgBoxReqFriend,MsgBoxAlreadyFriend}/m_CardStatCtrls/{m_POWDisplayer,m_TECDisplayer,m_PHYDisplayer,m_SPDDisplayer}: BasicStatDisplayBehaviour",
		"PopupPanelManager/{MsgBoxReqFriend,MsgBoxAlreadyFriend}/m_CardStatCtrls/m_LimitBreak: LimitBreakInfoBehaviour",
		// A line's card places start inactive: each shows once its card is set (SetPlayerCardObject).
		"!CardPanelManager/{Player,Rival}Cards/BattleCard#5: BattleCard BoxCollider CIncATBCompo UIButtonMessage",
		"CardPanelManager/PlayerLinePushCard/BattleCard0: BattleCard BoxCollider UIButtonMessage", "CardPanelManager/RivalLinePushCard/BattleCard0: BattleCard BoxCollider UIButtonMessage",
		"CardPanelManager/{Player,Rival}KickOffCard/BattleCard0: BattleCard BoxCollider UIButtonMessage TweenPosition",
		"CardPanelManager/PlayerTempGK/BattleCard: BattleCard BoxCollider UIButtonMessage", "CardPanelManager/RivalTempGK/BattleCard: BattleCard BoxCollider UIButtonMessage",
		"CardPanelManager/{Player,Rival}AllCards: TweenPosition", "CardPanelManager/SkillEffectIconPrefab: CardSkillEffectIcon", "CardPanelManager/BattleEnterCardPrefab: BattleEnterCard",
		"CardPanelManager/BattleEnterCardPrefab/{Frame,ImgBack}: UISprite", "CardPanelManager/BattleEnterCardPrefab/Elements/Element0/Icon: UISprite",
		"CardPanelManager/BattleEnterCardPrefab/ImgTexture: UITexture ResourceLoadAssetCheck", "CardPanelManager/BattleEnterCardPrefab/ClubWarSuit", "CardPanelManager/m_MessengerAlpha: UIPanel",
		"CardPanelManager/m_BallMove: TweenPosition>TwPosCardToCard TweenPosition>TwPosPutGround1 TweenPosition>TwPosPutGround2",
		"CommandPanelManager/Command: +ParentCommand",
		"CommandPanelManager/Command/Command{Attack,LongPass,Pass,Shoot,Skill,Wait}: CBattleCommand TweenPosition>TwPos TweenAlpha>TwAlpha",
		// A command's button: SetEnable names the command it sends to the panel (wired to the panel's Wait at first).
		"CommandPanelManager/Command/Command{Attack,LongPass,Pass,Shoot,Skill,Wait}/BattleCommandBtn: BoxCollider UIButtonMessage functionName=WaitCommandClick",
		"CommandPanelManager/Command/Command{Attack,LongPass,Pass,Shoot,Skill,Wait}/BattleCommandBtn/{Enable,Disable}",
		"CommandPanelManager/Command/Command{Attack,LongPass,Pass,Shoot,Skill,Wait}/BattleCommandBtn/LabelName: UILabel",
		"CommandPanelManager/Command/CommandSkill/SprAnimSkill",
		"CommandPanelManager/Command/Command{Attack,LongPass,Pass,Shoot,Skill,Wait}/SkillSpirits/Spirits/Spr#5: UISprite CSwitchOnOff2 Destory=false",
		"BattleAutoAIManager/m_BtnAutoAI: UIButtonMessage functionName=AutoAIBtnClick",
		"BackBarPanelManager/m_BackPanel/{User,Rival}Player/CommandBGPanel: TweenPosition", "BackBarPanelManager/m_BackPanel/{User,Rival}Player/CommandBGPanel/BG",
		"BackBarPanelManager/m_BackPanel/{User,Rival}Player/CommandBGPanel/ImgTexture: UITexture", "BackBarPanelManager/m_BackPanel/{User,Rival}Player/Log",
		"BackBarPanelManager/m_BackPanel/{User,Rival}Player/StatusGK: TweenAlpha UIPanel", "BackBarPanelManager/m_ParentStatusGK/{User,Rival}Player: TweenAlpha UIPanel",
		"BackBarPanelManager/m_BackKickOff: TweenScale TweenAlpha", "BackBarPanelManager/{Auto,Menu}", "BackBarPanelManager/m_Parent{User,Rival}SkillInfo: TweenPosition",
		"BackBarPanelManager/{Player,Rival}SkillInfo: TweenPosition", "BackBarPanelManager/{Player,Rival}SkillInfo/{Left,Right}Info/SprCard: UISprite",
		"BackBarPanelManager/{Player,Rival}SkillInfo/{Left,Right}Info/LabelInfo/LabelInfo{Title,Desc}: UILabel TweenAlpha",
		"BackBarPanelManager/{Player,Rival}SkillInfo/SprText/{Left,Right}SprText: UISprite",
		// The trial colosseum's conditions, a row each, and how each stands.
		"PopupPanelManager/ColoExtDetailInfoPrefab: ColosseumExtConditionDetailInfo", "PopupPanelManager/ColoExtDetailInfoPrefab/SprBg: UIButtonMessage functionName=HideDetailInfo",
		"PopupPanelManager/ColoExtDetailInfoPrefab/SprBg: BoxCollider",
		"BackBarPanelManager/ColoExtProgressPrefab: BattleColosseumExtProgress", "BackBarPanelManager/ColoExtProgressPrefab: UIButtonMessage functionName=ColoExtProgressClick",
		"BackBarPanelManager/m_Parent{User,Rival}Spirits: UISlider", "BackBarPanelManager/m_Parent{User,Rival}SpiritsEffs#3: UISprite UISpriteAnimation",
		"BackGroundPanelManager/m_BG{Left,Right}: ResourceLoadAssetCheck", "BackGroundPanelManager/ListTwPosBackGround: CListTween#4 enabled=false",
		"BattleAutoAIManager/m_BtnAutoAI/Enable", "BattleAutoAIManager/m_BtnAutoAI/Disable",
		"BattlePanelManager/BG: UISprite CFadeInOut TweenAlpha>FadeIn TweenAlpha>FadeOut", "BattlePanelManager/FightEffect",
		"BattlePanelManager/ShootEffect/^m_ParentBallShoot: TweenPosition", "BattlePanelManager/m_BallShootEffect/ParentBallShoot: TweenPosition",
		"BattlePanelManager/m_ParentBallShootBall: UIPanel TweenScale TweenAlpha", "BattlePanelManager/m_ParentBallShootBall/SprBall: UISprite",
		"BattlePanelManager/m_ParentShoot{Success,Fail}/SprAnimEffect: UISprite UISpriteAnimationInstant", "BattlePanelManager/m_ParentShootSuccessEffect: TweenScale",
		"BattlePanelManager/m_ParentMinimap: TweenPosition", "BattlePanelManager/m_ParentMinimap/ClipMap: UIPanel CPanelClippingMove",
		"BattlePanelManager/m_ParentMinimap/ClipMap/Frame{User,Rival}",
		"BattlePanelManager/m_ParentFight{Back,Front}Effect/SprAnimEffect: UISprite UISpriteAnimationInstant", "BattlePanelManager/m_ReserveGKGuard: TweenPosition",
		"PopupPanelManager/PresentSituationPopup/PrefabPresentSituation: CBattlePresentSituationItem", "PopupPanelManager/PresentSituationPopup/PrefabPresentSituation/ParentSort: TweenAlpha",
		"PopupPanelManager/PresentSituationPopup/arSkillCoolTimeObject#7/{LabelTime,LabelTimeType}: UILabel", "PopupPanelManager/PresentSituationPopup/arSkillCoolTimeObject#7/SprThumbnail: UISprite",
		"SkillPanelManager/ParentLeftBattleSkillCard/BattleSkill: CBattleSkill", "SkillPanelManager/ParentRightBattleSkillCard/BattleSkillReverse: CBattleSkill",
		"SkillPanelManager/ParentLeftBattleSkillCard/BattleSkill/TwPosListTween: CListTween#2", "SkillPanelManager/ParentRightBattleSkillCard/BattleSkillReverse/TwPosListTween: CListTween#2",
		"SkillPanelManager/ActiveSkillEffectIconPrefab: ActiveCardSkillEffectIcon",
		"!SWFPanelManager/m_Battle{GoalEffect,CompeteEffect,CompeteGreat}", "SWFPanelManager/m_BattleGoalEffect/BallListTween: CListTween#3",
		"SWFPanelManager/m_BattleCompeteEffect/BattleBall: TweenAlpha CListTween#2", "SWFPanelManager/m_BattleCompeteEffect/{ParentLeft,SprBattleBallHit2}: CListTween#1",
		"SWFPanelManager/m_BattleCompeteEffect/ParentBackEffect: TweenAlpha", "SWFPanelManager/m_BattleCompeteEffect/FlashSwitchOnOff2: UISprite CSwitchOnOff2 Destory=false",
		"SWFPanelManager/m_BattleCompeteEffect/Tex{Left,Right}CardFlash: CFadeInOut TweenAlpha>FadeIn TweenAlpha>FadeOut", "SWFPanelManager/m_BattleCompeteEffect/Label{Left,Right}HP: TweenScale TweenPosition TweenAlpha",
		"SWFPanelManager/m_BattleKickoff/SprBlackBG: CSwitchPosition enabled=false Destory=false", "SWFPanelManager/m_BattleKickoff/ParentKickoffText: TweenScale TweenAlphaGroup",
	}.Concat(new[] { "CardPanelManager/BattleCardPrefab", "CardPanelManager/KickOffBattleCardPrefab", "CardPanelManager/LinePushBattleCardPrefab",
		"CardPanelManager/PlayerTempGK/BattleCard/BattleCard", "CardPanelManager/RivalTempGK/BattleCard/BattleCard" }.SelectMany(path => BattleCard.Select(line => path + "/" + line)))
		.Concat(BattleShowEffect.Select(line => "PopupPanelManager/m_ShowEffect" + (line[0] == ':' ? line : "/" + line))).ToArray();
}
