// NGUI's stand-in: a game component driven through a tween and through a button message.
using UnityEngine;
using Xunit;

public class NguiTests
{
	[Fact]
	public void SparkEffectEndsWhenItsScaleTweenFinishes()
	{
		TestGame.Reset();
		SparkEffect spark = PlayerLoop.CreateSceneObject<SparkEffect>("SparkEffect");
		spark.m_TwScale.to = new Vector3(2f, 2f, 2f);
		spark.m_TwScale.duration = 0.5f;
		SparkEffect finished = null;
		spark.OnPlayFinishedFunc = s => finished = s;

		spark.StartPlay();
		PlayerLoop.RunSeconds(0.25f);
		Assert.InRange(spark.m_TwScale.scale.x, 1.3f, 1.7f);
		Assert.Null(finished);
		PlayerLoop.RunSeconds(0.4f);

		Assert.Same(spark, finished);
		Assert.False(spark.gameObject.activeSelf);
		Assert.Equal(Vector3.one, spark.m_TwScale.scale);	// back at its start for the next play
	}

	[Fact]
	public void MultiButtonBoxRunsTheClickedButtonsAction()
	{
		TestGame.Reset();
		MsgBoxMultiBtnBahviour box = PlayerLoop.CreateSceneObject<MsgBoxMultiBtnBahviour>("MsgBoxMultiBtn");
		for (int i = 0; i < 2; i++)
		{
			box.m_BtnList.Add(PlayerLoop.CreateSceneObject<UIButton>("Btn" + i));
			box.m_BtnLabelList.Add(PlayerLoop.CreateSceneObject<UILabel>("Label" + i));
		}
		string clicked = null;
		bool closed = false;
		box.Open("title", "desc", () => closed = true, new BtnInfo("A", () => clicked = "A"), new BtnInfo("B", () => clicked = "B"));

		box.m_BtnList[1].gameObject.SendMessage("OnClick");	// a tap, as NGUI's input sends it

		Assert.Equal("B", clicked);
		Assert.True(closed);
		Assert.False(box.gameObject.activeSelf);
	}
}
