// The main page: MenuMain opening a screen as a sub-scene through SubSceneManager, and
// the home page's heroine picked with UIUtil.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MainPageTests
{
	[Fact]
	public void ShowCollectionLoadsItsSubSceneAndBackClosesIt()
	{
		TestGame.Reset();
		List<string> loaded = new List<string>();
		PlayerLoop.SceneLoader = name => { loaded.Add(name); if (name == "collection") PlayerLoop.CreateSceneObject<SubScene_Collection>(name); };
		SubSceneManager subScenes = PlayerLoop.CreateSceneObject<SubSceneManager>("SubSceneManager");
		MenuMain menu = PlayerLoop.CreateSceneObject<MenuMain>("MenuMain");

		menu.ShowCollection(true);
		PlayerLoop.Run(1);

		Assert.Equal(new[] { "collection" }, loaded);
		SubScene_Collection scene = Assert.IsType<SubScene_Collection>(subScenes.GetLoadedSubScene(eSUBSCENE.COLLECTION));
		Assert.Same(menu.MainSceneRootTrans, scene.transform.parent);
		Assert.Same(scene.m_CollectionPanel, menu.CollectionPanel);

		menu.onGotoBack();
		Assert.Null(subScenes.GetLoadedSubScene(eSUBSCENE.COLLECTION));
		Assert.Null(menu.CollectionPanel);
	}

	[Fact]
	public void HomePageShowsTheHeroineOfTheDefaultCard()
	{
		TestGame.Reset();
		MenuMain menu = PlayerLoop.CreateSceneObject<MenuMain>("MenuMain");
		foreach (string name in new[] { "MAN", "WOMAN", "EVENT" })
			new GameObject(name).transform.parent = menu.centerMenuCharacter.transform;
		SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.DefaultCard = (byte)eDEFAULTCARD.WOMAN;

		menu.SetMainHeroinSprite();

		Transform heroines = menu.centerMenuCharacter.transform;
		Assert.True(heroines.Find("WOMAN").gameObject.activeSelf);
		Assert.False(heroines.Find("MAN").gameObject.activeSelf);
		Assert.False(heroines.Find("EVENT").gameObject.activeSelf);
	}
}
