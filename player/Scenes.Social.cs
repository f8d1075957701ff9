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
		"m_AdditionalInfoObj/MANAGEMENT/{ALREADY_FRIEND,REQUEST,FIND_TARGET,ALREADY_REQUEST}", "m_AdditionalInfoObj/SELECTION/Partner: PartnerInfoBehaviour", "m_AdditionalInfoObj/SELECTION/Partner/m_Label: TweenAlpha", "m_AdditionalInfoObj/WRITE_MAIL",
	};

	static readonly string[] SocialLayout = new[] {
		// The chat link's broken sign on the club screen and in the battle, as on the main page (SocialValues).
		"SubScene_Club/m_ClubMainPanel/m_ChatBrokenState: TweenAlphaGroup", "PopupPanelManager/m_ChatServerBroken: TweenAlphaGroup",
		// A new account's nickname and its recommender (the invites), as long as the login's name check allows.
		"LoginManager/{m_NickNameInput,m_RecommendInput}: UIInput maxChars=8",
		// The JA tabs are the ones the panel uses (its Awake may come after the first Open wires them).
		"SubScene_Friend/m_FriendListPanel: TweenPosition SimpleComeOutBehaviour>m_ComeOutObjList FriendListPanel m_FriendListRadioBtn=@m_FriendListPanel/m_JAFriendListRadioBtn"
			+ " m_FriendReqRadioBtn=@m_FriendListPanel/m_JAFriendReqRadioBtn m_FriendFindRadioBtn=@m_FriendListPanel/m_JAFriendFindRadioBtn",
		"SubScene_Friend/m_FriendListPanel/m_ListPanel: UIDraggablePanel TweenPosition TweenAlphaGroup",
		"SubScene_Friend/m_FriendListPanel/{m_JAFriendListRadioBtn,m_JAFriendReqRadioBtn,m_JAFriendFindRadioBtn,m_FriendInviteRadioBtn}: UICheckbox startsChecked=false radioButtonRoot=@m_FriendListPanel",
		"SubScene_Friend/m_FriendListPanel/m_NoFriendObject/Label: UILabel", "SubScene_Friend/m_FriendListPanel/m_FindInput: UIInput maxChars=8",
		"SubScene_Friend/m_FriendListPanel/m_InviteObj: InvitePageBehaviour",
		"SubScene_Friend/m_FriendListPanel/m_InviteObj/Reward#2: +m_RewardContentList",
		"SubScene_Friend/m_FriendListPanel/m_InviteObj/Reward#2/InviteLabel: UILabel", "SubScene_Friend/m_FriendListPanel/m_InviteObj/Reward#2/GetCheck",
		"SubScene_Friend/m_FriendListPanel/m_InviteObj/Reward#2/RewardInfo/CntLabel: UILabel", "SubScene_Friend/m_FriendListPanel/m_InviteObj/Reward#2/RewardInfo/{CARDBOX,ITEMBOX}/Label: UILabel",
		"!SubScene_Friend/m_FriendListPanel/m_InviteObj/Reward#2/RewardInfo/{CARDBOX,ITEMBOX}",
		"!SubScene_Friend/m_FriendListPanel/m_InviteObj/Reward#2/RewardInfo/CardImg: UISprite", "!SubScene_Friend/m_FriendListPanel/m_InviteObj/Reward#2/RewardInfo/CashIcon",
		"SubScene_Friend/m_FriendListPanel/m_InviteObj/m_KakaoRadioBtnBg: UISprite",
		"SubScene_Friend/m_FriendListPanel/m_JAReqCounterObj/Label: UILabel",
		"SubScene_Friend/m_FriendListPanel/m_JAFriendCounterObj/Label: UILabel",
		// The mail screen: its read and write tabs, the read tab's rows (a reward shown by its type's child).
		"SubScene_Mail/m_MailPanel: TweenPosition SimpleComeOutBehaviour>m_ComeOutObjList",
		"SubScene_Mail/m_MailPanel/{m_ReadMailRadioBtn,m_WriteMailRadioBtn}: UICheckbox startsChecked=false radioButtonRoot=@m_MailPanel",
		"!SubScene_Mail/m_MailPanel/m_ReadMailTab: Mail_ReadTab", "!SubScene_Mail/m_MailPanel/m_WriteMailTab: Mail_WriteTab",
		"SubScene_Mail/m_MailPanel/m_ReadMailTab/m_DragPanel/ItemPrefab: MailListItem",
		"SubScene_Mail/m_MailPanel/m_ReadMailTab/m_DragPanel/ItemPrefab/m_RewardObj/{GOLD,CASH,FP}/Label: UILabel",
		// The chat box: its world and club switches, the input, the lines (a line's underline links its writer).
		"MsgBoxManager/ChatPopup: TweenPosition SimpleComeOutBehaviour>m_ComeOutObjList TweenAlpha",
		"MsgBoxManager/ChatPopup/m_DragPanel: TweenAlpha", "MsgBoxManager/ChatPopup/m_Write: UIInput maxChars=40",
		"MsgBoxManager/ChatPopup/{m_ChatNormalJAChk,m_ChatClubChk}: UICheckbox startsChecked=false radioButtonRoot=",
		"MsgBoxManager/ChatPopup/m_ListItemPrefab: ChatListItem", "MsgBoxManager/ChatPopup/m_ListItemPrefab/m_ChatMsg: UILabel TweenColor",
		"MsgBoxManager/ChatPopup/m_ListItemPrefab/m_UnderlinePrefab/Line: UISprite UIButtonMessage UIButtonMessageForLongPress TweenColor",
	}.Concat(FriendSlot.Select(line => "SubScene_Friend/m_FriendListPanel/m_ListPanel/Friend#4" + (line[0] == ':' ? line : "/" + line))).ToArray();
}
