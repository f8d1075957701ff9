using UnityEngine;

/// <summary>
/// 메시지 박스 관리자
/// </summary>
public class MsgBoxManager : MonoBehaviour
{
    #region 메시지 박스들

    public CardInfoPopup            CardInfoPopup;
    public SpiritStoneManageMain    SpiritStoneMain;
    public ForumPanel               CharForumPopup;
    public ChatPanel                ChatPopup;
    public StoneCollectionPopupBehaviour StoneInfoPopup;
    public CheatBoxManager          MsgBoxCheat;
    public MsgBoxLodgeLimitOver     MsgBoxLodgeLimitOver;
    public MsgBoxOpenMail           MsgBoxOpenMail;
    public MsgBoxRewardBehaviour    MsgBoxReward;
    public MsgBoxWriteMail          MsgBoxWriteMail;
    public MsgBoxWriteMemo          MsgBoxWriteMemo;

    // Yes or No 메시지 박스
    public MsgBoxYNBehaviour        MsgBoxYN;

    // Yes or No 메시지 박스 - 진화 성공 체크용
    public MsgBoxYNBehaviour        MsgBoxYN_AllStar;

    // Yes or No 메시지 박스 : 이미 친구 상태 일 때
    public MsgBoxYN_ReqFriendBehaviour  MsgBoxAlreadyFriend;

    // Yes or No 메시지 박스 : 낼벌 기능 중에 메니저 교체
    public MsgBoxYN_ChangeManagerBehaviour MsgBoxChangeManager;

    // Yes or No 메시지 박스 : 알림来る ワンボタン 확인만
    public MsgBoxYNBehaviour        MsgBoxNotice;

    // Yes or No 메시지 박스 : 친구요청
    public MsgBoxYN_ReqFriendBehaviour MsgBoxReqFriend;

    // Yes or No 메시지 박스 : 구입
    public MsgBoxYN_ShopBehaviour   MsgBoxYN_Shop;

    // Yes or No 메시지 박스 : 닉네임 변경
    public MsgBoxYN_ChangeName      MsgBoxChangeName;

    // Yes or No 메시지 박스 : 이적시 보관용 메시지 박스
    public MsgBoxYN_TransferHoldBehaviour MsgBoxYN_TransferHold;

    // Yes or No 메시지 박스 : 낼벌 기능
    public MsgBoxYN_UseManagerSkillBehaviour MsgBoxUseManagerSkill;

    // 2선택지 메시지 박스
    public MsgBox2BtnBehaviour      MsgBox2Btn;

    // 수치 증가 결과 보여주기
    public MsgBoxIncResultBehaviour MsgBoxIncResult;

    // FP 받기
    public MsgBoxFP MsgBoxFP;

    // 대전 알림
    public MsgBoxPVPEnter MsgBoxPVPEnterNotice;

    // 보관수 초과 알림
    public MsgBoxSpiritStoneLimitOver MsgBoxSpiritStoneLimitOver;

    public MsgBox2BtnBehaviour MsgBox2Btn_hub;

    // 선물 상자 결제
    public MsgBoxYN_BuyGiftBoxBehaviour MsgBoxBuyGiftBox;

    // 선물 상자 열기
    public MsgBoxOpenGiftBoxBehaviour MsgBoxOpenGiftBox;

    //Buff 팝업
    public MsgBoxBuff MsgBoxBuffPopup;

    //특별 이벤트기간 구매(핫 타임 믈링스)
    public MsgBoxPurcEvent MsgBoxPurcEvent;
    #endregion

    #region 인스턴스

    public static MsgBoxManager Instance { get; private set; }


    /// <summary>
    /// Not for use with new; Unity creates this component from the scene.
    /// </summary>
    private MsgBoxManager()
    {

    }
    #endregion

    #region Life Cycle
    /// <summary>
    /// The last manager to wake becomes Instance. A second manager in a scene would replace it, and
    /// destroying either one clears it.
    /// </summary>
    void Awake()
    {
        MsgBoxManager.Instance = this;
    }

    /// <summary>
    /// Instance is null after destruction, so callers must check it before use.
    /// </summary>
    void OnDestroy()
    {
        Instance = null;
    }
    #endregion
}
