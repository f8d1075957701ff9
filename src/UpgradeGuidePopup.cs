/*
 * Fills four guide items with fixed grades and character IDs in Awake and closes on the back
 * button while enabled.
 */
using UnityEngine;

public class UpgradeGuidePopup : MonoBehaviour
{
	public UpgradeGuideItem[] arGuideItems = new UpgradeGuideItem[4];

	private void OnEnable()
	{
		AppBackButtonManager.Instance.AddObject(this);
	}

	private void OnDisable()
	{
		AppBackButtonManager.Instance.RemoveObject(this);
	}

	private void Awake()
	{
		// All four array entries must be assigned, or these calls fail.
		arGuideItems[0].SetItem(2, 12109, 11218);
		arGuideItems[1].SetItem(3, 13116, 14106);
		arGuideItems[2].SetItem(4, 14212, 10103);
		arGuideItems[3].SetItem(5, 11201, 13109);
	}

	public void AppBackButtonClick()
	{
		this.UpgradeCloseBtnClick();
	}

	private void UpgradeCloseBtnClick()
	{
		this.gameObject.SetActive(false);
	}
}
