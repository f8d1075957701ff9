// The clear popup after a match: its buff marks come from the result of the mode played.
using UnityEngine;
using Xunit;

public class BattleClearPopupTests
{
	[Fact]
	public void ColosseumExpBuffMarkFollowsTheColosseumResult()
	{
		TestGame.Reset();
		SingletonBehaviour<DBManager>.Instance.AllLoadResourceXml();
		// A colosseum match whose result doubled the exp, played after a normal match that did not.
		BattleInfo info = Singleton<BattleInfo>.Instance;
		info.m_eContentType = eCONTENT.COLOSSEUM;
		info.m_eChapterType = eCHAPTER.COLOSSEUM;
		info.BattleMatch = null;
		info.ExpPlusType = 0;
		Singleton<ColosseumManager>.Instance.CompleteMsg = new SC_ColosseumComplete { exp_plus = 4 };

		// The popup with the children its code finds by name (they live in its prefab).
		BattleClearPopup popup = null;
		PlayerLoop.SceneLoader = name =>
		{
			PlayerLoop.CreateSceneObject<BattlePlayManager>("BattlePlayManager");
			popup = PlayerLoop.CreateSceneObject<BattleClearPopup>("BattleClearPopup");
			Transform clear = Child(Child(popup.transform, "ShakeParent"), "ClearPopup");
			Child(Child(clear, "ProgressBarExp"), "Foreground");
			Child(Child(clear, "GroupExp"), "LabelNextExpText").gameObject.AddComponent<UILabel>();
			Child(Child(clear, "GroupGold"), "LabelHaveGoldText").gameObject.AddComponent<UILabel>();
			foreach (string box in new[] { "Box0", "Box1", "Box2", "Box3", "Box4", "BGTopClear" }) Child(clear, box);
			Child(popup.ExpBuffItem.ParentType, "1");
			popup.ParentClearPopup = clear;
		};
		Application.LoadLevel("Battle");
		PlayerLoop.Run(1);

		Assert.Empty(PlayerLoop.LoggedExceptions);
		Assert.True(popup.ExpBuffItem.gameObject.activeSelf);
	}

	static Transform Child(Transform parent, string name)
	{
		Transform child = new GameObject(name).transform;
		child.parent = parent;
		return child;
	}
}
