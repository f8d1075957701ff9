/*
 * Builds the match shop list from a server message. For each of msg.count entries it reads a
 * fixed-size record from the network receive buffer, spawns a list item under the grid and fills
 * it.
 */
using UnityEngine;

public class MatchShopListItems : MonoBehaviour
{
    public UIGrid m_Grid;
    public GameObject m_MatchShopListItemPrefab;

    public void Reset(SC_ShopMatch_List msg, int attachedInfoStartOffset)
    {
        int infoSize = CNetConverter.GetSize<BasicMatchMakret>();

        for (int i = 0; i < msg.count; i++)
        {
            // Entry i starts at offset + i * infoSize; e.g. with a size of 20 and an offset of 8,
            // entry 2 starts at 48.
            BasicMatchMakret data = SingletonBehaviour<NetworkManager>.Instance.RecvBuf.ByteArrayToObject<BasicMatchMakret>(attachedInfoStartOffset + i * infoSize);
            
            GameObject obj = NGUITools.AddChild(m_Grid.gameObject, m_MatchShopListItemPrefab);
            obj.name = string.Format("MatchShopListItem{0}", i);
            obj.GetComponent<MatchShopListItem>().SetData(data);
        }

        // The grid is laid out once, after all children are added.
        m_Grid.Reposition();
    }
}
