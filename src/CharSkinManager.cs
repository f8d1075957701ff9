/*
 * Keeps, per character base id, the equipped basic and special skin and the open state of each
 * special skin. Server packets fill it, and buy and equip replies update it. Skin ids map to slots
 * through the character's GetSkinIdx: index 0 has no slot, and index n uses special_open[n-1].
 * HasSkin and HasAllSkin answer ownership from this data, and two methods sum stat and luck
 * bonuses from open skins. One registered message box waits for replies, and each handler passes
 * the reply to it once and clears it.
 */
using UnityEngine;
using System.Collections.Generic;       // Dictionary 사용하려면 _don't forget this_ !!!


public class EquipedSkinInfo
{
    public byte basic_skin;
    /// <summary>
    /// Stored as skin index plus one by OnRecvEquipSkin, or 0 for equip_type 2. GetIncStatBySkin
    /// compares it as special_skin - 1, so 0 matches no slot.
    /// </summary>
    public byte special_skin;
    /// <summary>
    /// One flag per special skin slot. Valid indices are 0 to 6.
    /// </summary>
    public bool[] special_open = new bool[7];
}

public class CharSkinManager : Singleton<CharSkinManager>
{
	private MsgBoxSkinBase m_WaitMsgBox;
    private Dictionary<int, EquipedSkinInfo> m_EquipedSkinInfoDic = new Dictionary<int, EquipedSkinInfo>();

	public void Clear()
	{
		m_EquipedSkinInfoDic.Clear();
	}

    /// <summary>
    /// Creates the entry if it is missing, then overwrites both equipped values and unpacks the
    /// special_open bit field into the flag array.
    /// </summary>
    public void AddInfo(ref BasicEquipedSkinInfo _info)
    {
        EquipedSkinInfo equipedInfo = null;
        if (!m_EquipedSkinInfoDic.TryGetValue(_info.card_base_id, out equipedInfo))
        {
            equipedInfo = new EquipedSkinInfo();
            m_EquipedSkinInfoDic.Add(_info.card_base_id, equipedInfo);
        }

        equipedInfo.basic_skin = _info.basic_skin;
        equipedInfo.special_skin = _info.special_skin;
        Util.BitToArray(_info.special_open, ref equipedInfo.special_open);
    }

    public EquipedSkinInfo GetInfo(int base_id)
    {
        EquipedSkinInfo info = null;
        if (m_EquipedSkinInfoDic.TryGetValue(base_id, out info))
            return info;

        return null;
    }

    /// <summary>
    /// Returns false when the skin, the character or the info is missing, or when the index is 0 or
    /// less. For example, a GetSkinIdx result of 2 checks special_open[1].
    /// </summary>
    public bool HasSkin(int skin_id)
    {
        CharacterSkin skin = DBManager.Instance.GetCharacterSkin(skin_id);
        if (skin != null)
        {
            EquipedSkinInfo info = GetInfo(skin.base_id);
            Character ch = DBManager.Instance.GetCharacter(skin.base_id);
            if (info != null && ch != null)
            {
                int skinIdx = ch.GetSkinIdx(skin_id);
                if(skinIdx > 0 && info.special_open[(skinIdx - 1)])
                    return true;
            }
        }
        return false;

    }

    /// <summary>
    /// Pack_skin_ids ends at the first 0. An empty list, or one that starts with 0, counts as all
    /// owned.
    /// </summary>
    public bool HasAllSkin(SkinPackage packInfo)
    {
        for (int i = 0; i < packInfo.Pack_skin_ids.Length; ++i)
        {
            if (packInfo.Pack_skin_ids[i] == 0)
                break;
            if (!HasSkin(packInfo.Pack_skin_ids[i]))
                return false;
        }
        return true;
    }

    public void SetOpenSpecialSkin(int skin_id)
    {
        CharacterSkin skin = DBManager.Instance.GetCharacterSkin(skin_id);
        if (skin != null)
        {
            Character ch = DBManager.Instance.GetCharacter(skin.base_id);
            if (ch != null)
            { 
                int skinIdx = ch.GetSkinIdx(skin_id);
                if (skinIdx > 0)
                    SetOpenSpecialSkin(skin.base_id, (skinIdx -1));
            }
        }
    }

    /// <summary>
    /// Creates the entry if it is missing. skinIdx is zero-based and must be below 7.
    /// </summary>
    public void SetOpenSpecialSkin(int base_id, int skinIdx)
    {
        EquipedSkinInfo info = GetInfo(base_id);
        if (info == null)
        {
            info = new EquipedSkinInfo();
            m_EquipedSkinInfoDic.Add(base_id, info);
        }

        info.special_open[skinIdx] = true;
    }

    private void SetEquipSkin(int base_id, eSkinType skinType, byte equip)
    {
        EquipedSkinInfo info = GetInfo(base_id);
        if (info == null)
        {
            info = new EquipedSkinInfo();
            m_EquipedSkinInfoDic.Add(base_id, info);
        }

        if (skinType == eSkinType.BASIC)         info.basic_skin = equip;
        else                                     info.special_skin = equip;

    }
	
