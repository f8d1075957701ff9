// LocalizeObjSelector: each language shows its own object.
using UnityEngine;
using Xunit;

public class LocalizeObjSelectorTests
{
	[Fact]
	public void JapaneseShowsTheJapaneseObject()
	{
		TestGame.Reset();
		LocalizeObjSelector selector = new GameObject("Selector").AddComponent<LocalizeObjSelector>();
		selector.jaObj = new GameObject("ja");
		selector.enObj = new GameObject("en");
		Singleton<OptionManager>.Instance.Language = eLanguage.ja;

		selector.Localize();

		Assert.True(selector.jaObj.activeSelf);
		Assert.False(selector.enObj.activeSelf);
	}
}
