/*
 * Confirms a skin purchase, either a single skin or a skin package, and sends the buy request once
 * the player can pay. Each Open overload records the ids and prices, sets the thumbnail, and opens
 * the box with its own confirm handler. That handler checks Cash and DimensionStone against the
 * stored prices and opens a shortage notice if either is short. Otherwise it registers the parent
 * box with CharSkinManager and sends the request.
 */
using UnityEngine;

public class MsgBoxYN_SkinStoreBuy : MsgBoxYNBehaviour
{
    //<--10N skin
    public UISprite m_SkinImg = null;

    private int m_CharBaseID;
    private int m_SkinID;
    private bool m_IsDiscounting;
    private MsgBoxSkinBase m_ParentMsgBox;

    /// <summary>
    /// Prices shown and checked on confirm; the single-skin Open overwrites them only when the skin
    /// record is found, otherwise earlier values remain.
    /// </summary>
    private int m_NeedCrystal = 0;
    private int m_NeedDimensionStone = 0;

    //ÀÏ¹Ý ½ºÅ² ±¸¸Å
    public void Open(int charBaseID, int skinID, int idx, bool isDiscounting, MsgBoxSkinBase parentMsgBox)
    {
        m_CharBaseID = charBaseID;
        m_SkinID = skinID;
        m_IsDiscounting = isDiscounting;
        m_ParentMsgBox = parentMsgBox;

        // The thumbnail uses the base character record with equipSpecialSkinIdx set to idx + 1, so
        // an idx of 0 is passed as 1.
        Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(m_SkinImg, SingletonBehaviour<DBManager>.Instance.GetCharacter(charBaseID), equipSpecialSkinIdx: (byte)(idx + 1));


        CharacterSkin skinInfo = SingletonBehaviour<DBManager>.Instance.GetCharacterSkin(skinID);
        // ÇÒÀÎ°¡°¡ ÀÖ´Â °æ¿ì
        if (skinInfo != null)
        {
            // The discounted prices come from Eb_Value3 and Eb_Value4, the regular ones from
            // Eb_Value1 and Eb_Value2; for example, with isDiscounting true and Eb_Value3 of 100,
            // the player needs 100 crystals.
            m_NeedCrystal = isDiscounting ? skinInfo.Eb_Value3 : skinInfo.Eb_Value1;
            m_NeedDimensionStone = isDiscounting ? skinInfo.Eb_Value4 : skinInfo.Eb_Value2;
        }

        OpenByFullStrDesc(OnBuy, skinInfo == null ? string.Empty : skinInfo.skinName_id, string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_skin_info"), m_NeedCrystal, m_NeedDimensionStone));
    }

    //ÀÏ¹Ý ½ºÅ² ±¸¸Å ½Ã Á¾·ù¿¡ µû¸¥ ±¸¸Å ¿äÃ»
    private void OnBuy()
    {
        // crystal ºÎÁ·
        if (PlayerAssetManager.Instance.Cash < m_NeedCrystal)
        {
            // For a single skin, a crystal shortage opens the shared go-to-shop box instead of the
            // parent's notice, unlike the package path.
            MsgBoxManager.Instance.MsgBoxYN.OpenGotoShopForBuyCash("ui_ch_skin_store", "ui_cashshop_chrono_shortage");
            return;
        }
        // ¿ø¼®ºÎÁ·
        else if (PlayerAssetManager.Instance.DimensionStone < m_NeedDimensionStone)
        {
            m_ParentMsgBox.m_MsgBoxNotice.OpenShortageDimensionStone();
            return;
        }
        
        // Registration happens only after both balance checks pass, so a shortage never leaves the
        // parent registered.
        CharSkinManager.Instance.RegWaitMsgBox(m_ParentMsgBox);

        CS_BuySkin sendMsg = new CS_BuySkin();
        sendMsg.card_base_id = m_CharBaseID;
        sendMsg.skin_id = m_SkinID;
        // is_sale is sent as 1 or 0, matching the price tier that was used for the balance check.
        sendMsg.is_sale = (byte)(m_IsDiscounting ? 1 : 0);
        NetworkManager.Instance.ReqSendMsg(sendMsg);
    }
    
    //<-- 10N skin pack

    //ÆÐÅ°Áö ½ºÅ² ±¸¸Å ¸Þ¼¼Áö ¹Ú½º ¿ÀÇÂ
    public void Open(int skinPackageID, int needCyrstal, int needDimensionStone, MsgBoxSkinBase parentMsgBox)
    {
        // The package id is kept in m_SkinID, which OnBuyPackage sends as package_id; the
        // character id and discount flag are left untouched on this path.
        m_SkinID = skinPackageID;
        m_ParentMsgBox = parentMsgBox;

        SkinPackage skinPackageInfo = SingletonBehaviour<DBManager>.Instance.GetSkinPackage(skinPackageID);

        Singleton<ResourceManager>.Instance.SetSkinPackThumbnailImgSpr(m_SkinImg, skinPackageInfo);

        // Package prices come from the caller instead of the database, unlike the single-skin
        // overload.
        m_NeedCrystal = needCyrstal;
        m_NeedDimensionStone = needDimensionStone;

        OpenByFullStrDesc(OnBuyPackage, skinPackageInfo == null ? string.Empty : skinPackageInfo.Pack_dc_na, string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_skin_info"), m_NeedCrystal, m_NeedDimensionStone));
    }

    //ÆÐÅ°Áö ½ºÅ² ±¸¸Å ½Ã visual_asset_flag¿¡ µû¸¥ ±¸¸Å ¿äÃ»
    private void OnBuyPackage()
    {
        // crystal ºÎÁ·
        if (PlayerAssetManager.Instance.Cash < m_NeedCrystal)
        {
            m_ParentMsgBox.m_MsgBoxNotice.OpenShortageCrystal();
            return;
        }
        // ¿ø¼®ºÎÁ·
        else if (PlayerAssetManager.Instance.DimensionStone < m_NeedDimensionStone)
        {
            m_ParentMsgBox.m_MsgBoxNotice.OpenShortageDimensionStone();
            return;
        }
        
        CharSkinManager.Instance.RegWaitMsgBox(m_ParentMsgBox);

        CS_BuySkin_Package sendMsg = new CS_BuySkin_Package();
        sendMsg.package_id = m_SkinID;
        NetworkManager.Instance.ReqSendMsg(sendMsg);
    }
}
