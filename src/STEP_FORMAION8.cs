/*
 * Each physics step, aims SetPossibleBG and the TT_Arrow tooltip at the first active, undeployed
 * default card in the card manage list. It hides the step while that sub-scene is closed. The card
 * looked for is c_nWomanCardId when DefaultCard is 2 and c_nManCardId otherwise.
 */
using UnityEngine;

public class STEP_FORMAION8 : TutorialState
{
    private const int c_nManCardId = 10121;
    private const int c_nWomanCardId = 10202;

    private Transform m_ParentCardList;
    private Transform m_ParentScrollGrid;
    private Vector3 m_ValidPos;

    void FixedUpdate()
    {
        Transform rootTrans = SingletonBehaviour<TutorialManager>.Instance.transform.parent;
        Transform subScene = rootTrans.Find("SubScene_CardManage");
        if (subScene == null)
        {
            ShowState(false);
            return;
        }
        else
        {
            ShowState(true);
        }

        Transform pannel = rootTrans.Find("SubScene_CardManage").Find("CardManagePanel");
        m_ParentCardList = pannel.GetComponent<CardManageMain>().m_CardListUI.transform;
        m_ParentScrollGrid = m_ParentCardList.Find("ScrollPanel").Find("Grid");

        // The target is the sum of the list's, the grid's and the chosen entry's local positions.
        // If no matching undeployed card is found, tmpPos stays zero and the grid origin is used.
        m_ValidPos = m_ParentCardList.localPosition + m_ParentScrollGrid.localPosition;

        Vector3 tmpPos = Vector3.zero;

        foreach (Transform childCardList in m_ParentScrollGrid)
        {

            CardListUIContent content = childCardList.GetComponent<CardListUIContent>();


            if (content.CardInfo == null) continue;
            if (!content.gameObject.activeSelf) continue;

            if (SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.DefaultCard == 2 && content.CardInfo.CharInfo.Ch_ID != c_nWomanCardId) continue;
            if (SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.DefaultCard != 2 && content.CardInfo.CharInfo.Ch_ID != c_nManCardId) continue;

            if (!content.IsDeployed)
            {
                tmpPos = childCardList.transform.localPosition;
                break;
            }
        }

        m_ValidPos = m_ValidPos + tmpPos;

        SingletonBehaviour<TutorialManager>.Instance.SetPossibleBG(m_ValidPos);


        GameObject toolTip = SingletonBehaviour<TutorialManager>.Instance.GetObject("TT_Arrow");

        if (toolTip != null)
        {
            // The arrow sits at the same point, shifted 50 units along Vector3.back.
            toolTip.transform.localPosition = m_ValidPos + (Vector3.back * 50f);
        }
    }
}
