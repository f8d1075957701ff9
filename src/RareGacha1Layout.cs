using UnityEngine;
using System;

public class RareGacha1Layout : MonoBehaviour
{
    // 이 레이아웃을 사용하는 탭 종류
    public GachaSceneTab.eTabType m_TabType;

    public GameObject m_MileageIconObj;
    // 일반 뽑기 용
    public GameObject m_CashIconObj;
	public GameObject m_FriendIconObj;
    public GameObject m_TicketIconObj;

    // 타이틀 좌우측 장식
    public GameObject m_MileageTitleObj;
    public GameObject m_NormalTitleObj;
    public GameObject m_TicketTitleObj;

	// 무료 가챠 프로그래스 
	public UISlider m_FreeProgressBar;
	public TweenAlpha m_FreeProgressBarTw;
	public UILabel m_FreeProgressBarLabel;

	// 무료 가챠 프로그래스 (진행중)
	public GameObject m_FreeIconObj;
	public TweenAlphaGroup m_FreeIconTw;
	public UILabel m_FreeIconLabel;

    // 가격 표시
    public UILabel m_ValueLabel;

    static Color CashColor = new Color((float)112/255.0f, (float)165/255.0f, (float)254/255.0f);
	static Color TicketColor = new Color((float)245/255.0f, (float)65/255.0f, (float)29/255.0f);
	static Color FriendColor = new Color((float)203/255.0f, (float)254/255.0f, 0);
	static Color MileageColor = new Color((float)253/255.0f, (float)239/255.0f, (float)1/255.0f);

	void Start()
	{
	}

    /// <summary>
    /// Polls every physics step so the countdown stays current. Once the free layout is showing,
    /// the non-forced call returns early.
    /// </summary>
    void FixedUpdate()
    {
		UpdateFreeGachaTime(false);
    }

    void OnEnable()
    {
		// 무료 가챠 여부 검사
		if(true == UpdateFreeGachaTime(true)) {
			return;
		}

        if (m_TabType == GachaSceneTab.eTabType.RARE) {
            // Priority on the NORMAL tab: full mileage first, then tickets, then cash.
            if (GachaScenePanel.Mileage >= GachaSceneTab.GachaFullSavedPoint) {
                // Layouts are turned off before the chosen one is turned on. FriendOnOff and
                // NormalCashOnOff share m_NormalTitleObj, so turning one off afterwards would hide
                // the title again.
                TicketOnOff(false);
                NormalCashOnOff(false);
				FriendOnOff(false);
                MileageOnOff(true);
            }
            else if(SingletonBehaviour<PlayerAssetManager>.Instance.GachaTicket > 0) {
                MileageOnOff(false);
                NormalCashOnOff(false);
				FriendOnOff(false);
                TicketOnOff(true);
            }
            else {
                MileageOnOff(false);
                TicketOnOff(false);
				FriendOnOff(false);
                NormalCashOnOff(true);
            }
			return;
        }
		else if (m_TabType == GachaSceneTab.eTabType.COLOR) {
			MileageOnOff(false);
			TicketOnOff(false);
			FriendOnOff(false);
			NormalCashOnOff(true);
		}
		else {
			MileageOnOff(false);
			TicketOnOff(false);
			NormalCashOnOff(false);
			FriendOnOff(true);
		}
    }

	void FriendOnOff(bool on)
	{
		if(true == on) {
			m_FriendIconObj.SetActive(true);
			m_NormalTitleObj.SetActive(true);
			m_ValueLabel.text = 200.ToString();
			m_ValueLabel.color = FriendColor;
		}
		else {
			m_FriendIconObj.SetActive(false);
			m_NormalTitleObj.SetActive(false);
		}
	}
    void NormalCashOnOff(bool on)
    {
        if (on == true) {
            m_CashIconObj.SetActive(true);
            m_NormalTitleObj.SetActive(true);
            // 무/유료 다이아 차감을 위해 가챠용 다이아 티켓 수량을 갱신하지 않도록 처리
            PlayerAssetUpdater comp = GachaScenePanel.Instance.GetComponent<PlayerAssetUpdater>();
            // TicketOnOff hands this same label to the updater. Without clearing it, the ticket
            // count would overwrite the cash price.
            comp.m_GachaTicketLabel = null;

            m_ValueLabel.text = 30.ToString();
            m_ValueLabel.color = CashColor;
        }
        else {
            m_CashIconObj.SetActive(false);
            m_NormalTitleObj.SetActive(false);
        }
    }
    void TicketOnOff(bool on)
    {
		if (on == true) {
			m_TicketIconObj.SetActive(true);
			m_TicketTitleObj.SetActive(true);
			PlayerAssetUpdater comp = GachaScenePanel.Instance.GetComponent<PlayerAssetUpdater>();
			// The shown value becomes the ticket count, written by the updater now and on its
			// later updates.
			comp.m_GachaTicketLabel = m_ValueLabel;
			comp.UpdateData();
			m_ValueLabel.color = TicketColor;
		}
		else {
			m_TicketIconObj.SetActive(false);
			m_TicketTitleObj.SetActive(false);
		}
    }
    void MileageOnOff(bool on)
    {
        if (on == true) {
            m_MileageIconObj.SetActive(true);
            m_MileageTitleObj.SetActive(true);
            // 마일리지일 경우 마일리지 값을 그대로 사용
            PlayerAssetUpdater comp = GachaScenePanel.Instance.GetComponent<PlayerAssetUpdater>();
            comp.m_GachaTicketLabel = null;

            // A mileage draw always shows a fixed cost of 1.
            m_ValueLabel.text = "1";
            m_ValueLabel.color = MileageColor;
        }
        else {
            m_MileageIconObj.SetActive(false);
            m_MileageTitleObj.SetActive(false);
        }
    }


