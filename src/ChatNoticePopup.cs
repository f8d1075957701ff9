/*
 * Opens a popup listing the chat server's notice lines, skipping blank ones. It creates one line
 * object per notice under a table and repositions the table. Closing hides the popup and its back
 * cover. On disable, every line object under the table is destroyed immediately, so each open
 * rebuilds the list from scratch.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChatNoticePopup : MonoBehaviour
{
    public GameObject m_BackCover;
    public UITable m_Contents;
    public GameObject m_LinePrefab;

    void OnDisable()
    {
        ChatNoticeLine[] items = m_Contents.GetComponentsInChildren<ChatNoticeLine>(true) as ChatNoticeLine[];

        foreach (var item in items)
        {
            GameObject.DestroyImmediate(item.gameObject);
        }
    }

    public void Open(bool flag, ChatMessage msg = null)
    {
        if (flag)
        {
            m_BackCover.SetActive(true);
            this.gameObject.SetActive(true);

            // create notice list
            List<string> notice = SingletonBehaviour<ChatNetworkManager>.Instance.Notice;

            int idx = 0;

            List<string> noticeFiltered = new List<string>();
            foreach (var line in notice)
            {
                // Lines that are only whitespace are dropped; the lines that are kept are shown
                // untrimmed.
                if (string.IsNullOrEmpty(line.Trim())) continue;
                noticeFiltered.Add(line);
            }

            foreach (var line in noticeFiltered)
            {
                GameObject item = CreateNewItem(idx++);
                ChatNoticeLine lineLabel = item.GetComponent<ChatNoticeLine>();
                // idx has already been incremented here, so it equals the count only for the final
                // line, which is drawn without a separator.
                lineLabel.SetData(line, idx == noticeFiltered.Count);
            }

            m_Contents.Reposition();
        }
        else
        {
            m_BackCover.SetActive(false);
            this.gameObject.SetActive(false);
        }
    }

    GameObject CreateNewItem(int index)
    {
        GameObject go = Instantiate(m_LinePrefab) as GameObject;
        go.transform.parent = m_Contents.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        // Names are zero-padded to four digits (index 7 gives "0007"), so they keep creation order
        // when compared as text.
        go.name = string.Format("{0:d4}", index);

        return go;
    }

    void OnClickCloseBtn()
    {
        Open(false, null);
    }
}
