/*
 * On each fixed update, while the collection subscene is loaded, turns off its collection panel's
 * scroll panel.
 */
using UnityEngine;

public class TR_CHAIN_8 : TutorialState
{
    void FixedUpdate()
    {
        SubScene_Collection collect = (SubScene_Collection)SubSceneManager.Instance.GetLoadedSubScene(eSUBSCENE.COLLECTION);
        if (collect != null)
        {
            collect.m_CollectionPanel.m_ScrollPanel.enabled = false;
        }
    }
}
