/*
 * Builds the long pass target popup: one row per formation position, each holding one item per
 * card, where only cards in the passer's line are clickable. A click writes the pass choice into
 * BattlePlayManager, runs the caller's action and destroys the popup. While enabled, the popup is
 * registered with AppBackButtonManager and sets its Waiting flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleLongPassTargetPopup : MonoBehaviour
{
    private const float c_fItemSpace = 110.0f;
    
    public GameObject PrefabLongPassTargetItem;
    
    public Transform[] arTeamInfoTransform = new Transform[4];
    /// <summary>
    /// Holds one array per row and is rebuilt on each CreateTeamInfoItem; a row with no cards gets
    /// an empty array.
    /// </summary>
    public List<Transform[]> arTeamInfoItemList = new List<Transform[]>();

    Player LongPassUser;
    BattleCard LongPassBattleCard;
    System.Action ActionTargetClick;
    
    void OnEnable()
    {
        AppBackButtonManager.Instance.AddObject(this);
        AppBackButtonManager.Instance.Waiting = true;
	}

    void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
	}
	
	public void SetPopup(Player player, BattleCard LongPassCard, System.Action EndActionTargetClick)
    {
        LongPassUser = player;
        LongPassBattleCard = LongPassCard;
        ActionTargetClick = EndActionTargetClick;

        CreateTeamInfoItems();
    }

    public void CreateTeamInfoItems()
    {
        CreateTeamInfoItem(LongPassUser, arTeamInfoTransform, arTeamInfoItemList);
    }

    public void CreateTeamInfoItem(User player, Transform[] arTeamInfoTransform, List<Transform[]> arTeamInfoItemList)
    {
        // Old items are destroyed before rebuilding, so calling again does not stack rows.
        arTeamInfoItemList.Clear();
        foreach (Transform transform in arTeamInfoTransform)
        {
            foreach (Transform item in transform)
            {
                Destroy(item.gameObject);
            }
        }

        eBATTLEPLAY_POSITION ePosition = BattlePlayManager.Instance.GetLongPassLine(LongPassBattleCard);

        // nIndex runs across all rows, so cards are taken in row order. With 2 cards in row 0, row
        // 1's first item gets card 2 while its j is 0.
        int nIndex = 0;
        for (int i = 0; i < 4; ++i)
        {
            int nCount = player.GetFormationCardCont((eBATTLEPLAY_POSITION)i);
            float fPostion = UIUtil.GetFirstPositionByCenterAlign(0.0f, c_fItemSpace, nCount, 0.0f);
            
            Transform[] newTransforms = new Transform[nCount];
            arTeamInfoItemList.Add(newTransforms);

            for (int j = 0; j < nCount; ++j)
            {
                GameObject newObject = NGUITools.AddChild(arTeamInfoTransform[i].gameObject, PrefabLongPassTargetItem);
                newObject.transform.localPosition = Vector3.right * (fPostion + c_fItemSpace * j);

                // Only the row whose index equals the passer's line gets targetable items.
                newObject.GetComponent<BattleLongPassTargetItem>().SetItem(LongPassBattleCard.m_CardInfo, player.GetCard(nIndex), j, nCount, this, (int)ePosition == i);

                newTransforms[j] = newObject.transform;
                ++nIndex;
            }
        }
    }

    public void LongPassTargetClick(Card CardInfo, int Index, int LineCount)
    {
        // LongPassCard is taken from BallOwnCard, not from the card given to SetPopup.
        BattlePlayManager.Instance.LongPassCard = BattlePlayManager.Instance.BallOwnCard.m_CardInfo;
        BattlePlayManager.Instance.LongPassReceiveCard = CardInfo;
        BattlePlayManager.Instance.LongPassFindIndex = Index;
        // The slot index and the line's card count map to a detail position through
        // CardPanelManager.
        BattlePlayManager.Instance.eLongPassDetailPos = CardPanelManager.Instance.GetDetailPos(BattlePlayManager.Instance.LongPassFindIndex, LineCount);
        
        if (ActionTargetClick != null)
            ActionTargetClick();

        // Destroying the popup also runs OnDisable, which removes it from AppBackButtonManager.
        Destroy(gameObject);
    }
}
