/*
 * Checks that requesting the main scene first loads only the loading scene, while the manager
 * already reports main as its current target.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SceneLoadTests
{
	[Fact]
	public void LoadScene_goes_through_the_loading_scene_to_the_target()
	{
		TestGame.Reset();
		List<string> loaded = new List<string>();
		// Records requested scene names instead of loading them.
		PlayerLoop.SceneLoader = name => loaded.Add(name);

		SingletonBehaviour<LoadSceneManager>.Instance.LoadScene(eSCENE.MAIN);
		PlayerLoop.Run(2);

		Assert.Equal(new[] { "loading" }, loaded);
		Assert.Equal("main", SingletonBehaviour<LoadSceneManager>.Instance.GetCurLoadSceneName());
	}
}
