/*
 * Drives the top bar of the user's screen, showing name and rank, gold, cash, GP, stamina (ST),
 * spirit (BP), dimension stones, PVP league, boss point icon and globe, with button handlers that
 * mostly forward to MenuMain or message boxes. Awake writes the final values at once through
 * SetUserInfo, then SetIncreaseUserInfo adds count-up and slider-fill components that animate from
 * zero to those values. DestroyIncUserInfo removes those added components again. The recall button
 * is shown while RecallManager reports recalling, and a coroutine polls each fixed step to hide it
 * when recalling stops.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TopUserInfo : MonoBehaviour
{
	#region Custom Variable
	private const float c_fIncreaseTime = 0.8f;
	private const float c_fDelayTime = 0.5f;
	#endregion

	/// <summary>
	/// Cached in Awake so later code avoids the transform property lookup.
	/// </summary>
	protected Transform m_transform;

	// Unity에서 연결할 것
	public UILabel LabelName;
	public UILabel LabelGold;
	public UILabel LabelCash;
	public UILabel LabelGP;
	public UILabel LabelST;
	public UILabel LabelBP;
	public UILabel LabelDimensionStone;
	public UISlider SliderRank;
	public UISlider SliderST;
	public UISlider SliderBP;

	public UISprite SprPVPLeague;
	public UISprite SprBossIcon;
	public CUpdateGlobe Globe;
	public UIButton RecallButton;
	public GameObject EventMileageParent;

	/// <summary>
	/// Foreground x scale of the stamina and spirit bars at full length, read once in Awake and
	/// used as the reference length for the animated fill.
	/// </summary>
	private float m_fProgressBarSTFullSize = 0.0f;
	private float m_fProgressBarBPFullSize = 0.0f;

	#region MonoBehaviour
	protected virtual void Awake()
	{
		m_transform = transform;

		if( SliderST != null )
		{
			SliderST.sliderValue = 1.0f;
		}

		if( SliderBP != null )
		{
			SliderBP.sliderValue = 1.0f;
		}

        // Read after both sliders are set to 1.0 above; the x scale kept here is the full-length
        // reference that SetIncreaseUserInfo passes to GetSlicedProgressBarValue.
        m_fProgressBarSTFullSize = SliderST.transform.Find("Foreground").transform.localScale.x;
        m_fProgressBarBPFullSize = SliderBP.transform.Find("Foreground").transform.localScale.x;

		// The nameplate's BoxColliderUILabel is sized after the text is set, so its size follows
		// the label's new content.
		RefreshName();

		BoxColliderUILabel box = LabelName.GetComponentInChildren< BoxColliderUILabel >();
		if( box != null )
		{
			box.SetSize();
		}

		// Static values are written first, then the animators are attached, which start their fill
		// from zero and run toward the same values.
		SetUserInfo();
		SetIncreaseUserInfo();
	}	

	private void OnEnable()
	{
		RefreshRecallBtn();
	}
	#endregion

	public void RefreshName()
	{
		// Builds "[", the rank text formatted with HomeLv, "]" and the nickname; for a text
		// "Lv.{0}" and HomeLv 12 this gives "[Lv.12]" followed by the nickname.
		LabelName.text = Util.GetAppendString( new string[] {
		"[", 
		string.Format( SingletonBehaviour<DBManager>.Instance.GetText( "ui_friend_rank" ), SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv ), 
		"]",
		SingletonBehaviour<PlayerAssetManager>.Instance.NickName } );
	}

	public void RefreshRecallBtn()
	{
		// Not recalling: the poller is stopped and the button hidden, so nothing else in this
		// method runs.
		if( Singleton<RecallManager>.Instance.IsRealling == false )
		{
			// The string form of StopCoroutine only stops coroutines started by name, which
			// matches the StartCoroutine call below.
			StopCoroutine( "UpdateRecallBtnRoutine" );
			RecallButton.gameObject.SetActive( false );
			return;
		}

		RecallButton.gameObject.SetActive( true );
		bool canRecall = !Singleton<RecallManager>.Instance.IsAllRecalled;

		var sprite = RecallButton.tweenTarget.GetComponent< UISprite >();
		var label = RecallButton.transform.Find( "Label" ).GetComponent< UILabel >();
		
		// When every recall is done the button stays visible but is tinted with its disabled
		// colour and the label is drawn at half alpha.
		if( canRecall )
		{
			sprite.color = Color.white;
			label.alpha = 1.0f;
		}
		else
		{
			sprite.color = RecallButton.disabledColor;
			label.alpha = 0.5f;
		}
		StartCoroutine( "UpdateRecallBtnRoutine" );
	}
	
	/// <summary>
	/// Runs until RecallManager stops recalling, then clears the manager, hides the button and
	/// ends.
	/// </summary>
	private IEnumerator UpdateRecallBtnRoutine()
	{
		while( true )
		{
			yield return new WaitForFixedUpdate();	// update보다 느리게

			if( Singleton<RecallManager>.Instance.IsRealling == false )
			{
				Singleton<RecallManager>.Instance.Clear();
				RecallButton.gameObject.SetActive( false );
				yield break;
			}
		}
	}

	/// <summary>
	/// The collider is switched with flag so the button takes no clicks when hidden, and the tween
	/// plays in the direction opposite to flag.
	/// </summary>
	public void ShowRecallBtn( bool flag )
	{
		RecallButton.collider.enabled = flag;
		TweenPosition tween = RecallButton.GetComponent<TweenPosition>();
		tween.Play( !flag );
		tween.Reset();
	}

	public void ShowEventMileage( bool flag )
	{
		EventMileageParent.SetActive( flag );
	}
	
	#region Custum Function
	private void SetUserInfo()
	{
		LabelGold.text = UIUtil.ConvertToNumStrWithComma( SingletonBehaviour<PlayerAssetManager>.Instance.Gold );
		LabelCash.text = UIUtil.ConvertToNumStrWithComma( SingletonBehaviour<PlayerAssetManager>.Instance.Cash );
		LabelGP.text = UIUtil.ConvertToNumStrWithComma( SingletonBehaviour<PlayerAssetManager>.Instance.GP );
		// Stamina and spirit are shown as current/max, for example "45/100".
		LabelST.text = Util.GetAppendString( new string[] { SingletonBehaviour<PlayerAssetManager>.Instance.ST.ToString(), "/", SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxStamina.ToString() } );
		LabelBP.text = Util.GetAppendString( new string[] { SingletonBehaviour<PlayerAssetManager>.Instance.BP.ToString(), "/", SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxSpirit.ToString() } );
		LabelDimensionStone.text = UIUtil.ConvertToNumStrWithComma( SingletonBehaviour<PlayerAssetManager>.Instance.DimensionStone );

		// Experience values are cast to int before the division in SetProgressBar.
		Int32 Current = ( int )SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp;
		Int32 Max = ( int )SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeMaxExp;
		SetProgressBar( SliderRank, Current, Max );

		var rankData = SingletonBehaviour<DBManager>.Instance.GetMaxRank();
		// When HomeLv equals the key of the highest rank, the rank bar is forced full whatever the
		// ratio gave.
		if (SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv == rankData.Key)
		{
			SliderRank.sliderValue = 1.0f;
		}

		Int32 ST = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Stamina;
		Int32 MaxST = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxStamina;
		// Stamina is clamped to its maximum for the bar, so ST 120 of 100 fills the bar to 1.0
		// while the label still reads "120/100".
		SetProgressBar( SliderST, Math.Min( ST, MaxST ), MaxST );

		Int32 BP = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Spirit;
		Int32 MaxBP = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxSpirit;
		SetProgressBar( SliderBP, BP, MaxBP );

		// PVP 브론즈 ~ 챔피언 4단계
		SprPVPLeague.spriteName = Singleton<PVPManager>.Instance.GetLeagueSpriteName(Singleton<PVPManager>.Instance.GetLeague( Singleton<PVPManager>.Instance.PVPScore ));

		// 보스포인트 Lv1 ~ 4단계
		Singleton<ResourceManager>.Instance.SetBossPointIconSpr(SprBossIcon);

		Globe.UpdateEnableGlobe(SingletonBehaviour<PlayerAssetManager>.Instance.Globe - 1);
	}

	/// <summary>
	/// The slider value is the plain ratio Current / Max in floats; 30 of 120 gives 0.25.
	/// </summary>
	private void SetProgressBar( UISlider slider, Int32 Current, Int32 Max )
	{
		float Percent = ( float )Current / ( float )Max;
		slider.sliderValue = Percent;
	}

	/// <summary>
	/// Adds fresh animator components on each call; each target gets one more CIncreaseNum or
	/// CSmoothIncreaseUISlider.
	/// </summary>
	private void SetIncreaseUserInfo()
	{
		CIncreaseNum increase = null;

		//스태미나
		string StString = string.Format( "/{0}", SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxStamina );
		increase = LabelST.gameObject.AddComponent< CIncreaseNum >() as CIncreaseNum;
		increase.SetIncreaseNumber( SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Stamina, c_fIncreaseTime, null, null, StString );
		
		// 정신력
		string BpString = string.Format( "/{0}", SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxSpirit );
		increase = LabelBP.gameObject.AddComponent< CIncreaseNum >() as CIncreaseNum;
		increase.SetIncreaseNumber( SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Spirit, c_fIncreaseTime, null, null, BpString );

		// 계급
		float StartValue = 0.0f;
		float EndValue = 0.0f;
		CSmoothIncreaseUISlider SmoothIncrease = null;
		// Progress inside the current level uses cumulative experience: the total needed to reach
		// EffectHomeLv and the total for the next level.
		var rankData = SingletonBehaviour<DBManager>.Instance.GetTotalReqExp(SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeLv);
		var nextRankData = SingletonBehaviour<DBManager>.Instance.GetTotalReqExp(SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeLv + 1);
		float GapValue = nextRankData - rankData;

		// 계급 게이지 바
		SmoothIncrease = SliderRank.gameObject.AddComponent< CSmoothIncreaseUISlider >() as CSmoothIncreaseUISlider;
		// Example: totals 1000 and 1500 give GapValue 500; with HomeExp 1200 EndValue is (1200 -
		// 1000) / 500 = 0.4.
		EndValue = ((int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - rankData) / GapValue;

		var rankFinalData = SingletonBehaviour<DBManager>.Instance.GetMaxRank();
		// At the highest rank the bar ends full, overriding the ratio computed above.
		if (SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv == rankFinalData.Key)
		{
			EndValue = 1.0f;
		}

		// The rank bar animates from 0 to EndValue over c_fIncreaseTime after a c_fDelayTime wait.
		SmoothIncrease.SetParam( 0.0f, EndValue, c_fIncreaseTime, c_fDelayTime );

		// 기력 게이지 바
		SmoothIncrease = SliderST.gameObject.AddComponent< CSmoothIncreaseUISlider >() as CSmoothIncreaseUISlider;		
		float TempST = ( float )SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Stamina;
		float MaxST = ( float )SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxStamina;
		// Stamina and spirit bars use the sliced-bar helper for both ends, so the start value is
		// the helper's result for zero and not simply 0.
		StartValue = UIUtil.GetSlicedProgressBarValue( SliderST.transform, m_fProgressBarSTFullSize, 0.0f, MaxST );
		EndValue = UIUtil.GetSlicedProgressBarValue( SliderST.transform, m_fProgressBarSTFullSize, Math.Min( TempST, MaxST ), MaxST );
		SmoothIncrease.SetParam( StartValue, EndValue, c_fIncreaseTime, c_fDelayTime );

		// 정신력 게이지 바
		SmoothIncrease = SliderBP.gameObject.AddComponent< CSmoothIncreaseUISlider >() as CSmoothIncreaseUISlider;
		float TempBP = ( float )SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Spirit;
		float MaxBP = ( float )SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxSpirit;
		StartValue = UIUtil.GetSlicedProgressBarValue( SliderBP.transform, m_fProgressBarBPFullSize, 0.0f, MaxBP );
		EndValue = UIUtil.GetSlicedProgressBarValue( SliderBP.transform, m_fProgressBarBPFullSize, TempBP, MaxBP );
        SmoothIncrease.SetParam(StartValue, EndValue, c_fIncreaseTime, c_fDelayTime);
	}

	/// <summary>
	/// Removes at once the counters and slider animators attached by SetIncreaseUserInfo; any
	/// target without one is skipped.
	/// </summary>
	public void DestroyIncUserInfo()
	{
		CIncreaseNum increase = null;
		CSmoothIncreaseUISlider SmoothIncrease = null;

		increase = LabelST.GetComponent< CIncreaseNum >();
		if( increase != null )
		{
			DestroyImmediate( increase );
		}

		increase = LabelBP.GetComponent< CIncreaseNum >();
		if( increase != null )
		{
			DestroyImmediate( increase );
		}

		SmoothIncrease = SliderRank.GetComponent< CSmoothIncreaseUISlider >();
		if( SmoothIncrease != null )
		{
			DestroyImmediate( SmoothIncrease );
		}

		SmoothIncrease = SliderST.GetComponent< CSmoothIncreaseUISlider >();
		if( SmoothIncrease != null )
		{
			DestroyImmediate( SmoothIncrease );
		}

		SmoothIncrease = SliderBP.GetComponent< CSmoothIncreaseUISlider >();
		if( SmoothIncrease != null )
		{
			DestroyImmediate( SmoothIncrease );
		}
	}

	#endregion Custum Function
	
	#region Event Handler
	public void BackBtnClick()
	{
		MenuMain.instance.onGotoBack();
	}

	public void HomeBtnClick()
	{
		// Ignored while this object's TweenPosition is enabled, so the button does nothing
		// mid-slide.
		if( this.GetComponent< TweenPosition >().enabled ) return;
		MenuMain.instance.onGoToMain();
	}

	private void RestoreSTBtnClick()
	{
		MsgBoxManager.Instance.MsgBoxYN_Shop.OpenBuyOther( eShopCategory.ST, 1 );
	}

	private void RestoreBPBtnClick()
	{
		MsgBoxManager.Instance.MsgBoxYN_Shop.OpenBuyOther( eShopCategory.BP, 1 );
	}

	private void BuyCashBtnClick()
	{
		MenuMain.instance.OpenBuyCashPage();
	}

	private void BuyGoldBtnClick()
	{
		MenuMain.instance.OpenBuyGoldPage();
	}

	private void NickNameBtnClick()
	{
		MenuMain.instance.ProfileBtnClick();
	}

	private void GPBtnClick()
	{			
		// The trigger flag is raised only around the two navigation calls and lowered right after
		// them.
		SingletonBehaviour<TutorialManager>.Instance.DoNotExecuteTrigger = true;
		MenuMain.instance.onGoToMain();
		MenuMain.instance.ShowTransferMarket(TransferMarketPanel.eTransferMarketType.NORMAL);
		SingletonBehaviour<TutorialManager>.Instance.DoNotExecuteTrigger = false;

		// 튜토리얼이 트리거를 신경써서 실행중이지 않고 튜토리얼 예외상황에 스카우트 버튼을 눌러주었는지 체크하도록 해 넣어주었음.
		if( SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial( eTutorialType.TRIGGER ) == false 
		 && SingletonBehaviour<TutorialManager>.Instance.GetComponent< TutorialTriggerSCOUT >() != null )
		{
			SingletonBehaviour<TutorialManager>.Instance.GetComponent< TutorialTriggerSCOUT >().ExceptionGPBtnClick();
		}
	}

	/// <summary>
	/// Same guarded navigation as GPBtnClick, opening the market in EVENT mode.
	/// </summary>
	private void BossPointBtnClick()
	{
		SingletonBehaviour<TutorialManager>.Instance.DoNotExecuteTrigger = true;
		MenuMain.instance.onGoToMain();
		MenuMain.instance.ShowTransferMarket(TransferMarketPanel.eTransferMarketType.EVENT);
		SingletonBehaviour<TutorialManager>.Instance.DoNotExecuteTrigger = false;
	}

	/// <summary>
	/// Same guarded navigation, opening the market in EVENTMILEAGE mode.
	/// </summary>
	private void EventMileageBtnClick()
	{
		SingletonBehaviour<TutorialManager>.Instance.DoNotExecuteTrigger = true;
		MenuMain.instance.onGoToMain();
		MenuMain.instance.ShowTransferMarket( TransferMarketPanel.eTransferMarketType.EVENTMILEAGE );
		SingletonBehaviour<TutorialManager>.Instance.DoNotExecuteTrigger = false;
	}

	private void ChatBtnClick()
	{
		MenuMain.instance.ChatBtnClick();
	}

	private void DimensionStoneBtnClick()
	{
		MsgBoxMainStoreExt.OpenSafe( MenuMain.instance.MsgBoxMainStore, eMainStoreCategory.DIMENSION );
	}

	/// <summary>
	/// Nothing happens without a MenuMain instance; otherwise it shows a notice when not recalling,
	/// a different notice when all are recalled, and the recall box in the remaining case.
	/// </summary>
	private void RecallBtnClick()
	{
		if( MenuMain.instance != null )
		{
			if( Singleton<RecallManager>.Instance.IsRealling == false )
			{
				MsgBoxManager.Instance.MsgBoxNotice.Open ( null, "ui_ch_skin_notice", "ui_ch_recall_notice_rest", null, null, false );
			}
			else if( Singleton<RecallManager>.Instance.IsAllRecalled )
			{
				MsgBoxManager.Instance.MsgBoxNotice.Open ( null, "ui_ch_skin_notice", "ui_ch_recall_notice_done", null, null, false );
			}
			else
			{
				MsgBoxRecallExt.OpenSafe( MenuMain.instance.MsgBoxRecall );
			}
		}
	}	
	#endregion Event Handler
}
