/*
 * Fills the rank labels with fixed numeric ranges in Start, from the SSS label, which shows only a
 * lower bound plus localized text, down to the D range, and hides the popup on a background click.
 */
using UnityEngine;

public class TeamRankInfoPopup : MonoBehaviour
{
	public UILabel LabelSSS;
	public UILabel LabelSS;
	public UILabel LabelS;
	public UILabel LabelAAA;
	public UILabel LabelAA;
	public UILabel LabelA;
	public UILabel LabelB;
	public UILabel LabelC;
	public UILabel LabelD;

	private void Start()
	{
		// The values are floats with no fraction part, so the default formatting prints them as
		// whole numbers, for example "12000".
		LabelSSS.text = string.Format("{0} {1}",
			12000f,
			SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_rankhelp_content"));
		LabelSS.text = string.Format("{0}~{1}", 10000f, 11999f);
		LabelS.text = string.Format("{0}~{1}", 8000f, 9999f);
		LabelAAA.text = string.Format("{0}~{1}", 6500f, 7999f);
		LabelAA.text = string.Format("{0}~{1}", 5000f, 6499f);
		LabelA.text = string.Format("{0}~{1}", 3500f, 4999f);
		LabelB.text = string.Format("{0}~{1}", 2000f, 3499f);
		LabelC.text = string.Format("{0}~{1}", 1000f, 1999f);
		LabelD.text = string.Format("{0}~{1}", 1f, 999f);
	}

	private void BGClick()
	{
		this.gameObject.SetActive(false);
	}
}
