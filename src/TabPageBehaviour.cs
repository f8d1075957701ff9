/*
 * Animates tab pages in and out with their tween lists and a screen cover. Pages given a
 * TabPageParent share its PrevPage slot, and all other pages share one static slot. Turning a page
 * off records it in that slot and runs its fade-out. Turning a page on retries about every frame
 * while the recorded page is still fading out, then clears the slot and fades in. While the cover
 * is up, AppBackButtonManager.Waiting stays true.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


//==========================================================
/// <summary>
/// 탭 페이지 전환시 행동
/// </summary>
//==========================================================
public class TabPageBehaviour : MonoBehaviour
{
	public GameObject m_ScreenCover;

	private TabPageParent m_RootPage;

	public List<UITweener> m_TweenList = new List<UITweener>();

	private static TabPageBehaviour m_PrevTabPage = null;

	public bool IsPhaseOuting { get; private set; }

	void Activate()
	{
		OnStateChange(true);
	}

	public void InitCompo(TabPageParent parent = null)
	{
		gameObject.SetActive(false);

		if(parent != null) {
			m_RootPage = parent;
			return;
		}
		else {
			// Calling without a parent clears the static previous page shared by every page that
			// has no parent.
			m_PrevTabPage = null;
		}


	}

	private TabPageBehaviour GetPrevPage()
	{
		if(m_RootPage != null) {
			return m_RootPage.PrevPage;
		}
		else {
			return m_PrevTabPage;
		}
	}

	private void SetPrevPage(TabPageBehaviour page)
	{
		if(m_RootPage != null) {
			m_RootPage.PrevPage = page;
		}
		else {
			m_PrevTabPage = page;
		}
	}

	public void OnStateChange(bool flag)
	{
		if(flag == false) // 끄는 쪽일때
		{
			// Turning off a page that is already hidden only drops its pending activation.
			if(gameObject.activeSelf == false) {
				CancelInvoke("Activate");
				return;
			}

			if(m_ScreenCover != null) {
                AppBackButtonManager.Instance.Waiting = true;
				m_ScreenCover.SetActive(true);
			}

			
			if(GetPrevPage() != null) {
				// The page that was already fading out is hidden at once, so at most one page per
				// slot is mid fade-out.
				GetPrevPage().gameObject.SetActive(false);
			}

			SetPrevPage(this);

			IsPhaseOuting = true;
			// GetPrevPage returns this page, since SetPrevPage(this) has just stored it, so the
			// fade-out coroutine runs on this page itself.
			GetPrevPage().StartCoroutine(PhaseOutRoutine());
		}
		else {
			if(gameObject.activeSelf == true) {
				return;
			}

			if(GetPrevPage() != null && GetPrevPage().gameObject.activeSelf == true && GetPrevPage().IsPhaseOuting == true) 
			{
				// Invoking Activate after Time.deltaTime retries about one frame later, until the
				// outgoing page finishes or is deactivated.
				Invoke("Activate", Time.deltaTime);
				return;
			}

			if(m_ScreenCover != null) {
                AppBackButtonManager.Instance.Waiting = true;
				m_ScreenCover.SetActive(true);
			}

			gameObject.SetActive(true);
			SetPrevPage(null);

			// If a parent object is inactive the page cannot start coroutines, so it is switched
			// back off.
			if(gameObject.activeInHierarchy == true) {
				StartCoroutine(PhaseInRoutine());
			}
			else {
				gameObject.SetActive(false);
			}

		}
	}

	//==========================================================
	protected virtual IEnumerator PhaseInRoutine()
	{
		foreach(UITweener tw in m_TweenList) {
			tw.Play(true);
			tw.Reset();
		}

		if(m_ScreenCover != null) {
			bool isIng = true;
			while(isIng == true) {
				yield return null;

				isIng = false;
				foreach(UITweener tw in m_TweenList) {
					if(tw.enabled == true) {
						isIng = true;
						break;
					}
				}
			}

			m_ScreenCover.SetActive(false);
            AppBackButtonManager.Instance.Waiting = false;
		}
	}

	//==========================================================
	protected virtual IEnumerator PhaseOutRoutine()
	{
		foreach(UITweener tw in m_TweenList) {
			tw.Play(false);
			tw.Reset();
		}

		bool isIng = true;
		while(isIng == true) {
			yield return null;

			isIng = false;
			foreach(UITweener tw in m_TweenList) {
				if(tw.enabled == true) {
					isIng = true;
					break;
				}
			}
		}

		gameObject.SetActive(false);

	}

	//==========================================================
	void OnDisable()
	{
		// Disabling a page mid fade-out clears IsPhaseOuting, so a page waiting in Activate stops
		// waiting. A non-null cover is dropped and Waiting is reset here.
		if(IsPhaseOuting == true) {
			gameObject.SetActive(false);
			IsPhaseOuting = false;
		}

		if(m_ScreenCover != null) {
			m_ScreenCover.SetActive(false);
			AppBackButtonManager.Instance.Waiting = false;
		}

		StopAllCoroutines();
	}
}


//==========================================================
/// <summary>
/// 탭 페이지 전환시 행동에서 페이지 참조일 공유하는 부모
/// </summary>
//==========================================================
public class TabPageParent : MonoBehaviour
{
	public TabPageBehaviour PrevPage { get; set; }
}
