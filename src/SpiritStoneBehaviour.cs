using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows one spirit stone: its icon, the rune of its zodiac tinted by element, its level and the
/// descriptions of its added options. Setting StoneInfo to null hides it.
/// </summary>
public class SpiritStoneBehaviour : MonoBehaviour
{
	public UISprite m_StoneSpr;
	public UISprite m_RuneSpr;
	public UILabel m_LvLabel;
	public List<UILabel> m_OptLabels = new List<UILabel>();

	/// <summary>
	/// Shared by all instances and filled on the first colour lookup.
	/// </summary>
	static Dictionary<eChElement, Color> m_RuneColorDic = new Dictionary<eChElement, Color>();

	private SpiritStone m_StoneInfo;
	public SpiritStone StoneInfo
	{
		get { return m_StoneInfo; }
		set
		{
			m_StoneInfo = value;
			gameObject.SetActive(value != null);
			if (value != null)
				Render();
		}
	}

	/// <summary>
	/// Shows the stone again after its options changed; the option at optIdx (the one just added,
	/// -1 for none) replays its tween.
	/// </summary>
	public void RefreshOptSkill(SpiritStone stone, int optIdx)
	{
		StoneInfo = stone;

		if (optIdx >= 0 && optIdx < m_OptLabels.Count)
		{
			UITweener tween = m_OptLabels[optIdx].GetComponent<UITweener>();
			if (tween != null)
			{
				tween.Reset();
				tween.Play(true);
			}
		}
	}

	public static Color GetRuneColor(eChElement element)
	{
		if (m_RuneColorDic.Count == 0)
		{
			m_RuneColorDic.Add(eChElement.fire, new Color(1f, 0f, 0f));
			m_RuneColorDic.Add(eChElement.wind, new Color(0.72156864f, 1f, 0.1254902f));
			m_RuneColorDic.Add(eChElement.electric, new Color(0.12156863f, 0.8235294f, 1f));
			m_RuneColorDic.Add(eChElement.light, new Color(1f, 0.7294118f, 0f));
			m_RuneColorDic.Add(eChElement.darkness, new Color(0.75686276f, 0.1764706f, 1f));
		}
		return m_RuneColorDic[element];
	}

	private void Render()
	{
		Item item = m_StoneInfo.ItemInfo;
		m_StoneSpr.spriteName = item.It_Icon_image;

		string rune = item.It_Icon_word_Name;
		m_RuneSpr.gameObject.SetActive(rune != null);
		if (rune != null)
		{
			m_RuneSpr.spriteName = rune;
			m_RuneSpr.color = GetRuneColor(item.It_Element);
		}

		if (m_LvLabel != null)
			m_LvLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_level"), m_StoneInfo.Lv);

		for (int i = 0; i < m_OptLabels.Count; i++)
		{
			m_OptLabels[i].text = i < m_StoneInfo.ItemOptSkillLevels.Count && m_StoneInfo.ItemOptSkillLevels[i].SkillData != null
				? m_StoneInfo.ItemOptSkillLevels[i].SkillData.GetDescStr(1, m_StoneInfo.ItemOptSkillLevels[i].Level)
				: string.Empty;
		}
	}
}
