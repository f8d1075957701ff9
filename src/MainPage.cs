/*
 * Shows at most one of three child pages at a time, and slides the whole panel in or out with its
 * TweenPosition. All pages start hidden until setPage picks one.
 */
using UnityEngine;

//*********************************
// 메인 페이지 (홈,편성,관리)
//*********************************
public class MainPage : MonoBehaviour
{
    #region Public Varialbles
    public TweenPosition TwPos;
    public GameObject page1;
    public GameObject page2;
    public GameObject page3;
    #endregion Public Varialbles

    #region Start
    //=========================================================
    // Start
    //=========================================================
    void Start()
    {
        page1.SetActive(false);
        page2.SetActive(false);
        page3.SetActive(false);
    }
    #endregion Start

    //=========================================================
    // 페이지 설정
    //========================================================= 
    public void setPage(int page)
    {
        page1.SetActive(false);
        page2.SetActive(false);
        page3.SetActive(false);

        // Every page is turned off first, so exactly one stays active. 0 selects page1, 1 selects
        // page2, and any other value (negative, 2 or above) falls through to page3.
        if (page == 0)
            page1.SetActive(true);
        else if (page == 1)
            page2.SetActive(true);
        else
            page3.SetActive(true);     
    }

    //=========================================================
    // 표시 설정
    //=========================================================
    public void SetShow(bool bShow)
    {
        // Play(false) runs the tween in reverse to hide the panel. Reset then starts it from the
        // beginning of that direction.
        TwPos.Play(bShow);
        TwPos.Reset();
    }
}
