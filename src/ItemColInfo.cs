/*
 * Shows one collection item as a spirit stone icon, with a glow for items whose It_rare is 2. A
 * click passes the item to PopupOpenAction when both are set.
 */
using System;
using UnityEngine;

public class ItemColInfo : MonoBehaviour
{
    public SpiritStoneBehaviour m_SpiritStone;
    public UISpriteAnimationInstant m_GlowAni;

    private Item m_Item;

    public Item ItemInfo
    {
        get
        {
            return m_Item;
        }
        set
        {
            m_Item = value;
            if (m_Item == null)
            {
                m_SpiritStone.StoneInfo = null;
            }
            else
            {
                // The icon is a stone built from the item's key with a count of 1.
                m_SpiritStone.StoneInfo = new SpiritStone(0, m_Item.Key, 1, false);

                if (m_Item.It_rare == 2)
                {
                    m_GlowAni.enabled = true;
                    m_GlowAni.GetComponent<UISprite>().alpha = 0.5f;

                    // After each glow run, Reset is invoked on the animation one second later, so
                    // the glow keeps repeating.
                    m_GlowAni.OnFinished = delegate ()
                    {
                        m_GlowAni.Invoke("Reset", 1f);
                    };
                }
            }
        }
    }

    public Action<Item> PopupOpenAction
    {
        get;
        set;
    }

    private void OnClickItemCollection()
    {
        if (PopupOpenAction != null && ItemInfo != null)
        {
            PopupOpenAction(ItemInfo);
        }
    }
}
