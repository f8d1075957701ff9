using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The special training tab of the card manage screen: the first card picked is the card to train
/// (it must be upgradable), the next ones (up to the material slots) are used up for it
/// (CS_SpecialEnchant). Used and favourite cards cannot be picked.
/// </summary>
public class UpgradeTap : MonoBehaviour
{
	public static UpgradeTap Instance { get; private set; }

	public CardListUI m_CardListUI;
	public CardListUIContentCopy m_BaseContent;
	public List<CardListUIContentCopy> m_MatContentList = new List<CardListUIContentCopy>();
	public UIButton m_UpgradeBtn;

	private List<InvenCard> m_SelectList = new List<InvenCard>();

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		Instance = null;
	}

	void OnEnable()
	{
		m_CardListUI.OnClickContentFunc = OnClickListContent;
		m_SelectList.Clear();
		Refresh();
		m_CardListUI.CheckUsingAtFormationAndFavorite(true, null, true);
	}

	void OnDisable()
	{
		m_SelectList.Clear();
		Refresh();
		m_CardListUI.UncheckAll();
	}

	/// <summary>
	/// Cards that became favourites leave the selection.
	/// </summary>
	public void OnRefreshFavorite()
	{
		m_SelectList.RemoveAll(card => card.Favorite != 0);
		Refresh();
		m_CardListUI.CheckSelectedAndFavorite();
	}

	private void Refresh()
	{
		m_BaseContent.Clear();
		foreach (CardListUIContentCopy content in m_MatContentList)
		{
			content.Clear();
		}

		for (int i = 0; i < m_SelectList.Count; i++)
		{
			CardListUIContentCopy content = i == 0 ? m_BaseContent : m_MatContentList[i - 1];
			content.Copy(m_SelectList[i]);
			content.SelectNum = i + 1;
		}

		m_UpgradeBtn.isEnabled = m_SelectList.Count > 1;
	}

	private void OnClickListContent(CardListUIContent listContent)
	{
		InvenCard card = listContent.CardInfo;
		if (m_SelectList.Contains(card))
		{
			// Taking the card to train out takes its materials out too.
			if (m_SelectList[0] == card) m_SelectList.Clear();
			else m_SelectList.Remove(card);
		}
		else if (!listContent.IsUsed && (m_SelectList.Count > 0 || card.IsUpgradable) && m_SelectList.Count <= m_MatContentList.Count)
		{
			m_SelectList.Add(card);
		}
		Refresh();
	}

	private void OnClickUpgradeBtn()
	{
		CS_SpecialEnchant msg = new CS_SpecialEnchant();
		msg.enchant_card = m_SelectList[0].Handle;
		for (int i = 1; i < m_SelectList.Count; i++)
		{
			msg.resource_card[i - 1] = m_SelectList[i].Handle;
		}
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg, false);
	}

	public void OnRecvUpgrade(SC_SpecialEnchant msg)
	{
		m_SelectList.Clear();
		Refresh();
		m_CardListUI.LoadFromInven(false);
		m_CardListUI.CheckUsingAtFormationAndFavorite(true, null, true);
	}
}
