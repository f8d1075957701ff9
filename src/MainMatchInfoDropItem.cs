/*
 * Shows one drop entry as either a character thumbnail or a spirit stone for an item.
 * UpdateScrollItem casts the list's data object, and assigning either property refreshes the
 * visuals right away by toggling which widget is active.
 */
using UnityEngine;

public class MainMatchInfoDropItem : UIScrollListItemBase
{
    public UISprite SprCard;
    public SpiritStoneBehaviour SpiritStone;

    private Character m_DropCharacterData;
    private Item m_DropItemData;

    public Character DropCharacterData
    {
        get
        {
            return m_DropCharacterData;
        }
        set
        {
            m_DropCharacterData = value;
            UpdateDropItemCharacter();
        }
    }
    public Item DropItemData
    {
        get
        {
            return m_DropItemData;
        }
        set
        {
            m_DropItemData = value;
            UpdateDropItemItem();
        }
    }

    /// <summary>
    /// A data object that is neither a Character nor an Item leaves the item unchanged.
    /// </summary>
    public override void UpdateScrollItem()
    {
        Character charInfo = dataObject as Character;
        Item iteminfo = dataObject as Item;

        if (charInfo != null)
        {
            DropCharacterData = charInfo;
        }
        else if (iteminfo != null)
        {
            DropItemData = iteminfo;
        }
    }

    private void UpdateDropItemCharacter()
    {
        SprCard.gameObject.SetActive(true);
        SpiritStone.gameObject.SetActive(false);

        Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(SprCard, DropCharacterData);
    }

    private void UpdateDropItemItem()
    {
        SprCard.gameObject.SetActive(false);
        SpiritStone.gameObject.SetActive(true);

        // Assigning StoneInfo gives the widget a new SpiritStone built from the item's Key.
        SpiritStone.StoneInfo = new SpiritStone(0, DropItemData.Key, 1, false);
    }
}
