/*
 * Shows where a spirit stone comes from, using one of three layouts picked by the item's rarity.
 * Common and rare layouts show the item as a top stone, a zodiac title coloured by element, and
 * the stones passed in the list. The unique layout shows the item and a combine hint text chosen
 * by element. While enabled, the popup registers with the back button manager, so the back button
 * closes it through AppBackButtonClick. OpenStoneInfo shows a single stone in the unique top slot
 * without switching layouts.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoneCollectionPopupBehaviour : MonoBehaviour
{
    public GameObject m_CommonBox = null;
    public GameObject m_RareBox = null;
    public GameObject m_UniqueBox = null;

    // 일반
    public SpiritStoneBehaviour m_CmnTop = null;
    public UILabel m_CmnTitle = null;
    public List<SpiritStoneBehaviour> m_CmnStones = null;

    // 레어
    public SpiritStoneBehaviour m_RareTop = null;
    public UILabel m_RareTitle = null;
    public List<SpiritStoneBehaviour> m_RareStones = null;
    public UIStaticLabel m_RareCanUnique = null;

    // 유니크
    public SpiritStoneBehaviour m_RareUnique = null;
    public SpiritStoneBehaviour m_UniqueRare = null;
    public UILabel m_UniqueBaseRare = null;
    public UILabel m_UniqueBaseRareJP = null;
    public SpiritStoneBehaviour m_UniqueTop = null;

    // 그리드
    public UIGrid m_CommonBoxGrid = null;
    public UIGrid m_RareBoxGrid = null;

    private void Awake()
    {
        if(null != m_CommonBoxGrid)
        {
            // Both stone grids are set to two columns with 150-unit rows before any Open call lays
            // out stones.
            m_CommonBoxGrid.maxPerLine = 2;
            m_CommonBoxGrid.cellHeight = 150f;
        }

        if(null != m_RareBoxGrid)
        {
            m_RareBoxGrid.maxPerLine = 2;
            m_RareBoxGrid.cellHeight = 150f;
        }
    }

    private void OnEnable()
    {
        AppBackButtonManager.Instance.AddObject(this);
    }

    private void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }

    public void Open(Item item, List<SpiritStone> itemList)
    {
        // The object is activated before the null check, so a null item still passes through
        // OnEnable and then Close.
        gameObject.SetActive(true);

        if(null == item)
        {
            Close();
            return;
        }

        // All three boxes are hidden first, so a rarity not handled by the switch leaves no box
        // visible.
        m_CommonBox.SetActive(false);
        m_RareBox.SetActive(false);
        m_UniqueBox.SetActive(false);

        switch((eSpiritRare)item.It_rare)
        {
            case eSpiritRare.COMMON: OpenCommon(item, itemList); break;
            case eSpiritRare.RARE: OpenRare(item, itemList); break;
            case eSpiritRare.UNIQUE: OpenUnique(item, itemList); break;
        }
    }

    private void OpenCommon(Item item, List<SpiritStone> itemList)
    {
        m_CommonBox.SetActive(true);

        // The top stone is a new SpiritStone built from the item's ID rather than from an entry in
        // itemList.
        m_CmnTop.StoneInfo = new SpiritStone(0, item.It_ID, 1, false);

        // The text key uses the icon word padded to two digits; for example, 7 gives
        // "ui_item_collect_ref_zodiac_07".
        m_CmnTitle.text = SingletonBehaviour<DBManager>.Instance.GetText(string.Format("ui_item_collect_ref_zodiac_{0:d2}", item.It_Icon_word));
        m_CmnTitle.color = SpiritStoneBehaviour.GetRuneColor(item.It_Element);

        // One slot is filled per list entry, so m_CmnStones needs at least itemList.Count entries;
        // slots past that count keep their earlier StoneInfo.
        for(int i = 0; itemList.Count > i; ++i)
        {
            m_CmnStones[i].StoneInfo = itemList[i];
        }
    }

    private void OpenRare(Item item, List<SpiritStone> itemList)
    {
        m_RareBox.SetActive(true);

        m_RareTop.StoneInfo = new SpiritStone(0, item.It_ID, 1, false);

        m_RareTitle.text = SingletonBehaviour<DBManager>.Instance.GetText(string.Format("ui_item_collect_ref_zodiac_{0:d2}", item.It_Icon_word));
        m_RareTitle.color = SpiritStoneBehaviour.GetRuneColor(item.It_Element);

        // Same rule as the common layout: m_RareStones must have at least as many slots as
        // itemList has entries.
        for(int i = 0; itemList.Count > i; ++i)
        {
            m_RareStones[i].StoneInfo = itemList[i];
        }
    }

    private void OpenUnique(Item item, List<SpiritStone> itemList)
    {
        m_UniqueBox.SetActive(true);

        m_UniqueTop.StoneInfo = new SpiritStone(0, item.It_ID, 1, false);

        // Elements other than these five leave the label text from an earlier opening.
        switch(item.It_Element)
        {
            case eChElement.fire:
                m_UniqueBaseRareJP.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_item_collect_ref_get_combine1");
                break;

            case eChElement.wind:
                m_UniqueBaseRareJP.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_item_collect_ref_get_combine2");
                break;

            case eChElement.electric:
                m_UniqueBaseRareJP.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_item_collect_ref_get_combine3");
                break;

            case eChElement.light:
                m_UniqueBaseRareJP.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_item_collect_ref_get_combine4");
                break;

            case eChElement.darkness:
                m_UniqueBaseRareJP.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_item_collect_ref_get_combine5");
                break;
        }

        // The colour is fixed at RGB 213, 194, 165, scaled into the 0 to 1 range Unity colours
        // use.
        m_UniqueBaseRareJP.color = new Color(213 / 255f, 194 / 255f, 165 / 255f);
    }

    public void OpenStoneInfo(SpiritStone stone)
    {
        if(null == stone)
        {
            return;
        }

        // No box is switched here, so whichever box was last visible stays visible around the
        // stone.
        gameObject.SetActive(true);

        m_UniqueTop.StoneInfo = stone;
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    private void OnClickCloseBtn()
    {
        Close();
    }

    public void AppBackButtonClick()
    {
        // Called through the back button manager while the popup is registered in OnEnable.
        OnClickCloseBtn();
    }
}