	/** Return : 무료일 경우 true */
	bool UpdateFreeGachaTime( bool bForced )
	{
		// 초인연 가챠는 무료 버튼 X
		if(true == m_TabType.Equals(GachaSceneTab.eTabType.COLOR)) {
			// COLOR never offers a free draw, so OnEnable goes on to the price layout.
			return false;
		}

		// 무료 검사는 Normal(1 회), Rare(10회) 한번씩만 처리한다.
		// 이미 레이아웃이 활성화 된 상태라면 아래 코드를 무시한다.
		// (연출용 레이아웃이 독자적으로 동작할 수 있어서 소프트 웨어 적으로 처리)
		if( bForced == false ) {
			// Free layout already set up: return without redoing it, so the tweens are not
			// restarted every physics step.
			if( SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial( eTutorialType.NORMAL ) == false &&
				m_FreeProgressBar.sliderValue <= 0.0f &&
				m_FreeIconObj.activeSelf == true ) {
				return true; // 무료인데 레이아웃 처리하러 들어왔다면 OnEnable 에서 처리
			}
		}
		else {
			// * Forced(무료) 설정 일 경우 레이아웃을 리셋

			// 무료 뽑기 아이콘 끄기
			m_FreeIconObj.SetActive(false);
			// 무료 뽑기 탈색 연출 끌 때까지 기다리다가 문제 생기지 않도록 투명화
			m_FreeProgressBarTw.alpha = 1.0f;
			// Forced(무료) 설정일때 m_FreeProgressBar(Alpha)에 TweenAlpha 를 가진 채 reset 시키면
			// 다시 되돌아가는 문제 발생. 그러니 비활성화
			m_FreeProgressBarTw.enabled = false;

			// 무료 뽑기중 번쩍임 숨기기
			m_ValueLabel.gameObject.SetActive(true);
		}

        DateTime freeTime = m_TabType == GachaSceneTab.eTabType.RARE 
			? GachaScenePanel.FreeGachaTime : GachaScenePanel.FreeFriendGachaTime;
		// 72 시간 / 24 시간
		uint freeInterval = (uint)(m_TabType == GachaSceneTab.eTabType.RARE 
			? 259200 : 86400);
		bool bFree = m_TabType == GachaSceneTab.eTabType.RARE 
			? GachaScenePanel.IsFreeGachaTime : GachaScenePanel.IsFreeFriendGachaTime;
		
		// 튜토리얼 중이면 프로그래스 미출력
		if( SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial( eTutorialType.NORMAL ) == true ) {
			bFree = false;
		}
		UIUtil.SetRemainTime( m_FreeProgressBar,
							  freeTime,
							  freeInterval,
							  true );

		if( bFree == true ) {
			m_FreeProgressBarLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_pull_free_basic");

			// 무료 뽑기 아이콘 표시후 5초간 텍스트 문구 교체
			m_FreeIconObj.SetActive(true);
			m_FreeIconLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(m_TabType == GachaSceneTab.eTabType.RARE ? "ui_pull_free_3_5" : "ui_pull_free_2_5");
			m_FreeIconTw.Play(true);
			m_FreeIconTw.Reset();
			if( m_TabType == GachaSceneTab.eTabType.RARE 
				&& GachaScenePanel.IsFullPatPat == true ) {
				// 3 회차 강제 뽑기일 경우는 가챠 버튼 연출 하지 않음
				m_FreeIconTw.transform.Find("Top").gameObject.SetActive(false);
				m_FreeIconTw.transform.Find("Bottom").gameObject.SetActive(false);
			}
			else {
				m_FreeIconTw.transform.Find("Top").gameObject.SetActive(true);
				m_FreeIconTw.transform.Find("Bottom").gameObject.SetActive(true);
			}

			m_FreeProgressBarTw.Play(true);
			m_FreeProgressBarTw.Reset();
			m_ValueLabel.gameObject.SetActive(false);

			// 전체 비활성화
			FriendOnOff(false);
			NormalCashOnOff(false);
			TicketOnOff(false);
			MileageOnOff(false);

			// 무료플레이는 무조건 일반 모드
			m_NormalTitleObj.SetActive(true);
			m_ValueLabel.gameObject.SetActive(false);
		}
		else {
			m_FreeProgressBarLabel.text = UIUtil.ConvertToRemainTimeForFreeGacha(freeTime);
		}

		// Returns the value after the tutorial override, so during the NORMAL tutorial OnEnable
		// shows a paid layout.
		return bFree;
	}
}
