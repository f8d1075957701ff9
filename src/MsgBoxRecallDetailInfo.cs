/*
 * Shows a scrolling list with one row per recall target card. Open clears the grid, resets the
 * scroll position, instantiates a RecallCharContent row for each card, passing its index, the card
 * and the reward id, and repositions the grid. The popup is registered for the back key while
 * enabled, and the back key hides it.
 */
using System.Collections.Generic;
using UnityEngine;

public class MsgBoxRecallDetailInfo : MonoBehaviour
{
    public UIDraggablePanel m_ScrollPanel;
    public UIGrid m_Grid;
    public GameObject m_RecallCharContentPrefab;

    private void OnEnable()
    {
        AppBackButtonManager.Instance.AddObject(this);
    }

    void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }

    void AppBackButtonClick()
    {
        OnClickCloseBtn();
    }

    public void Open(List<InvenCard> targetCardList, int rewardBaseID)
    {
        gameObject.SetActive(true);

        RecallCharContent[] contents = m_Grid.GetComponentsInChildren<RecallCharContent>();
        for (int i = 0; i < contents.Length; i++)
        {
            // DestroyImmediate removes the old rows at once, so Reposition below lays out only the
            // new ones.
            DestroyImmediate(contents[i].gameObject);
        }

        m_ScrollPanel.ResetPositionOrigin();

        GameObject newContentObj = null;
        for (int i = 0; i < targetCardList.Count; i++)
        {
            newContentObj = Instantiate(m_RecallCharContentPrefab) as GameObject;
            newContentObj.transform.parent = m_Grid.transform;
            // Scale and position are reset after parenting so each row starts at the grid's own
            // scale and origin before Reposition.
            newContentObj.transform.localScale = Vector3.one;
            newContentObj.transform.localPosition = Vector3.zero;
            newContentObj.GetComponent<RecallCharContent>().SetData(i, targetCardList[i], rewardBaseID);
        }

        m_Grid.Reposition();
    }

    private void OnClickCloseBtn()
    {
        gameObject.SetActive(false);
    }
}