    /// <summary>
    /// Because &amp;&amp; binds tighter than ||, IsApplyStatByOutside alone takes the first branch.
    /// That branch adds Ch_status only for the slot that is both open and equipped. The loop reads
    /// special_open[i] for every entry of Ch_Skins, so a character needs 7 skins or fewer. Friend
    /// cards in the other branch use their own equipped skin.
    /// </summary>
    public int GetIncStatBySkin(InvenCard card)
    {
        int statUP = 0;
        
        // 友人カード含む全てのカードは、持っているスキンによって能力UP受けとる。
        if (card.UsingChapter != eCHAPTER.CLUB && Inventory.Instance.HasCard(card.Handle) || card.IsApplyStatByOutside)
        {
            EquipedSkinInfo info = GetInfo(card.CharInfo.Ch_Number);
            if (info != null) 
            {
                for (int i = 0; i < card.CharInfo.Ch_Skins.Length; ++i) 
                {
                    if (info.special_open[i] && info.special_skin - 1 == i)
                    {
                        CharacterSkin skin = DBManager.Instance.GetCharacterSkin(card.CharInfo.Ch_Skins[i]);
                        if (skin != null)
                            statUP += skin.Ch_status;
                    }
                }
            }
        }
        else if (card.CardOwner == eINVENCARD_OWN.FRIEND) // 友人カードは装着スキンのステイタス効果を受ける。コストは含めない。
        {   
            CharacterSkin skin = card.EquipedSpecialSkin;
            if(skin != null)
                statUP += skin.Ch_status;
                
        }
    
        return statUP;
    }

    /// <summary>
    /// Unlike stats, luck is summed over every open skin, equipped or not, and only for cards in
    /// the inventory.
    /// </summary>
    public int GetIncCloverBySkin(InvenCard card)
    {
        int cloverUP = 0;
        if (Inventory.Instance.HasCard(card.Handle))
        {
            EquipedSkinInfo info = GetInfo(card.CharInfo.Ch_Number);
            if (info != null) 
            {
                for (int i = 0; i < card.CharInfo.Ch_Skins.Length; ++i)
                {
                    if (info.special_open[i])
                    {
                        CharacterSkin skin = DBManager.Instance.GetCharacterSkin(card.CharInfo.Ch_Skins[i]);
                        if (skin != null)
                            cloverUP += skin.Ch_luck;
                    }
                }
            }
        }
        return cloverUP;
    }

	/// <summary>
	/// Only one box is held; a new registration replaces the earlier one.
	/// </summary>
	public void RegWaitMsgBox(MsgBoxSkinBase msgBox)
	{
		m_WaitMsgBox = msgBox;
	}
	
	public void OnRcvSkinInfo(SC_SkinInfo msg)
    {
        if (m_WaitMsgBox != null)
        {
            // The field is cleared before the callback, so a box that registers again during the
            // callback stays registered.
            MsgBoxSkinBase msgBox = m_WaitMsgBox;
            m_WaitMsgBox = null;
            msgBox.ConfirmOpen(msg);
        }
    }

    public void OnRecvBuySkin(SC_BuySkin msg)
    {
        // Only a zero error_code marks the skin open. The waiting box is notified either way,
        // after the state is updated.
        if (msg.error_code == 0)
        {
            SetOpenSpecialSkin(msg.card_base_id, msg.new_skin_index);
        }
		
		if (m_WaitMsgBox != null)
        {
            MsgBoxSkinBase msgBox = m_WaitMsgBox;
            m_WaitMsgBox = null;
            msgBox.OnBuy(msg);
        }
    }

    public void OnRecvBuySkinPackage(SC_BuySkin_Package msg)
    {
        if (msg.error_code == 0)
        {
            BasicSkinDetailInfo[] packSkinInfo = msg.skin_info;
            for (int i = 0; i < packSkinInfo.Length; ++i)
            {
                // Zero skin ids in the reply are skipped.
                if (packSkinInfo[i].skin_id != 0)
                    SetOpenSpecialSkin(packSkinInfo[i].skin_id);
            }
        }

        if (m_WaitMsgBox != null)
        {
            MsgBoxSkinBase msgBox = m_WaitMsgBox;
            m_WaitMsgBox = null;
            msgBox.OnBuyPackage(msg);
        }
    }

    public void OnRecvEquipSkin(SC_EquipSkin msg)
    {
        // Only a zero error_code has any effect, including notifying the box. Equip_type 2 stores
        // 0; any other type stores the index plus one, so index 0 becomes 1.
        if (msg.error_code == 0)
        {
            byte skinIdx = (msg.equip_type == 2) ? (byte)0 : (byte)(msg.equiped_skin_index + 1);
            SetEquipSkin(msg.card_base_id, (eSkinType)msg.skin_type, skinIdx);

            if (m_WaitMsgBox != null)
            {
                MsgBoxSkinBase msgBox = m_WaitMsgBox;
                m_WaitMsgBox = null;
                if (msgBox.CardInfoPopup != null) {
                    msgBox.CardInfoPopup.OnEquipSkin();
                }

				msgBox.OnEquip();
				
            }

            // Refreshes the team formation view and the card management screen when they are
            // showing.
            if (MenuMain.instance != null)
            {
                if (MenuMain.instance.teamformationView != null && MenuMain.instance.teamformationView.IsOpen)
                {
                    MenuMain.instance.teamformationView.RefreshUserPlayerCardImg( msg.card_base_id );
                }
                if (LoadSceneManager.Instance.eLoadScene == eSCENE.MAIN_CARDMANAGE && CardManageMain.Instance != null)
                {
                    CardManageMain.Instance.OnEvolutionFinished();
                }
            }
            
        }
    }
}
