/*
 * Shows a paged battle guide of six pages, indexed 0 to 5. Page 0 shows the card skill effect icon
 * popup with the grid items clickable, and every later page loads a localized guide texture
 * instead. Awake and DirectShowEffectIconInfoPopup start at page 0, and the left and right
 * handlers step and clamp the page. Each page change reruns UpdateSprGuide and then
 * UpdatePageLabel. While enabled, the popup is registered with AppBackButtonManager, and the back
 * button closes it the same way the close button does.
 */
using UnityEngine;

public class BattleGuidePopup : MonoBehaviour
{
	public UILabel m_LabelCurPage;
	public UILabel m_LabelTotalPage;
	public UITexture m_TexGuide;
	public UIGrid m_GridItems;
	public CardSkillEffectIconInfoPopup m_EffectIconInfoPopup;

	/// <summary>
	/// Zero-based page being shown; the label displays it plus one.
	/// </summary>
	private int m_nCurPage;
	/// <summary>
	/// Highest page index, not a page count: 5 means six pages, so the total label reads 6.
	/// </summary>
	private int m_nTotalPage;

	#region Open/Close

	private void OnEnable()
	{
		AppBackButtonManager.Instance.AddObject(this);
	}

	private void OnDisable()
	{
		AppBackButtonManager.Instance.RemoveObject(this);
	}

	#endregion

	private void Awake()
	{
		m_nCurPage = 0;
		m_nTotalPage = 5;
		m_LabelTotalPage.text = (m_nTotalPage + 1).ToString();

		UpdateSprGuide();
		UpdatePageLabel();
	}

	private void UpdateSprGuide()
	{
		// Page 0 uses the effect icon popup and the grid, so the guide texture and its collider
		// are turned off to keep them from covering it.
		if (0 == m_nCurPage)
		{
			m_EffectIconInfoPopup.GetComponent<UIPanel>().enabled = true;
			m_EffectIconInfoPopup.ActionOpenComplete(UnShowBattleCardInfoPopup);

			SetEnableItems(true);

			m_TexGuide.enabled = false;
			m_TexGuide.GetComponent<BoxCollider>().enabled = false;
		}
		else
		{
			m_TexGuide.GetComponent<BoxCollider>().enabled = true;

			ResourceLoadAssetCheckComplete Check = m_TexGuide.GetComponent<ResourceLoadAssetCheckComplete>();
			if (null == Check)
			{
				Check = m_TexGuide.gameObject.AddComponent<ResourceLoadAssetCheckComplete>();
			}

			// AssetLoadComplete is registered as the load callback; when it runs, it hides the
			// effect icon popup panel one frame later.
			Check.SetActLoadComplete(AssetLoadComplete);

			SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(m_TexGuide.gameObject,
				GetGuideSprName(m_nCurPage), typeof(UITexture), eASSETSHADER.NONE);

			SetEnableItems(false);
		}
	}

	private void AssetLoadComplete()
	{
		StartCoroutine(DisableEffectIconInfoPopup());
	}

	System.Collections.IEnumerator DisableEffectIconInfoPopup()
	{
		// Waits one frame before hiding the panel.
		yield return null;

		if (m_EffectIconInfoPopup.GetComponent<UIPanel>().enabled)
		{
			m_EffectIconInfoPopup.GetComponent<UIPanel>().enabled = false;
		}
	}

	private void SetEnableItems(bool bEnable)
	{
		// Every direct child of the grid must have a BoxCollider, or GetComponent returns null
		// here.
		foreach (Transform child in m_GridItems.transform)
		{
			child.GetComponent<BoxCollider>().enabled = bEnable;
		}
	}

	private void UnShowBattleCardInfoPopup()
	{
		PopupPanelManager.Instance.ShowBattleCardInfoPopup(false);
	}

	public void DirectShowEffectIconInfoPopup()
	{
		gameObject.SetActive(true);

		m_nCurPage = 0;
		m_nTotalPage = 5;

		UpdateSprGuide();
		UpdatePageLabel();
	}

	private void UpdatePageLabel()
	{
		m_LabelCurPage.text = (m_nCurPage + 1).ToString();
	}

	/// <summary>
	/// Page index 2 gives "GuidePopup_03" before localization, because the number is the page plus
	/// one, padded to two digits.
	/// </summary>
	private string GetGuideSprName( int nCurPage )
	{
		var SprName = string.Format("GuidePopup_{0:d2}", nCurPage + 1);
		return UIUtil.ConvertToLocalizeSpriteName(SprName, true);
	}

	private void LeftPageBtnClick()
	{
		m_nCurPage = m_nCurPage - 1;
		// Clamps at page 0, so stepping left from page 0 stays on 0.
		if (0 >= m_nCurPage)
		{
			m_nCurPage = 0;
		}

		UpdateSprGuide();
		UpdatePageLabel();
	}

	private void RightPageBtnClick()
	{
		m_nCurPage = m_nCurPage + 1;
		// Clamps at m_nTotalPage, so stepping right from page 5 stays on 5.
		if (m_nCurPage > m_nTotalPage)
		{
			m_nCurPage = m_nTotalPage;
		}

		UpdateSprGuide();
		UpdatePageLabel();
	}

	public void CloseBtnClick()
	{
		// Deactivating first runs OnDisable, which unregisters the popup from AppBackButtonManager
		// before the object is destroyed.
		gameObject.SetActive(false);

		PopupPanelManager.Instance.CloseGuideBtnClick();

		Destroy(gameObject);

		// Clears the manager's reference so it no longer points at the destroyed popup.
		PopupPanelManager.Instance.BattleGuidePopup = null;
	}

	public void AppBackButtonClick()
	{
		CloseBtnClick();
	}
}
