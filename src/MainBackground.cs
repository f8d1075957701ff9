/*
 * Runs a paged, draggable main background. The page value indexes m_ContentObjs and is also cast
 * to eMAINPAGE, so the order of the content objects must match that enum. When a drag ends, the
 * grid snaps to the nearest page, and the menus switch if the page changed. Dragging stays locked
 * and the screen cover stays shown until the spring animation finishes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class MainBackground : MonoBehaviour
{
	public UIGrid m_Grid;
	public GameObject m_ScreenCoverObj;
	public List<GameObject> m_ContentObjs = new List<GameObject>();
	public int page = 1;
	private bool m_IsLock;
	public bool isLock
	{
		get
		{
			return this.m_IsLock;
		}
		set
		{
			if (this.m_IsLock != value)
			{
				this.m_IsLock = value;
				// Locking disables the draggable panel, so no new drag can start during a page
				// transition.
				base.GetComponent<UIDraggablePanel>().enabled = !value;
			}
		}
	}
	private void Start()
	{
		this.setPage(this.page, false);
		base.GetComponent<UIDraggablePanel>().onDragFinished = new UIDraggablePanel.OnDragFinished(this.OnDragFinished);
	}
	public void setPage(int page, bool bSpring = false)
	{
		this.page = page;
		this.m_ScreenCoverObj.SetActive(true);
		// m_ContentObjs[page] must exist. The screen cover stays up until OnSpringFinished hides
		// it.
		this.m_Grid.SetFocus(this.m_ContentObjs[page], bSpring, new Action(this.OnSpringFinished));
	}
	private void OnApplicationPause(bool isPause)
	{
		if (isPause)
		{
			UIDraggablePanel component = base.GetComponent<UIDraggablePanel>();
			if (component != null && component.IsDragging)
			{
				// The drag callback is detached while the press is released, so OnDragFinished
				// doesn't switch pages. The grid then snaps back to the current page without a
				// spring, and the callback is restored.
				component.onDragFinished = null;
				component.Press(false);
				this.m_Grid.SetFocus(this.m_ContentObjs[this.page], false, null);
				component.onDragFinished = new UIDraggablePanel.OnDragFinished(this.OnDragFinished);
			}
		}
	}
	private void OnDragFinished()
	{
		this.isLock = true;
		this.m_ScreenCoverObj.SetActive(true);
		GameObject curTarget = this.m_Grid.Adjust(true, new AdjustCriterionInfo(this.m_ContentObjs[this.page], 100f, false, false), delegate
		{
			this.OnSpringFinished();
		});
		// The name of the snapped object is parsed as the page number, so each content object must
		// be named with its integer index; otherwise int.Parse throws.
		bool pageChanged = this.OnAfterChangePage(int.Parse(curTarget.name), null);
		if (!pageChanged)
		{
			// When the page is unchanged, dragging is unlocked at once, but the screen cover stays
			// until the spring finishes.
			this.isLock = false;
		}
	}
	private void OnSpringFinished()
	{
		this.isLock = false;
		this.m_ScreenCoverObj.SetActive(false);
		if (MenuMain.instance.CurPage == eMAINPAGE.MAIN)
		{
			SubSceneManager.Instance.UnloadSubScene(eSUBSCENE.MATCHINFO, true);
			SubSceneManager.Instance.UnloadSubScene(eSUBSCENE.PVP, true);
		}
	}
	public bool OnAfterChangePage(int _page, Action<SubScene> _SubSceneLoadCompleteFunc = null)
	{
		if (this.page != _page)
		{
			// The old page's menu is closed before the stored page changes and the new page is
			// opened.
			MenuMain.instance.closeMenu((eMAINPAGE)this.page);
			this.page = _page;
			MenuMain.instance.movePage((eMAINPAGE)this.page, _SubSceneLoadCompleteFunc, false, null);
			MenuMain.instance.SetPopupMenuUnShow();
			return true;
		}
		return false;
	}
}
