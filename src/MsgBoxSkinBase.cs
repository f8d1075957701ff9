using UnityEngine;

/// <summary>
/// Base of the skin boxes (the skin list, the skin package). CharSkinManager hands the box that
/// sent a skin request the server's answer: the skin info to show, a skin or package bought, a skin
/// equipped. The notice box tells of missing crystals or dimension stones.
/// </summary>
public class MsgBoxSkinBase : MonoBehaviour
{
	public MsgBoxSkinStoreNotice m_MsgBoxNotice;
	public MsgBoxYN_SkinStoreBuy m_MsgBoxBuy;

	/// <summary>
	/// The card info popup the box was opened from, or null in the skin store.
	/// </summary>
	public CardInfoPopup CardInfoPopup { get; protected set; }

	public virtual void ConfirmOpen(SC_SkinInfo msg)
	{
	}

	public virtual void OnBuy(SC_BuySkin msg)
	{
	}

	public virtual void OnBuyPackage(SC_BuySkin_Package msg)
	{
	}

	public virtual void OnEquip()
	{
	}
}
