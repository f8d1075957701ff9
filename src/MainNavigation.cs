/*
 * Runs the bottom navigation bar. On Start it writes placeholder label texts, sets the rank gauge
 * to half, and plays the attached position tween from its beginning. setShowButtons and
 * setHideButtons move the back and home buttons and the coin and item widgets between two fixed
 * sets of x positions. Hiding is delayed by a coroutine that a show call can cancel. The two press
 * handlers pass navigation on to MenuMain.instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//*********************************
// Main 화면 최하단 네비게이션 클래스
//*********************************
public class MainNavigation : MonoBehaviour
{
    #region Public Varialbles
    public GameObject BackButton;
    public GameObject HomeButton;
    public GameObject CoinIcon;
    public GameObject CoinText;
    public GameObject ItemIcon;
    public GameObject ItemText;

    public GameObject rankText;
    public GameObject nameLabel;
    public GameObject stLabel;
    public GameObject spLabel;

    public GameObject rankGage;
    public GameObject stGage;
    public GameObject stGageTail;
    public GameObject spGage;
    public GameObject spGageTail;
    #endregion Public Varialbles


    #region Start
    //=========================================================
    // Start
    //=========================================================
	void Start()
    {
        initTexts();
        initGages();

        // Calling Play(true) and then Reset() restarts the forward tween from its start, rather
        // than resuming from wherever it last stopped.
        TweenPosition tw = this.GetComponent<TweenPosition>();
        tw.Play(true);
        tw.Reset();
	}



    //=========================================================
    // 텍스트 초기값 설정
    //========================================================= 
    public void initTexts()
    {
        // These six labels get placeholder values only. Real values must be written after Start,
        // or these will overwrite them.
        nameLabel.GetComponent<UILabel>().text ="NAME";
        rankText.GetComponent<UILabel>().text = "1";
        stLabel.GetComponent<UILabel>().text = "0/0";
        spLabel.GetComponent<UILabel>().text = "0/0";
        CoinText.GetComponent<UILabel>().text = "0";
        ItemText.GetComponent<UILabel>().text = "0";
    }
    //=========================================================
    // 게이지 초기값 설정
    //========================================================= 

    public void initGages()
    {
        // Only the rank gauge is set here. stGage, spGage and their tail objects keep whatever
        // values the scene gives them.
        rankGage.GetComponent<UISlider>().sliderValue = 0.5f;
    }
    #endregion Start


    #region Show Hide Buttons
    //=========================================================
    // 버튼 표시
    //=========================================================
    public void setShowButtons()
    {
        StopCoroutine("hide_buttons");
        // Only x changes, and y and z are read back so the vertical layout from the scene is kept.
        // The shown x values sit nearer the centre than the hidden ones. For example, the back
        // button moves from -522 when hidden to -432 when shown, which is 90 units inward.
        BackButton.transform.localPosition = new Vector3(-432, BackButton.transform.localPosition.y, BackButton.transform.localPosition.z);
        HomeButton.transform.localPosition = new Vector3(436, HomeButton.transform.localPosition.y, HomeButton.transform.localPosition.z);

        CoinIcon.transform.localPosition = new Vector3(375, CoinIcon.transform.localPosition.y, CoinIcon.transform.localPosition.z);
        CoinText.transform.localPosition = new Vector3(345, CoinText.transform.localPosition.y, CoinText.transform.localPosition.z);

        ItemIcon.transform.localPosition = new Vector3(-371, ItemIcon.transform.localPosition.y, ItemIcon.transform.localPosition.z);
        ItemText.transform.localPosition = new Vector3(-337, ItemText.transform.localPosition.y, ItemText.transform.localPosition.z);
    }

    //=========================================================
    // 버튼 숨김
    //=========================================================
    public void setHideButtons()
    {
       // Started by name, so StopCoroutine("hide_buttons") can cancel it. If setShowButtons runs
       // within the 0.1 s delay, it cancels the pending hide.
       StartCoroutine("hide_buttons");
    }
    /// <summary>
    /// After the delay, each widget is pushed outward by a fixed offset. The back button moves by
    /// -90, home by +110, the coin icon by +63, the coin text by +64, and the item icon and item
    /// text by -63 each. These mirror the shown positions set in setShowButtons, so the two methods
    /// must be changed together.
    /// </summary>
    IEnumerator hide_buttons()
    {
        yield return new WaitForSeconds(0.1f);

        BackButton.transform.localPosition = new Vector3(-522, BackButton.transform.localPosition.y, BackButton.transform.localPosition.z);
        HomeButton.transform.localPosition = new Vector3(546, HomeButton.transform.localPosition.y, HomeButton.transform.localPosition.z);

        CoinIcon.transform.localPosition = new Vector3(438, CoinIcon.transform.localPosition.y, CoinIcon.transform.localPosition.z);
        CoinText.transform.localPosition = new Vector3(409, CoinText.transform.localPosition.y, CoinText.transform.localPosition.z);

        ItemIcon.transform.localPosition = new Vector3(-434, ItemIcon.transform.localPosition.y, ItemIcon.transform.localPosition.z);
        ItemText.transform.localPosition = new Vector3(-400, ItemText.transform.localPosition.y, ItemText.transform.localPosition.z);
    }    
    #endregion Show Hide Butotns


    #region Input Methods
    //*********************************
    // 뒤로가기가 눌려졌을 때
    //*********************************
    public void onBackButtonPress()
    {
        // Back from the bar and back from ManagementMain both end in the same MenuMain.onGotoBack
        // call.
        MenuMain.instance.onGotoBack();
    }
    //*********************************
    // 홈 화면가기 눌려졌을 때
    //*********************************
    public void onHomeButtonPress()
    {
        MenuMain.instance.onGoToMain();
    }
    #endregion Input Methods
}
