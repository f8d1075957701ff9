/*
 * Shows a guide arrow on the main page while the player is a beginner, meaning home level below 5,
 * and no normal tutorial is running. The arrow is created once, parented under the main
 * background's second content object, and placed at the direct-league button.
 * SetActiveBattleInfoArrow shows or hides it later.
 */
using UnityEngine;

public class BeginnerManager : Singleton<BeginnerManager>
{
	public const int BeginnerLevel = 5;

	public GameObject BattleArrowObject;
	
	public bool Beginner
	{
		get
		{
			// Home level 4 or lower counts as a beginner; level 5 does not.
			return SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv < 5;
		}
	}

	public void Initialize()
	{
	}

	public void CreateBattleInfoArrow()
	{
		// 비기너 기간 동안만 활성화
		if (SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL))
			return;
		if(Beginner == false) return;
		// Only one arrow is ever created; later calls return here.
		if(BattleArrowObject != null) return;

		BattleArrowObject = Object.Instantiate(Resources.Load("Prefab/Tutorial/TP_GuideArrow")) as GameObject;
		BattleArrowObject.name = "BeginnerArrow";

		GameObject mainParentObj = MenuMain.instance.background.GetComponent<MainBackground>().m_ContentObjs[1];
		Transform ParentTrans = mainParentObj.transform;

		if(ParentTrans != null)
		{
			BattleArrowObject.transform.parent = ParentTrans;
			BattleArrowObject.transform.localScale = Vector3.one;

			Transform temp = ParentTrans.Find ("MainPageCtrls").Find("BtnDirectLeague");
			if(temp != null)
			{
				// Keeps the button's local x and y, but uses z 5 for the arrow.
				Vector3 pos = new Vector3 (temp.transform.localPosition.x, temp.transform.localPosition.y, 5);
				BattleArrowObject.GetComponent<TP_Arrow>().SetPosAndRot(pos, 0f);
			}
		}
	}

	public void SetActiveBattleInfoArrow(bool bActive)
	{
		if(BattleArrowObject != null)
		{
			BattleArrowObject.gameObject.SetActive(bActive);
			if(bActive == true)
			{
				// Showing the arrow again restarts its sprite animation.
				BattleArrowObject.GetComponentInChildren<UIPauseSpriteAnimation>().Reset();
			}
		}
	}
}
