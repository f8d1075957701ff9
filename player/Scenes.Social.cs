// The scene table's friends, mail and chat (see Scenes.cs): the main page's chat-server state, the friend
// and mail sub-scenes, and the chat and mail boxes of MsgBoxManager (the reward box is in Scenes.Missions.cs).
using System.Linq;
using System.Collections.Generic;

public static partial class UnityPlayer
{
	static readonly Dictionary<string, object> SocialValues = new Dictionary<string, object>
	{
		{ "MenuMain.ChatServerBroken", new With("TweenAlphaGroup") },
	};

	// A friend list slot (four of them, the panel's slots): the player, the card and what the slot offers in
	// each state of the list.
	static readonly string[] FriendSlot = {
		": MenuFriendListItem +m_FriendListItems", "m_RarityStarObj: UIGrid", "m_AceEffNameLabel: UILabel TweenAlpha",
		"m_AdditionalInfoObj/MANAGEMENT/{ALREADY_FRIEND,REQUEST,FIND_TARGET,ALREADY_REQUEST}", "m_AdditionalInfoObj/SELECTION/Partner: PartnerInfoBehaviour", "m_AdditionalInfoObj/SELECTION/Partner/m_Label: TweenAlpha style=PingPong", "m_AdditionalInfoObj/WRITE_MAIL",
		// Each state's buttons.
		"m_AdditionalInfoObj/MANAGEMENT/ALREADY_FRIEND/DeleteBtn: UIButtonMessage functionName=OnClickDeleteBtn", "m_AdditionalInfoObj/MANAGEMENT/REQUEST/AcceptBtn: UIButtonMessage functionName=OnClickAcceptBtn",
		"m_AdditionalInfoObj/MANAGEMENT/REQUEST/RejectBtn: UIButtonMessage functionName=OnClickRejectBtn", "m_AdditionalInfoObj/MANAGEMENT/FIND_TARGET/ReqBtn: UIButtonMessage functionName=OnClickReqFriendBtn",
		"m_AdditionalInfoObj/WRITE_MAIL/SelectBtn: UIButtonMessage functionName=OnClickWriteMailSelectBtn",
	};

