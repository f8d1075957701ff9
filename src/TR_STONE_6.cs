/*
 * On each fixed update, turns main menu background dragging back on and searches the spirit stone
 * list for the first active, undeployed entry. It then points the tutorial highlight and the
 * TT_Arrow object at that entry. If the player cannot afford to enchant the entry, or no entry is
 * found on enough ticks, the trigger tutorial jumps to step 14.
 */
using UnityEngine;

public class TR_STONE_6 : TutorialState
{
    /// <summary>
    /// Counts ticks that found no usable stone. It is never reset, so misses add up across all
    /// ticks, not only consecutive ones.
    /// </summary>
    int nCantFindCount = 0;
    int nMaxCheckCount = 100;
    /// <summary>
    /// This is a field, so a stone found on an earlier tick is still price-checked on a tick that
    /// finds none.
    /// </summary>
    SpiritStoneListUIContent FindItem = null;

    void FixedUpdate()
    {
        if (MenuMain.instance != null)
        {
            MenuMain.instance.background.GetComponent<UIDraggablePanel>().enabled = true;
        }

        bool bFind = false;
        Vector3 PossitionVec = Vector3.zero;

        SpiritStoneListUI lsit = MsgBoxManager.Instance.SpiritStoneMain.m_SpiritStoneListUI;
        Transform t = lsit.m_ScrollPanel.transform.Find("Grid");
        for (int i = 0; i < lsit.m_StoneContentList.Count; ++i)
        {
            SpiritStoneListUIContent cont = lsit.m_StoneContentList[i];

            if (cont == null)
                continue;

            if (!cont.gameObject.activeSelf)
                continue;

            if (!cont.IsDeployed)
            {
                bFind = true;
                PossitionVec = cont.transform.localPosition;
                FindItem = cont;
                break;
            }
        }
        if (FindItem != null)
        {
            int nEnchantPrice = NumValCalculator.CalcSpiritStoneEnchantPrice(FindItem.StoneInfo);

            if (SingletonBehaviour<PlayerAssetManager>.Instance.Gold < nEnchantPrice)
            {
                bFind = false;
                // Setting the count to the maximum makes the increment below cross it at once; for
                // example, 100 becomes 101 and the step jumps.
                nCantFindCount = nMaxCheckCount;
            }
        }
        if (!bFind)
        {
            ++nCantFindCount;

            if (nCantFindCount >= nMaxCheckCount)
            {
                SingletonBehaviour<TutorialManager>.Instance.SetTutorialStep(eTutorialType.TRIGGER, 14);
                return;
            }
        }


        // Adds the x and y offsets of the list and its Grid to the entry's local position to place
        // it in the list's parent space. When nothing was found, only these offsets remain.
        PossitionVec += Vector3.right * lsit.transform.localPosition.x + Vector3.up * lsit.transform.localPosition.y;
        PossitionVec += Vector3.right * t.localPosition.x + Vector3.up * t.localPosition.y;

        SingletonBehaviour<TutorialManager>.Instance.SetPossibleBG(PossitionVec);

        GameObject FingerObject = SingletonBehaviour<TutorialManager>.Instance.GetObject("TT_Arrow");
        if (FingerObject != null)
            FingerObject.transform.localPosition = PossitionVec + Vector3.back * 50.0f;
    }
}
