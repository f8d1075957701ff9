using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// A label that stays where it is (LabelScroller doesn't scroll it). Its text can be given as an id
/// tag: each "&lt;@id&gt;" becomes the text of that id, again whenever the language changes.
/// </summary>
public class UIStaticLabel : UILabel
{
	private string m_IdTag;

	public void SetIdTag(string idTag)
	{
		m_IdTag = idTag;
		Localize();
	}

	void OnLocalize()
	{
		if (m_IdTag != null) Localize();
	}

	private void Localize()
	{
		text = Regex.Replace(m_IdTag, "<@([^>]*)>", m => SingletonBehaviour<DBManager>.Instance.GetText(m.Groups[1].Value));
	}
}
