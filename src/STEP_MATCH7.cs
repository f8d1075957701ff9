/*
 * On each fixed update, while the friend subscene is loaded, turns off drag handling on every
 * friend list item. Because this repeats every tick, items that appear later are disabled as well.
 */
using UnityEngine;

public class STEP_MATCH7 : TutorialState
{
    void FixedUpdate()
    {
        SubScene_Friend subFriend = (SubScene_Friend)SubSceneManager.Instance.GetLoadedSubScene(eSUBSCENE.FRIEND);
        if (subFriend != null)
        {
            for (int i = 0; i < subFriend.m_FriendListPanel.m_FriendListItems.Length; ++i)
            {
                subFriend.m_FriendListPanel.m_FriendListItems[i].GetComponent<UIDragPanelContents>().enabled = false;
            }
        }
    }
}
