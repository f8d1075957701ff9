// The device back key: AppBackButtonManager and the popups that register with it.
using UnityEngine;
using Xunit;

public class BackButtonTests
{
	[Fact]
	public void BackClosesTheLastPopupShownThenTheOneBelow()
	{
		TestGame.Reset();
		MsgBoxPatPatHelp help = PlayerLoop.CreateSceneObject<MsgBoxPatPatHelp>("MsgBoxPatPatHelp");
		DefiniteInfoPopup info = PlayerLoop.CreateSceneObject<DefiniteInfoPopup>("DefiniteInfoPopup");

		AppBackButtonManager.Instance.ExecuteBack();	// what Update does on the back key
		Assert.False(info.gameObject.activeSelf);
		Assert.True(help.gameObject.activeSelf);

		AppBackButtonManager.Instance.ExecuteBack();
		Assert.False(help.gameObject.activeSelf);
	}
}
