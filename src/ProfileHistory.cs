/*
 * Shows a profile's history entries five to a page, with left and right buttons to move between
 * pages. SetHistory stores the array, counts the entries whose type and value are both nonzero,
 * works out the last page index and draws page 0. The click handlers move the page and keep it
 * between 0 and m_nTotalPage, then redraw through UpdateHistoryPage. UpdateHistoryPage fills the
 * item slots and the "current/total" label, and toggles the arrow buttons.
 */
using UnityEngine;

public class ProfileHistory : MonoBehaviour
{
    public UILabel				LabelTitle;
    public UILabel				LabelPage;

    public UIButtonMessage BtnLeft;
    public UIButtonMessage BtnRight;

    BasicHistory[] m_History;

    const int c_nMaxCountPage = 5;

    public ProfileHistoryItem[] ar_HistoryItem = new ProfileHistoryItem[c_nMaxCountPage];

    int m_nCurPage;
    int m_nTotalPage;
    int m_nValidDataLengh;

    void Start()
    {
        LabelTitle.text = SingletonBehaviour<DBManager>.Instance.GetText("history_main_title");
    }

    public void SetHistory(BasicHistory[] ProfileHistory)
    {
        // LabelPage is looked up again here from the child named LabelPage, replacing whatever
        // reference was assigned in the inspector.
        LabelPage = transform.Find("LabelPage").GetComponent<UILabel>();
        
        m_History = ProfileHistory;

        m_nValidDataLengh = 0;
        for(int i = 0; i < m_History.Length; ++i)
        {
            if(m_History[i].type == 0 || m_History[i].value == 0) continue;

            ++m_nValidDataLengh;
        }
        
        m_nCurPage = 0;
        // Zero-based index of the last page. For example, 12 valid entries give (12 - 1) / 5 = 2,
        // which makes three pages. With 0 valid entries, C# integer division truncates -1 / 5 to
        // 0, so there is still one page.
        m_nTotalPage = ( m_nValidDataLengh - 1 ) / c_nMaxCountPage;

        UpdateHistoryPage();
    }

    void UpdateHistoryPage()
    {
        // Array index of the first slot on this page; page 2 starts at 10.
        int nIndex = m_nCurPage * c_nMaxCountPage;
        
        for(int i = 0; i < c_nMaxCountPage; ++i)
        {
            // Slots at or past the valid count are cleared. Earlier slots read m_History at that
            // same raw index.
            if(nIndex < m_nValidDataLengh)
            {
                ar_HistoryItem[i].SetHistoryItem(m_History[nIndex].type, m_History[nIndex].value, m_History[nIndex].date);
            }
            else
            {
                ar_HistoryItem[i].SetNoHistoryItem();
            }

            ++nIndex;
        }

        // Shown one-based, so the last page of a 12-entry history reads "3/3".
        LabelPage.text = (m_nCurPage + 1) + "/" +(m_nTotalPage + 1) ;
        
        bool bEnable;
        // Each button's "Enable" child is hidden at its end of the range: the left one on page 0
        // and the right one on the last page.
        bEnable = m_nCurPage == 0 ? false : true;
        BtnLeft.transform.Find("Enable").gameObject.SetActive(bEnable);

        bEnable = m_nCurPage == m_nTotalPage ? false : true;
        BtnRight.transform.Find("Enable").gameObject.SetActive(bEnable);
    }

    void LeftBtnClick()
    {
        --m_nCurPage;
        // Keeps the page at or above 0 even when the click comes on the first page.
        if(m_nCurPage <= 0)
        {
            m_nCurPage = 0;
        }

        UpdateHistoryPage();
    }

    void RightBtnClick()
    {
        ++m_nCurPage;
        // Caps the page at m_nTotalPage, so extra right clicks on the last page just redraw it.
        if(m_nCurPage >= m_nTotalPage)
        {
            m_nCurPage = m_nTotalPage;
        }

        UpdateHistoryPage();
    }
}
