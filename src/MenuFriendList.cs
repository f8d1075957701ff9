/*
 * Slides the friend list panel in and out and animates its items. setOpen resets and hides the
 * scroll panel and plays the open tween. The tween's finish callback, AfterOpen, shows the panel,
 * sets its clip area and staggers the item tweens. setClose reverses the tween and closes the grid
 * expansion.
 */
using UnityEngine;
using System.Collections;

public class MenuFriendList : MonoBehaviour {

	public GameObject listItemPrefab;
	public GameObject listPanel;
	public GameObject grid;
	
	private eCONTENT mGameType;
	private Chapter mChapter;
	private Match mMatch;
	private ArrayList mItemObjs;
	private Vector3 listPanelPosition;
	
	// Use this for initialization
	void Start () {
		gameObject.transform.localPosition = new Vector3(-965, 0, gameObject.transform.localPosition.z);
		listPanelPosition = listPanel.transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void setOpen() {
		listPanel.GetComponent<UIDraggablePanel>().ResetPosition();
		listPanel.transform.localPosition = new Vector3(listPanelPosition.x, listPanelPosition.y, listPanelPosition.z);
        listPanel.SetActive(false);
        open(true);
	}

    public void setClose() {
        open(false);
    }

	void open(bool flag) {
		TweenPosition tween = GetComponent<TweenPosition>();
		if (flag) {
			tween.onFinished = AfterOpen;
		}
		else {
			// Cleared so the reverse tween's finish does not run AfterOpen.
			tween.onFinished = null;
			grid.GetComponent<GridExpansion>().setClose();
		}
		tween.Play (flag);
		tween.Reset();
	}

	void AfterOpen(UITweener tw) {
		listPanel.SetActive(true);
		grid.GetComponent<UIGrid>().Reposition();
		RefreshTweens();
		// Clip area of 700 by 410, centered on the panel.
		listPanel.GetComponent<UIPanel>().clipRange = new Vector4(0, 0, 700, 410);
		grid.GetComponent<GridExpansion>().setOpen();
	}
	
	void RefreshTweens() {
		UIDragPanelContents[] contentsPanel = grid.GetComponentsInChildren<UIDragPanelContents>();
		float delay = 0;
		foreach ( UIDragPanelContents panel in contentsPanel ) {
			TweenPosition tween = panel.GetComponent<TweenPosition>();
			Vector3 pos = panel.transform.localPosition;
			// Only x is tweened, because y and z are pinned to the item's current spot. Each item
			// starts 0.03 s after the one before, so the fourth waits 0.09 s.
			tween.from.y = pos.y;
			tween.from.z = pos.z;
			tween.to.y = pos.y;
			tween.to.z = pos.z;
			tween.delay = delay;
			delay += 0.03f;
		}
	}
}
