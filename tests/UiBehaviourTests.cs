// The game's UI behaviours: CListTween playing its tweens in turn, as a weather effect uses it.
using UnityEngine;
using Xunit;

public class UiBehaviourTests
{
	[Fact]
	public void HeatWaveBackgroundPlaysItsTweensInTurnAndLoops()
	{
		TestGame.Reset();
		GameObject root = new GameObject("BattleWeatherEffHOT");
		root.SetActive(false);
		BattleWeatherEffHOT hot = root.AddComponent<BattleWeatherEffHOT>();
		hot.ParentEffects = new GameObject("Sweat");
		for (int i = 0; i < 2; i++)
		{
			GameObject bg = new GameObject("BG" + i);
			bg.transform.parent = root.transform;
			hot.arBGListTween[i] = bg.AddComponent<CListTween>();
			hot.arBGListTween[i].TweenList = new UITweener[] { bg.AddComponent<TweenScale>(), bg.AddComponent<TweenPosition>() };
		}
		root.SetActive(true);	// as the scene comes up: each list starts at its first tween

		// Each tween takes a second: list 0 hides the sweat after its first, shows it after its second.
		PlayerLoop.RunSeconds(2.5f);
		Assert.True(hot.ParentEffects.activeSelf);
		PlayerLoop.RunSeconds(1f);	// the list played again from its first tween
		Assert.False(hot.ParentEffects.activeSelf);
	}
}