	static readonly string[] SocialLayout = new[] {
		// The chat link's broken sign on the club screen and in the battle, as on the main page (SocialValues).
		"SubScene_Club/m_ClubMainPanel/m_ChatBrokenState: TweenAlphaGroup", "PopupPanelManager/m_ChatServerBroken: TweenAlphaGroup",
		// A new account's nickname and its recommender (the invites), as long as the login's name check allows.
		// They are in the name box, where its reopening after a refused name finds them by name.
		"LoginManager/m_InputBox/NicknameInput: UIInput maxChars=8", "LoginManager/m_InputBox/Recommend/Input: UIInput maxChars=8",
		"LoginManager/m_InputBox/NicknameInput/Label: UILabel @label", "LoginManager/m_InputBox/Recommend/Input/Label: UILabel @label",
		"LoginManager: LoginManager m_NickNameInput=@m_InputBox/NicknameInput m_RecommendInput=@m_InputBox/Recommend/Input",
		// The JA tabs are the ones the panel uses (its Awake may come after the first Open wires them).
		"SubScene_Friend/m_FriendListPanel: TweenPosition SimpleComeOutBehaviour>m_ComeOutObjList FriendListPanel m_FriendListRadioBtn=@m_FriendListPanel/m_JAFriendListRadioBtn"
			+ " m_FriendReqRadioBtn=@m_FriendListPanel/m_JAFriendReqRadioBtn m_FriendFindRadioBtn=@m_FriendListPanel/m_JAFriendFindRadioBtn",
		"SubScene_Friend/m_FriendListPanel/m_ListPanel: UIDraggablePanel TweenPosition TweenAlphaGroup",
		"SubScene_Friend/m_FriendListPanel/{m_JAFriendListRadioBtn,m_JAFriendReqRadioBtn,m_JAFriendFindRadioBtn,m_FriendInviteRadioBtn}: UICheckbox startsChecked=false radioButtonRoot=@m_FriendListPanel",
		"SubScene_Friend/m_FriendListPanel/m_NoFriendObject/Label: UILabel", "SubScene_Friend/m_FriendListPanel/^m_FindBoxObj/{^m_FindInput,^m_MyNameLabel}",
		"SubScene_Friend/m_FriendListPanel/m_FindBoxObj/m_FindInput: UIInput maxChars=8",
		"SubScene_Friend/m_FriendListPanel/m_InviteObj: InvitePageBehaviour",
		"SubScene_Friend/m_FriendListPanel/m_InviteObj/Reward#2: +m_RewardContentList",
		"SubScene_Friend/m_FriendListPanel/m_InviteObj/Reward#2/InviteLabel: UILabel", "SubScene_Friend/m_FriendListPanel/m_InviteObj/Reward#2/GetCheck",
		"SubScene_Friend/m_FriendListPanel/m_InviteObj/Reward#2/RewardInfo/CntLabel: UILabel", "SubScene_Friend/m_FriendListPanel/m_InviteObj/Reward#2/RewardInfo/{CARDBOX,ITEMBOX}/Label: UILabel",
		"!SubScene_Friend/m_FriendListPanel/m_InviteObj/Reward#2/RewardInfo/{CARDBOX,ITEMBOX}",
		"!SubScene_Friend/m_FriendListPanel/m_InviteObj/Reward#2/RewardInfo/CardImg: UISprite", "!SubScene_Friend/m_FriendListPanel/m_InviteObj/Reward#2/RewardInfo/CashIcon",
		"SubScene_Friend/m_FriendListPanel/m_InviteObj/m_KakaoRadioBtnBg: UISprite",
		"SubScene_Friend/m_FriendListPanel/m_JAReqCounterObj/Label: UILabel",
		"SubScene_Friend/m_FriendListPanel/m_JAFriendCounterObj/Label: UILabel",
		"SubScene_Friend/m_FriendListPanel/m_PrevBtn: UIButtonMessage functionName=OnClickPrevBtn", "SubScene_Friend/m_FriendListPanel/m_NextBtn: UIButtonMessage functionName=OnClickNextBtn",
		"SubScene_Friend/m_FriendListPanel/m_BattlePlayAgainExitBtn: UIButtonMessage functionName=PlayAgainExitBtnClick",
		"SubScene_Friend/m_FriendListPanel/m_InviteObj/m_FacebookFriendPrevBtn: UIButtonMessage functionName=OnClickPrevBtn",
		"SubScene_Friend/m_FriendListPanel/m_InviteObj/m_FacebookFriendNextBtn: UIButtonMessage functionName=OnClickNextBtn",
		// The mail screen: its read and write tabs, the read tab's rows (a reward shown by its type's child).
		"SubScene_Mail/m_MailPanel: TweenPosition SimpleComeOutBehaviour>m_ComeOutObjList",
		"SubScene_Mail/m_MailPanel/{m_ReadMailRadioBtn,m_WriteMailRadioBtn}: UICheckbox startsChecked=false radioButtonRoot=@m_MailPanel",
		"!SubScene_Mail/m_MailPanel/m_ReadMailTab: Mail_ReadTab", "!SubScene_Mail/m_MailPanel/m_WriteMailTab: Mail_WriteTab",
		"SubScene_Mail/m_MailPanel/m_ReadMailTab/m_DragPanel/ItemPrefab: MailListItem",
		"SubScene_Mail/m_MailPanel/m_ReadMailTab/m_DragPanel/ItemPrefab/m_ReceiveBtnObj: UIButtonMessage functionName=OnClickReceiveBtn",
		"SubScene_Mail/m_MailPanel/m_ReadMailTab/m_DragPanel/ItemPrefab/m_RewardObj/{GOLD,CASH,FP}/Label: UILabel",
		"!SubScene_Mail/m_MailPanel/m_ReadMailTab/m_ShowEffect",
		// The chat box: its world and club switches, the input, the lines (a line's underline links its writer).
		"MsgBoxManager/ChatPopup: TweenPosition SimpleComeOutBehaviour>m_ComeOutObjList TweenAlpha",
		"MsgBoxManager/ChatPopup/m_DragPanel: TweenAlpha", "MsgBoxManager/ChatPopup/m_Write: UIInput maxChars=40",
		"MsgBoxManager/ChatPopup/{m_ChatNormalJAChk,m_ChatClubChk}: UICheckbox startsChecked=false radioButtonRoot=",
		"MsgBoxManager/ChatPopup/m_ListItemPrefab: ChatListItem", "MsgBoxManager/ChatPopup/m_ListItemPrefab/m_ChatMsg: UILabel TweenColor",
		"MsgBoxManager/ChatPopup/m_ListItemPrefab/m_UnderlinePrefab/Line: UISprite UIButtonMessage UIButtonMessageForLongPress TweenColor",
		"!MsgBoxManager/ChatPopup/{m_ChatNoticePopup,m_ChatUserInfoPopup,m_ChatCardInfoPopup,m_ChatStoneInfoPopup,m_PrConfirm}",
	}.Concat(FriendSlot.Select(line => "SubScene_Friend/m_FriendListPanel/m_ListPanel/Friend#4" + (line[0] == ':' ? line : "/" + line))).ToArray();

