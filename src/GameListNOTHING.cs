/*
 * Empty content whose back button returns the menu to main.
 */
using UnityEngine;

public class GameListNOTHING : GameList
{
	public override void MainBackBtnClick()
	{
		MenuMain.instance.onGoToMain();
	}
}
