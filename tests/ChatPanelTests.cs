// The chat popup (ChatPanel) and the club items it uses: it takes the server's answer to its own use,
// once.
using UnityEngine;
using Xunit;

public class ChatPanelTests
{
	[Fact]
	public void ChatTakesOnlyTheAnswerToItsOwnItemUse()
	{
		TestGame.Reset();
		NetworkManager net = TestNet.Offline();
		Singleton<ClubManager>.Instance.IsMyClubExist = true;
		ChatPanel chat = PlayerLoop.CreateSceneObject<ChatPanel>("ChatPopup");

		chat.SendMessage("SendPRMessage");	// the PR item, confirmed
		TestNet.Receive(net, new SC_Club_Item_Use());
		// The user types; then another screen (the club war items) uses an item of its own.
		chat.m_Write.text = "hello";
		TestNet.Receive(net, new SC_Club_Item_Use());
		string typed = chat.m_Write.text;
		chat.gameObject.SetActive(false);
		Singleton<ClubManager>.Instance.IsMyClubExist = false;

		Assert.Equal("hello", typed);
	}
}