	const string ClubScout = "SubScene_Club/m_ClubMainPanel/m_ClubMatchContentsObj/m_ClubScoutPanel", ClubItemBox = "SubScene_Club/m_ClubMainPanel/m_ClubMatchContentsObj/m_ClubWarItemPopup";

	// The club war's scout (its normal and master tabs, the points of each; its slots made from the prefab, a
	// market slot each, Scenes.Shop.cs) and its item box (the three kinds' tabs in the popup's order; its rows
	// made from the prefab: each kind's name, count and the items' own marks; the item's box with its buttons).
	static readonly string[] ClubWarItemsLayout = new[] {
		ClubScout + ": TweenPosition SimpleComeOutBehaviour>m_ComeOutObjList",
		ClubScout + "/{m_ClubNormalScoutRadioBtn,m_ClubMasterScoutRadioBtn}: UICheckbox startsChecked=false radioButtonRoot=@m_ClubMainPanel/m_ClubMatchContentsObj/m_ClubScoutPanel",
		ClubScout + "/m_ClubNormalCntsObj/ClubNormalPointCnt/Label: UILabel", ClubScout + "/m_ClubMasterCntsObj/ClubMasterPointCnt/Label: UILabel",
		ClubScout + "/m_ListItemPrefab: MenuFriendListItem", ClubScout + "/m_ListItemPrefab/m_ClubItemInfo/RESET",
		ClubItemBox + "/Tabs/{NORMAL,SUIT,MASTER}: BoxCollider UICheckbox startsChecked=false radioButtonRoot=@m_ClubMainPanel/m_ClubMatchContentsObj/m_ClubWarItemPopup/Tabs +m_ClubWarItemCTypeCheckbox",
		ClubItemBox + "/m_ClubWarItemInvenUIPrefab: ClubWarItemInvenUI", ClubItemBox + "/m_ClubWarItemInvenUIPrefab/m_CType/{NORMAL,SUIT,MASTER}/{Name,Count}: UILabel",
		ClubItemBox + "/m_ClubWarItemInvenUIPrefab/m_CType/NORMAL/Subtype/{COOLTIME,BROADCAST,PVPGLOBE,CLUBBALL}",
		ClubItemBox + "/m_ClubWarItemInvenUIPrefab/m_CType/SUIT/Subtype/SUITUP", ClubItemBox + "/m_ClubWarItemInvenUIPrefab/m_CType/SUIT/Subtype/SUITLV/Scale/Icon: UISprite",
		ClubItemBox + "/m_ClubWarItemInvenUIPrefab/m_CType/MASTER/Subtype/{ATTENDANCE,MEMBER,PR,INVEST}",
		ClubItemBox + "/m_PrefabMsgBoxClubItemUse: MsgBoxClubItemUse", ClubItemBox + "/m_PrefabMsgBoxClubItemUse/m_ClubItemsRoot/{^m_SuitTr,^m_SuitUpgradeStoneTr,^m_ItemTr}",
		ClubItemBox + "/m_PrefabMsgBoxClubItemUse/m_ClubItemsRoot/m_ItemTr/Icon: UISprite", ClubItemBox + "/m_PrefabMsgBoxClubItemUse/m_CntGrade/^m_CntGradeLabel",
		ClubItemBox + "/m_PrefabMsgBoxClubItemUse/m_BtnsRoot/{^m_UpgradeBtnTr,^m_UnequipBtnTr,^m_EquipBtnTr,^m_OkBtnTr,^m_UseBtnTr}: UIButton",
		ClubItemBox + "/m_PrefabMsgBoxClubItemUse/m_BtnsRoot/m_UpgradeBtnTr: UIButtonMessage functionName=OnClickUpgradeBtn",
		ClubItemBox + "/m_PrefabMsgBoxClubItemUse/m_BtnsRoot/m_UnequipBtnTr: UIButtonMessage functionName=OnClickUnequipBtn",
		ClubItemBox + "/m_PrefabMsgBoxClubItemUse/m_BtnsRoot/m_EquipBtnTr: UIButtonMessage functionName=OnClickEquipBtn",
		ClubItemBox + "/m_PrefabMsgBoxClubItemUse/m_BtnsRoot/m_OkBtnTr: UIButtonMessage functionName=OnClickCloseBtn",
		ClubItemBox + "/m_PrefabMsgBoxClubItemUse/m_BtnsRoot/m_UseBtnTr: UIButtonMessage functionName=OnClickUseBtn",
	}.Concat(MarketSlot.Skip(1).Select(line => ClubScout + "/m_ListItemPrefab/" + line)).ToArray();
}
