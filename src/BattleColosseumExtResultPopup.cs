/*
 * Result popup for an extra colosseum match. Start reads the completion message from
 * ColosseumExtManager, looks up the match, lays out its difficulty stars and one box per
 * condition, then sets the clear or fail sprite and sound. Awake wires the tweens: the end of the
 * slide-in shows the result effect, and action 0 of the top effect list starts blinking the icons
 * of unmet conditions. Closing tears down the battle scene and unloads assets and bundles, keeping
 * the current BGM and both result sounds. It then reopens the clear popup and hides the battle
 * panels. The popup is registered with the back button manager only while enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleColosseumExtResultPopup : MonoBehaviour {

    const float c_fStarWidth = 32.0f;
    const float c_fItemSpace = 10.0f;

    Transform m_transform;

    public TweenPosition TwPosPopup;

    public UISprite SprResult;
    public UILabel LabelMatchName;
    public Transform ParentStars;

    public Transform ParentCompleteEffect;
    public Transform ParentResultEffect;

    public CListTween ResultTopEffectTwList;

    public GameObject[] ItemList = new GameObject[3];
    /// <summary>
    /// Box width by condition count; the index is the count minus one, so one condition gets 772,
    /// two get 378 and three get 250. At most three conditions fit here and in ItemList.
    /// </summary>
    float[] ar_fItemWidth = new float[3]{ 772.0f, 378.0f, 250.0f };

#region EVENT

    void OnEnable()
    {
        AppBackButtonManager.Instance.AddObject( this );
    }

    void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject( this );
    }

#endregion EVENT

    void Awake() {

        m_transform = transform;

        TwPosPopup.onFinished = EndTwPosPopup;

        ResultTopEffectTwList.ClearTweenAction();
        // Clearing first keeps this the only action at index 0.
        ResultTopEffectTwList.AddAction(0, EnableComplete);

    }

    void Start() {

        SC_Hope_Complete th_result = Singleton<ColosseumExtManager>.Instance.CompleteMsg;
        C2Match th_data = SingletonBehaviour<DBManager>.Instance.GetGameMatch( th_result.match_id ) as C2Match;
        SetMatchInfo( th_data );

        SetItemList();

        bool th_bIsComplete = (th_result.is_complete_condition == 1);
        SprResult.spriteName = (th_bIsComplete)? "mission_clear" : "mission_fail";

        ParentCompleteEffect.gameObject.SetActive( th_bIsComplete );


        if( th_bIsComplete ){
	    	CSoundManager.Instance.PlaySound( "snd_match_win", true );
        }
        else {
	    	CSoundManager.Instance.PlaySound( "snd_match_lose", true );
        }

    }

    void SetMatchInfo( C2Match C2MatchData ) {
        LabelMatchName.text = SingletonBehaviour<DBManager>.Instance.GetText( C2MatchData.match_na_id_Symbol );

        // Integer division picks the middle star; for difficulty 5, center is 2.
        int th_iCenterIndex = C2MatchData.match_difficulty / 2;
        float th_fFirstX = UIUtil.GetFirstPositionByCenterAlign( 0.0f, c_fStarWidth, C2MatchData.match_difficulty, 0.0f );

        int th_iDepth = 6;

        for( int i = 0; i < C2MatchData.match_difficulty; ++i ) {

            // Children named Star0, Star1 and so on must exist under ParentStars, and each is
            // enabled here.
            Transform ch_Star = ParentStars.Find( string.Format("Star{0}", i) );
            ch_Star.localPosition = Vector3.right * ( th_fFirstX + ( (float)i * c_fStarWidth ) );

            // Depth rises up to the center and falls after it; for difficulty 5 the depths are 7,
            // 8, 9, 8, 7, so the middle star draws on top.
            if( i <= th_iCenterIndex ) th_iDepth = th_iDepth + 1;
            else th_iDepth = th_iDepth - 1;

            ch_Star.GetComponent<UISprite>().depth = th_iDepth;
            ch_Star.gameObject.SetActive( true );

        }
    }

    void SetItemList() {

        SC_Hope_Complete th_result = Singleton<ColosseumExtManager>.Instance.CompleteMsg;

        int th_iIndex = Singleton<ColosseumExtManager>.Instance.TypeInstanceList.Count - 1;
        // Boxes are centered on x = 0; for two conditions each is 378 wide with a 10 gap, and the
        // second sits 388 right of the first.
        float th_fFirstX = UIUtil.GetFirstPositionByCenterAlign( 0.0f, ar_fItemWidth[th_iIndex], Singleton<ColosseumExtManager>.Instance.TypeInstanceList.Count, c_fItemSpace );

        for( int i = 0; i < Singleton<ColosseumExtManager>.Instance.TypeInstanceList.Count; ++i ) {

            ItemList[i].SetActive( true );
            ItemList[i].transform.localPosition = ( Vector3.right * ( th_fFirstX + ( (float)i * ar_fItemWidth[th_iIndex] ) + ( (float)i * c_fItemSpace  ) ) );

            COLOSSEUMEXT_BASE th_Condition = Singleton<ColosseumExtManager>.Instance.TypeInstanceList[i];

            // is_condition_info follows the same order as TypeInstanceList; a value of 1 means the
            // condition was met.
            bool th_bIsComplete = (th_result.is_condition_info[i] == 1);

            UILabel th_label = ItemList[i].transform.Find( "Label" ).GetComponent<UILabel>();
            th_label.text = Singleton<ColosseumExtManager>.Instance.GetConditionText( th_Condition.condition, th_Condition.condition_value1, th_Condition.condition_value2 );
            // Met conditions are drawn in blue, unmet ones in orange.
            th_label.color = ( th_bIsComplete ) ? new Color( 127.0f / 255.0f, 183.0f / 255.0f, 1.0f ) : new Color( 1.0f, 123.0f / 255.0f, 43.0f / 255.0f );

            Transform ch_BG0 = ItemList[i].transform.Find( "BG0" );
            ch_BG0.localScale = new Vector3( ar_fItemWidth[th_iIndex], ch_BG0.localScale.y, 1.0f );

            Transform ch_BG1 = ItemList[i].transform.Find( "BG1" );
            // The inner background is 12 narrower than the outer one.
            ch_BG1.localScale = new Vector3( ar_fItemWidth[th_iIndex] - 12.0f, ch_BG1.localScale.y, 1.0f );

            GameObject ch_SprIcon = ItemList[i].transform.Find( "SprIcon" ).gameObject;
            ch_SprIcon.SetActive( true );

            // An unmet condition gets a ping-pong fade from 1 to 0 over 0.5 s, left disabled until
            // EnableComplete plays it.
            if( false == th_bIsComplete ) {
                TweenAlpha ch_TwA = TweenAlpha.Begin( ch_SprIcon, 0.5f, 0.0f );
                ch_TwA.from = 1.0f;
                ch_TwA.method = UITweener.Method.EaseInOut;
                ch_TwA.style = UITweener.Style.PingPong;
                ch_TwA.enabled = false;
            }
	    }

    }

    void EndTwPosPopup( UITweener tween ) {

        ParentResultEffect.gameObject.SetActive( true );
    }

    void EnableComplete() {

        for( int i = 0; i < Singleton<ColosseumExtManager>.Instance.TypeInstanceList.Count; ++i ) {

            TweenAlpha ch_TwA = ItemList[i].transform.Find( "SprIcon" ).GetComponent<TweenAlpha>();

            // SetItemList adds a TweenAlpha only for unmet conditions; the null check skips icons
            // without one.
            if( ch_TwA != null ) ch_TwA.Play(true);

        }
    }

    void CloseBtnClick() {

        // Both players' cards leave the scene before the stage popups are destroyed and the cards
        // are removed for good.
        CardPanelManager.Instance.CardLeaveInScene(Singleton<BattleInfo>.Instance.UserPlayer, null);
        CardPanelManager.Instance.CardLeaveInScene(Singleton<BattleInfo>.Instance.RivalPlayer, null);
        PopupPanelManager.Instance.DestroyAtStageEnd();
        PopupPanelManager.Instance.ClosePresentSituationBtnClick();

        PopupPanelManager.Instance.ShowGuideBtn(false);
        PopupPanelManager.Instance.ShowTeamInfoBtn(false);

        CardPanelManager.Instance.DestoryAllBattleCard(Singleton<BattleInfo>.Instance.UserPlayer);
        CardPanelManager.Instance.DestoryAllBattleCard(Singleton<BattleInfo>.Instance.RivalPlayer);
        Resources.UnloadUnusedAssets();

        // These sounds are kept because the BGM is still playing and the result sound from Start
        // may be too.
        List<string> names = new List<string>();
        names.Add(CSoundManager.Instance.GetBGMName());
        names.Add("snd_match_lose");
        names.Add("snd_match_win");

        SingletonBehaviour<AssetBundleManager>.Instance.DestroyBundlesExceptSome(names);

        // Hidden before the clear popup reopens; Destroy only takes effect at the end of the
        // frame, so the lines after it still run.
        gameObject.SetActive(false);
        PopupPanelManager.Instance.ShowClearPopup();
        Destroy(gameObject);

        // Clears the manager's reference to this result, which is about to be destroyed.
        PopupPanelManager.Instance.TransformResult = null;

        BackBarPanelManager.Instance.gameObject.SetActive(false);
        BackGroundPanelManager.Instance.gameObject.SetActive(false);
        BattlePanelManager.Instance.gameObject.SetActive(false);

        CardPanelManager.Instance.gameObject.SetActive(false);
        CommandPanelManager.Instance.gameObject.SetActive(false);
    }

    public void AppBackButtonClick()
    {
        // The back button does the same full close as the close button.
        CloseBtnClick();
    }
}
