using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class CardPanelManager : MonoBehaviour {

	// child 이름
	private const string c_strUserCardParent = "PlayerCards";
	/// <summary>
	/// Child names looked up with Transform.Find under this panel; each user/rival pair names one
	/// container per side, and a renamed or absent child makes Find return null so the chained
	/// lookups after it throw.
	/// </summary>
	private const string c_strRivalCardParent = "RivalCards";
	
	private const string c_strUserAllCardsParent = "PlayerAllCards";
	private const string c_strRivalAllCardsParent = "RivalAllCards";

	private const string c_strUserLinePushParent = "PlayerLinePushCard";
	private const string c_strRivalLinePushParent = "RivalLinePushCard";

	private const string c_strUserKickOffParent = "PlayerKickOffCard";
	private const string c_strRivalKickOffParent = "RivalKickOffCard";

	private const string c_strUserTempGKParent = "PlayerTempGK";
	private const string c_strRivalTempGKParent = "RivalTempGK";

	// 하나의 줄에서 최대 개수
	public const int c_nMaxCount = 5;
	// Card 등장 Tween 시간
	private const float m_fCardEnterMoveTime = 0.5f;
	private const float m_fCardEnterMoveTime2 = 0.01f;
	// Card 퇴장 Tween 시간
	private const float m_fCardLeaveMoveTime = 0.1f;

	/// <summary>
	/// Long-pass move durations: the out time is used by both MoveOutByLongPass overloads and by
	/// HideKickOffCard, the in time by MoveInByLongPass.
	/// </summary>
	private const float c_fLongPassMoveOutTime = 0.4f;
	private const float c_fLongPassMoveInTime = 0.6f;
	/// <summary>
	/// The leader move time drives MoveEnemyLeaderCard and the target move time drives
	/// MoveEnemyTargetCard.
	/// </summary>
	private const float c_fLeaderMoveTime = 0.45f;
	private const float c_fTargetMoveTime = 0.2f;

	/// <summary>
	/// Seconds the shoot, middle-shoot and long-pass coroutines wait after the card's move ends
	/// before handing off to the SWF state; the middle shoot reuses the shoot delay.
	/// </summary>
	private const float c_fShootDirectionDelay = 0.3f;
	private const float c_fLongPassDirectionDelay = 0.3f;

	private const float c_fGKRevisionY = 16f;

	/// <summary>
	/// Durations of the three fight tweens: the lift before a clash, the clash itself, and the
	/// return to PrepareFightPos.
	/// </summary>
	private const float c_fPrepareFightMoveTime = 0.2f;
	private const float c_fFightMoveTime = 0.1f;
	private const float c_fFightBackMoveTime = 1f;

	/// <summary>
	/// Duration of the GK's enter move in GKCardEnterSceneByMiddleShoot, far shorter than the
	/// regular 0.5 second entry.
	/// </summary>
	private const float m_fGKCardMiddleShootEnterMoveTime = 0.1f;

	/// <summary>
	/// Y offset for the long-pass move-out when the ball owner is the user; the rival case uses the
	/// literal 700, and MoveInByLongPass starts cards from the opposite sign.
	/// </summary>
	private const float c_fLongPassOutPosY = -700f;

	/// <summary>
	/// Z given to cards moved as action or target cards; SetLinePushCard adds it to the attack
	/// card's z and clamps the sum at -40.
	/// </summary>
	public const float c_fActionCardDepthZ = -20f;

	/// <summary>
	/// Cached transform through which the child lookups in this class run.
	/// </summary>
	private Transform m_transform;

	// 등장하는 카드의 최초 포지션 Y Position
	private float[] ar_fCardStartPosY = new float[] {-600f, 600f};

	// 플레이어 별 Y Position table
	private float[,] ar_fCardPosY = new float[,] { {-170f, 200f}, {-170f, 200f}, {-170f, 200f} };
	// Card가 튀는 정도
	private float[] ar_fBounceDistanceY = new float[] {-30f, 30f};
	// Target Y Position
	private float[] ar_TargetPosY = new float[] { -170f, 200f };
	// 카드 간격
	private float[] ar_fCardWidth = new float[] { 170f, 140f };
	// 카드 개수별 포지션 보정값
	private float[,] ar_DetalPosRevision = new float[,] {
		{0f, 0f},
		{0f, 0f},
		{350f, 270f},
		{230f, 180f},
		{110f, 90f}
	};

	/// <summary>
	/// End X offsets for LEFT and RIGHT cards: row is active card count minus one, column is side
	/// index (0 user, 1 rival). The start table above uses the same indexing with larger values, so
	/// edge cards enter from farther out and slide inward. Rows 0 and 1 are zero, so one or two
	/// cards get no shift. Example: with three user cards a LEFT card starts 350 left of its slot X
	/// and ends 300 left. Counts above five index past the table.
	/// </summary>
	private float[,] ar_DetalPosRevisionEnd = new float[,] {
		{0f, 0f},
		{0f, 0f},
		{300f, 220f},
		{200f, 140f},
		{100f, 70f}
	};

	// 카드가 튀는 정도
	private float[] ar_CardFightPosY = new float[] {-15f, 15f};
	// 카드 간격
	private float[] ar_CardFightWidth = new float[] { 80f, 60f };
	// 카드 Y position
	private float[] ar_CardFightPrepareY = new float[] { -20f, 12f };
	// 카드 기본 Scale 값
	private Vector3[] ar_InitCardScale = new Vector3[2];

	/// <summary>
	/// Y offset added to each card's current Y in CardLeaveInSceneByMiddleShoot, chosen by the
	/// shooter's side rather than by the side of the cards being moved.
	/// </summary>
	private float[] ar_fMiddleShootMoveOutPosY = new float[] { -300f, 300f };

	private float[] ar_ZoomDistance = new float[] {360f, -360f};

	// LinePush 카드 시작 Y Position
	private float[] ar_LinePushStartPosY = new float[] {-600f, 600f};
	
	// 슛팅 Attack Card Object
	public BattleCard m_BattleActionCard = null;
	/// <summary>
	/// Last card prepared by SetLinePushCard; Initialize clears it.
	/// </summary>
	public BattleCard m_LinePushCard = null;

	/// <summary>
	/// Side whose cards MoveOutNonTargetCard pushed out; MoveOutCardsBackToOrigin reads it, so that
	/// call must come first.
	/// </summary>
	public User m_MoveOutUser = null;

	public TweenAlpha m_MessengerAlpha = null;

	/// <summary>
	/// Prefabs instantiated by CreateAllEnterCard, CreateKickOffBattleCard, CreateBattleCardPrefabs
	/// and CreateLinePushObject respectively.
	/// </summary>
	public GameObject BattleEnterCardPrefab = null;
	public GameObject KickOffBattleCardPrefab = null;
	public GameObject BattleCardPrefab = null;
	public GameObject LinePushBattleCardPrefab = null;
	public GameObject SkillEffectIconPrefab = null;
	/// <summary>
	/// Ball animation object; Initialize hides it, and the ball-pass and put-ground methods hand
	/// their work to it.
	/// </summary>
	public CBallMove m_BallMove = null;

	/// <summary>
	/// Panel position and scale captured in Awake and restored by Initialize, so any move or scale
	/// applied to the panel during a battle is undone at the next Initialize.
	/// </summary>
	private Vector3 StartPos;
	private Vector3 StartScale;

	/// <summary>
	/// Starts true, so ATB stays halted until SetStartAllCardATB or another caller sets it false.
	/// </summary>
	private bool m_bStopATB = true;
	public bool StopATB {
		get { return m_bStopATB; }
		set { 
			// Only a change from true to false turns bounce on for both sides; setting false
			// again, or setting true, leaves bounce untouched. The new value is stored after the
			// bounce calls.
			if(value == false && m_bStopATB == true) {
				SetBattleCardBounse(Singleton<BattleInfo>.Instance.UserPlayer, true);
				SetBattleCardBounse(Singleton<BattleInfo>.Instance.RivalPlayer, true);
			}

			m_bStopATB = value; 
		}
	}

	/// <summary>
	/// Plain auto-properties with no logic here; Initialize resets both.
	/// </summary>
	public bool SelectSkillTarget {
		set; get;
	}

	public BattleCard SkillTargetCard {
		set; get;
	}

	// Action Order List
	public List<Card> m_ActionOrderList = new List<Card>();

	// Target Object
	public List<GameObject> m_TargetObjectList = new List<GameObject>();

	/// <summary>
	/// Singleton reference set in Awake and cleared in OnDestroy, so Instance is null before the
	/// panel wakes and after it is destroyed; a second instance would overwrite the first.
	/// </summary>
	private static CardPanelManager s_Instance = null;
	public static CardPanelManager Instance { get { return s_Instance; } }

	// Awake
	private void Awake() {
		s_Instance = this;
		m_transform = this.transform;
		StartPos = m_transform.localPosition;
		StartScale = m_transform.localScale;

		// Captures the scale of each side's BattleCard0 slot before any tween runs;
		// CardEnterScene, EndCardEnterScene2, SetLinePushCard and GetCardOriginScale reuse these
		// per-side scales. Both card containers must hold a BattleCard0 child when Awake runs.
		ar_InitCardScale[0] = m_transform.Find(c_strUserCardParent).Find("BattleCard0").localScale;
		ar_InitCardScale[1] = m_transform.Find(c_strRivalCardParent).Find("BattleCard0").localScale;
	}

	// OnDestroy
	void OnDestroy() {
		s_Instance = null;
	}

	/// <summary>
	/// Resets the panel for a new battle. References and lists are cleared first, then the card
	/// objects are rebuilt, and only then are slots moved off-screen and the temp GK cards
	/// reinitialized.
	/// </summary>
	public void Initialize() {
		m_transform.localPosition = StartPos;
		m_transform.localScale = StartScale;

		//////////////////////////////////////////
		m_ActionOrderList.Clear();
		m_TargetObjectList.Clear();

		m_BattleActionCard = null;
		m_LinePushCard = null;

		m_MoveOutUser = null;

		SkillTargetCard = null;

		//////////////////////////////////////////
		SelectSkillTarget = false;

		// Goes through the StopATB setter but never triggers its bounce branch, which reacts only
		// to a change to false.
		StopATB = true;

		CreateBattleCardPrefabs();
		
		CreateLinePushObject();

		m_BallMove.gameObject.SetActive(false);

		InitCardListPosition();

		InitTempGKCards();
	}

	// BattleCardPrefabs 를 생성한다
	private void CreateBattleCardPrefabs() {
		// For each slot of each side, destroys what the slot holds, instantiates BattleCardPrefab
		// as a child named "BattleCard" at zero offset and unit scale, then calls Initialize on
		// the slot's own BattleCard. Destroy is deferred to the end of the frame, so the old child
		// still exists while the slot initializes.
		GameObject pSpawnObject = null;
		Transform pCardsParent = null;

		// 유저 플레이어
		pCardsParent = m_transform.Find(c_strUserCardParent);
		
		// Slots are found by name from BattleCard0 up to childCount minus one, so the children
		// must be numbered without gaps.
		for(int i = 0; i < pCardsParent.childCount; ++i) {
			Transform iter = pCardsParent.Find(string.Format("BattleCard{0}", i));	// 1. 데이터에 따라, BattleCard Child를 생성한다.

			// Clears out the previous prefab instance so each slot ends up with one fresh child.
			foreach(Transform iterr in iter) Destroy(iterr.gameObject);
			
			pSpawnObject = Instantiate (BattleCardPrefab) as GameObject;
			pSpawnObject.transform.parent = iter;
			pSpawnObject.transform.localPosition = Vector3.zero;
			pSpawnObject.transform.localScale = Vector3.one;
			pSpawnObject.name = "BattleCard";
			
			// The BattleCard component lives on the slot itself, not on the instantiated child.
			iter.GetComponent<BattleCard>().Initialize();
		}
////////
		// 적 플레이어
		pCardsParent = m_transform.Find(c_strRivalCardParent);
		
		// Same rebuild for the rival side.
		for(int i = 0; i < pCardsParent.childCount; ++i) {
			Transform iter = pCardsParent.Find(string.Format("BattleCard{0}", i));	// 1. 데이터에 따라, BattleCard Child를 생성한다.

			foreach(Transform iterr in iter) Destroy(iterr.gameObject);
			
			pSpawnObject = Instantiate (BattleCardPrefab) as GameObject;
			pSpawnObject.transform.parent = iter;
			pSpawnObject.transform.localPosition = Vector3.zero;
			pSpawnObject.transform.localScale = Vector3.one;
			pSpawnObject.name = "BattleCard";
			
			iter.GetComponent<BattleCard>().Initialize();
		}
	}

	// 각 플레이어 카드들을 시작할 때 위치로 초기화함
	public void InitCardListPosition() {
		// Keeps each slot's X and moves it to the side's off-screen start Y (-600 user, 600 rival)
		// at z -1; the foreach over a Transform includes inactive slots.
		Transform pCardsParent = m_transform.Find(c_strUserCardParent);
		
		foreach(Transform iter in pCardsParent) {
			iter.localPosition = new Vector3(iter.localPosition.x, ar_fCardStartPosY[0], -1f);
		}
		
		pCardsParent = m_transform.Find(c_strRivalCardParent);
		
		foreach(Transform iter in pCardsParent) {
			iter.localPosition = new Vector3(iter.localPosition.x, ar_fCardStartPosY[1], -1f);
		}
	}

	// Temp GK Card 들을 초기화 함
	private void InitTempGKCards() {
		// Both temp GK cards are reinitialized here without any card data assigned.
		BattleCard pTempGK = null;

		// 플레이어
		pTempGK = GetPlayerTempGKBattleCard(Singleton<BattleInfo>.Instance.UserPlayer);
		pTempGK.Initialize();

		// 적
		pTempGK = GetPlayerTempGKBattleCard(Singleton<BattleInfo>.Instance.RivalPlayer);
		pTempGK.Initialize();
	}

	// 모든 BattleEnterCard에게 정보를 얻어 적절하게 세팅 한다.
	public void InitAllCardsPosition(User player) {
		// Lays out the BattleEnter cards in a centered row with a step of 156 plus a 5 gap, so
		// card i sits 161 times i to the right of the first card. Card data is assigned by index
		// from player.GetCard, in the order Util.GetAlphaOrderChilds returns the children.
		Transform pAllCardsParent = GetPlayerAllCardsParent(player);
		
		float fCardWidth = 156f;
		float fDefaultCardWidth = 5f;
		float fFirstCardPosX = UIUtil.GetFirstPositionByCenterAlign(0f, fCardWidth, pAllCardsParent.childCount, fDefaultCardWidth);

		List<Transform> AlphaOrderByChilds = Util.GetAlphaOrderChilds (pAllCardsParent);
		
		for(int i = 0; i < pAllCardsParent.childCount; ++i) {
			GameObject __gameObject = AlphaOrderByChilds[i].gameObject; 
			
			// Card 정보를 갱신하고 카드를 세팅 한다
			BattleEnterCard pCardInfo = __gameObject.GetComponent<BattleEnterCard>();
			// SetCardInfo runs as a coroutine, so a card's contents may finish updating after this
			// loop has already placed it.
			StartCoroutine(pCardInfo.SetCardInfo(player.GetCard(i), player));
			
			__gameObject.transform.localPosition = Vector3.right * fFirstCardPosX + Vector3.right * i * (fCardWidth + fDefaultCardWidth);
		}
	}

	// 해당위치에서 넘어온 카드들을 BattleCardPrefab에 정보를 저장함
	public void SetPlayerCardObject(User _User) {
		// 참조 플레이어
		string strCardParent = _User is Player ? c_strUserCardParent : c_strRivalCardParent;
		
		// The side is picked by type test: a Player uses the user container, any other User the
		// rival one.
		Transform pCardsParent = m_transform.Find(strCardParent);
		
		// Fills the slots from the line the user currently stands on; any other line value leaves
		// the slots unchanged.
		switch (_User.m_CurrentPosition)
		{
		case eBATTLEPLAY_POSITION.POS_DF:
			{
				// GK를 포함, DF
				int nDFCnt = _User.GetFormationCardCont(eBATTLEPLAY_POSITION.POS_DF);
				// The DF row count includes the GK, whose card SetCardObjectDFLine puts in slot 2.
				nDFCnt += _User.GetFormationCardCont(eBATTLEPLAY_POSITION.POS_GK);
				// DF cards start at the offset GetFormationTotalCount(POS_MF) returns, MF cards at
				// GetFormationTotalCount(POS_FW), and FW cards at index 0.
				int nStartIndex = _User.GetFormationTotalCount(eBATTLEPLAY_POSITION.POS_MF);

				SetCardObjectDFLine(pCardsParent, _User, nStartIndex, nDFCnt);
			}
			break;
		case eBATTLEPLAY_POSITION.POS_MF:
			{
				int nMFCnt = _User.GetFormationCardCont(eBATTLEPLAY_POSITION.POS_MF);
				int nStartIndex = _User.GetFormationTotalCount(eBATTLEPLAY_POSITION.POS_FW);

				SetCardObject(pCardsParent, _User, nStartIndex, nMFCnt);
			}
			break;
		case eBATTLEPLAY_POSITION.POS_FW:
			{
				int nFWCnt = _User.GetFormationCardCont(eBATTLEPLAY_POSITION.POS_FW);
				int nStartIndex = 0;

				SetCardObject(pCardsParent, _User, nStartIndex, nFWCnt);
			}
			break;
		}
	}

	// 선수 카드 정보를 받아 appropriate BARRTEL Card Object에 정보를 저장함
	private void SetCardObject(Transform Parent, User Player, int nStartIndex, int nCount)
	{
		// 카드 셋팅
		for(int i = 0; i < c_nMaxCount; ++i)
		{
			// Writes all five slots: the first nCount get consecutive cards from nStartIndex with
			// a detail position derived from (i, nCount), the rest get null card info. Example:
			// nStartIndex 3 and nCount 2 fill slots 0 and 1 with cards 3 and 4 and clear slots 2
			// to 4. An nCount above five is capped by the loop.
			string strTrans = string.Format("BattleCard{0}", i);
			BattleCard pBattleCard = Parent.Find(strTrans).GetComponent<BattleCard>();

			if(i < nCount)
			{
				Card pCard = Player.GetCard(nStartIndex + i);

				pBattleCard.SetCardInfo(pCard, Player);
				
				pBattleCard.SetDetailPos(i, nCount);
			}
			else
			{
				pBattleCard.SetCardInfo(null, Player);
			}
		}
	}

	// [SinglePlayManager] 에서 DF 선수 카드 정보를 받아 appropriate BARRTEL Card Object에 정보를 저장함
	private void SetCardObjectDFLine(Transform Parent, User Player, int nStartIndex, int nCount)
	{
		// Slot 2 is reserved for the first GK formation card; after it, nRevisionIndex of -1
		// shifts the read index back by one so no DF card is skipped. Example: nStartIndex 5 and
		// nCount 4 give slot 0 card 5, slot 1 card 6, slot 2 the GK, slot 3 card 7. With nCount of
		// 2 or less the GK slot is never reached.
		Card pCard = null;

		int nCenterGKIndex = 2;
		int nRevisionIndex = 0;

		// 카드 셋팅
		for (int i = 0; i < c_nMaxCount; ++i)
		{
			string strTrans = string.Format("BattleCard{0}", i);
			BattleCard pBattleCard = Parent.Find(strTrans).GetComponent<BattleCard>();

			if(i < nCount)
			{
				if (i == nCenterGKIndex) {
					pCard = Player.GetFormationCard(eBATTLEPLAY_POSITION.POS_GK, 0);
					pBattleCard.SetCardInfo(pCard, Player);

					// 무조건 eDETAILPOS.CENTER 로 설정함
					pBattleCard.SetDetailPos(eDETAILPOS.CENTER);
					nRevisionIndex = -1;
				}
				else {
					pCard = Player.GetCard(nStartIndex + i + nRevisionIndex);
					pBattleCard.SetCardInfo(pCard, Player);
				
					pBattleCard.SetDetailPos(i, nCount);
				}
			}
			else
			{
				pBattleCard.SetCardInfo(null, Player);
			}
		}
	}

	// CardEnterScene
	public void CardEnterScene(eCARDPLAYERINDEX eINDEX) {
		// Animates every active slot of one side from off-screen into its line position; eINDEX 0
		// means the user. Slots are read as BattleCard0 up to the active count minus one, so the
		// active slots must be the lowest-numbered ones.
		string strCardParent = (int)eINDEX == 0 ? c_strUserCardParent : c_strRivalCardParent;

		Transform pCardsParent = m_transform.Find(strCardParent);
		
		int ActiveChildCount = Util.GetActiveChildCount(pCardsParent);

		float StartPosX = GetFirstPosX(eINDEX, ActiveChildCount);
	
		for(int i = 0; i < ActiveChildCount; ++i) {
			GameObject __gameObject = pCardsParent.Find(string.Format("BattleCard{0}", i)).gameObject;
			BattleCard pBattleCard = __gameObject.GetComponent<BattleCard>();

			// The scale comes from the card's own info through IsUserPlayerCard, not from eINDEX,
			// and is applied before the tween starts.
			Vector3 __vec3 = (pBattleCard.m_CardInfo.IsUserPlayerCard()) ? ar_InitCardScale[0] : ar_InitCardScale[1];

			__gameObject.transform.localScale = __vec3;

			// The start X is the plain slot X; the end position from GetCardEnterMovePos adds the
			// line's Y and the end table's edge shift.
			Vector3 vStartPos = new Vector3(StartPosX + ar_fCardWidth[(int)eINDEX] * i, ar_fCardStartPosY[(int)eINDEX], -1f);
			Vector3 vMoveEndPos = GetCardEnterMovePos(eINDEX, i, ActiveChildCount, StartPosX, pBattleCard.m_Owner.m_CurrentPosition, pBattleCard.m_DetailPos);
			
			// Edge cards start wider than they end. Example: with four user cards a RIGHT card
			// starts 230 right of its slot X and ends 200 right.
			if(pBattleCard.m_DetailPos == eDETAILPOS.LEFT) {
				float temp = ar_DetalPosRevision[ActiveChildCount - 1, (int)eINDEX];
				vStartPos += Vector3.right * (-temp);				
			}
			else if(pBattleCard.m_DetailPos == eDETAILPOS.RIGHT) {
				float temp = ar_DetalPosRevision[ActiveChildCount - 1, (int)eINDEX];
				vStartPos += Vector3.right * temp;
			}
			
			// Card Enter Scene Start
			TweenPosition tweenPos = TweenPosition.Begin(__gameObject, m_fCardEnterMoveTime, vMoveEndPos);
			tweenPos.method = UITweener.Method.EaseInOut;

			// Begin starts from the current position; overwriting from and calling Reset makes the
			// tween run from vStartPos instead.
			tweenPos.from = vStartPos;
			
			tweenPos.Reset();
			// On arrival the card's settled position and side scale are stored as its origin.
			tweenPos.onFinished = EndCardEnterScene2;
		}
	}

	// GK 선수만 pos updata, MF/DF 미리보기
	public void GKCardEnterSceneByMiddleShoot(eCARDPLAYERINDEX eINDEX, BattleCard ShootCard, UITweener.OnFinished EndEnterScene) 
	{
		// Enter move for the GK alone during a middle shoot: both ends share the middle-shoot
		// card's X, so the GK travels straight from the off-screen Y to its line Y. The caller's
		// callback replaces EndCardEnterScene2, so this method records no origin.
		string strCardParent = (int)eINDEX == 0 ? c_strUserCardParent : c_strRivalCardParent;

		Transform pCardsParent = m_transform.Find(strCardParent);
		
		int ActiveChildCount = Util.GetActiveChildCount(pCardsParent);
		float StartPosX = GetFirstPosX(eINDEX, ActiveChildCount);

		for(int i = 0; i < ActiveChildCount; ++i) {
			GameObject __gameObject = pCardsParent.Find(string.Format("BattleCard{0}", i)).gameObject;
			BattleCard pBattleCard = __gameObject.GetComponent<BattleCard>();

			if(!pBattleCard.IsGK()) continue;

			// Middle shoot 카드의 세로는 변하지 않고 GK의 x 위치만 변한다. 
			float x = BattleSceneManager.Instance.MiddleShootCardPos.x;
			Vector3 vStartPos = new Vector3(x, ar_fCardStartPosY[(int)eINDEX], -1f);
			// ar_fCardPosY has three rows indexed by the owner's current line, so that enum value
			// must be 0, 1 or 2; all three rows hold the same Y pair.
			Vector3 vMoveEndPos = new Vector3(x, ar_fCardPosY[(int)pBattleCard.m_Owner.m_CurrentPosition, (int)eINDEX], -1f);
			
			// Card Enter Scene Start
			TweenPosition tweenPos = TweenPosition.Begin(__gameObject, m_fGKCardMiddleShootEnterMoveTime, vMoveEndPos);
			tweenPos.method = UITweener.Method.EaseInOut;
			
			tweenPos.from = vStartPos;
			
			tweenPos.Reset();
			tweenPos.onFinished = EndEnterScene;
		}
	}

	// GK 선수 정보를 제외하고 적용함
	public void CardEnterSceneDFByMiddleShoot(eCARDPLAYERINDEX eINDEX) {
		// Same entry as CardEnterScene for every active card except the GK, which
		// GKCardEnterSceneByMiddleShoot handles; unlike CardEnterScene it leaves the scale alone.
		string strCardParent = (int)eINDEX == 0 ? c_strUserCardParent : c_strRivalCardParent;

		Transform pCardsParent = m_transform.Find(strCardParent);
		
		int ActiveChildCount = Util.GetActiveChildCount(pCardsParent);

		float StartPosX = GetFirstPosX(eINDEX, ActiveChildCount);
	
		for(int i = 0; i < ActiveChildCount; ++i) {
			GameObject __gameObject = pCardsParent.Find(string.Format("BattleCard{0}", i)).gameObject;
			BattleCard pBattleCard = __gameObject.GetComponent<BattleCard>();

			if(pBattleCard.IsGK()) continue;
			
			Vector3 vStartPos = new Vector3(StartPosX + ar_fCardWidth[(int)eINDEX] * i, ar_fCardStartPosY[(int)eINDEX], -1f);
			Vector3 vMoveEndPos = GetCardEnterMovePos(eINDEX, i, ActiveChildCount, StartPosX, pBattleCard.m_Owner.m_CurrentPosition, pBattleCard.m_DetailPos);
			
			if(pBattleCard.m_DetailPos == eDETAILPOS.LEFT) {
				float temp = ar_DetalPosRevision[ActiveChildCount - 1, (int)eINDEX];
				vStartPos += Vector3.right * (-temp);				
			}
			else if(pBattleCard.m_DetailPos == eDETAILPOS.RIGHT) {
				float temp = ar_DetalPosRevision[ActiveChildCount - 1, (int)eINDEX];
				vStartPos += Vector3.right * temp;
			}
			
			// Card Enter Scene Start
			TweenPosition tweenPos = TweenPosition.Begin(__gameObject, m_fCardEnterMoveTime, vMoveEndPos);
			tweenPos.method = UITweener.Method.EaseInOut;
			
			tweenPos.from = vStartPos;
			
			tweenPos.Reset();
			tweenPos.onFinished = EndCardEnterScene2;
		}
	}

	/// <summary>
	/// GK 카드를 현재 위치에서 원래 라인 위치로 이동시킨다.
	/// </summary>
	/// <param name="eINDEX">E INDEX.</param>
	public void InitMoveGKCardByMiddleShoot(eCARDPLAYERINDEX eINDEX) {
		// Moves only the GK from wherever it is now back to its regular line position over the
		// normal enter time, then records that as its origin.
		string strCardParent = (int)eINDEX == 0 ? c_strUserCardParent : c_strRivalCardParent;
		
		Transform pCardsParent = m_transform.Find(strCardParent);
		
		int ActiveChildCount = Util.GetActiveChildCount(pCardsParent);
		
		float StartPosX = GetFirstPosX(eINDEX, ActiveChildCount);
		
		for(int i = 0; i < ActiveChildCount; ++i) {
			GameObject __gameObject = pCardsParent.Find(string.Format("BattleCard{0}", i)).gameObject;
			BattleCard pBattleCard = __gameObject.GetComponent<BattleCard>();
			
			if(!pBattleCard.IsGK()) continue;
			
			Vector3 vStartPos = __gameObject.transform.localPosition;
			Vector3 vMoveEndPos = GetCardEnterMovePos(eINDEX, i, ActiveChildCount, StartPosX, pBattleCard.m_Owner.m_CurrentPosition, pBattleCard.m_DetailPos);
			
			// Card Enter Scene Start
			TweenPosition tweenPos = TweenPosition.Begin(__gameObject, m_fCardEnterMoveTime, vMoveEndPos);
			tweenPos.method = UITweener.Method.EaseInOut;
			
			tweenPos.from = vStartPos;
			
			tweenPos.Reset();
			tweenPos.onFinished = EndCardEnterScene2;
		}
			
	}

	// 카드 개수에 따른 Card 첫번째 Position X
	public float GetFirstPosX(eCARDPLAYERINDEX eINDEX, int ActiveChildCount) {
		// X of the first card in a centered row, using the side's card spacing (170 user, 140
		// rival) and no gap.
		return UIUtil.GetFirstPositionByCenterAlign(0f, ar_fCardWidth[(int)eINDEX], ActiveChildCount, 0f);
	}

	/// <summary>
	/// Final position of slot nIndex: X is the row start plus spacing times index, Y comes from the
	/// line and side table, z is -1, and LEFT or RIGHT cards are pushed outward by the end table.
	/// Example: user side, three active cards, nIndex 2 marked RIGHT, row start s gives x = s + 340
	/// + 300. ActiveChildCount must be between 1 and 5.
	/// </summary>
	public Vector3 GetCardEnterMovePos(eCARDPLAYERINDEX eINDEX, int nIndex, int ActiveChildCount, float fStartPosX, eBATTLEPLAY_POSITION eLinePos, eDETAILPOS detailPos) {
		Vector3 pos = new Vector3(fStartPosX + ar_fCardWidth[(int)eINDEX] * nIndex, ar_fCardPosY[(int)eLinePos, (int)eINDEX], -1f);
		
		if(detailPos == eDETAILPOS.LEFT) {
			float temp = ar_DetalPosRevisionEnd[ActiveChildCount - 1, (int)eINDEX];
			pos += Vector3.right * (-temp);				
		}
		else if(detailPos == eDETAILPOS.RIGHT) {
			float temp = ar_DetalPosRevisionEnd[ActiveChildCount - 1, (int)eINDEX];
			pos += Vector3.right * temp;
		}

		return pos;
	}

	// 카드 등장 모션 완료 후 호출
	private void EndCardEnterScene1(UITweener tween) {
		GameObject pCardGameObject = tween.gameObject;

		BattleCard pBattleCard = pCardGameObject.GetComponent<BattleCard>();

		int playerIndex = (pBattleCard.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer) ? 0 : 1;

		bool bIsGK = pBattleCard.IsGK();

		Vector3 EndPos = pCardGameObject.transform.localPosition + (Vector3.up * ar_fBounceDistanceY[playerIndex]);

		if(bIsGK) {
			EndPos.y += (pBattleCard.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer) ? -c_fGKRevisionY : c_fGKRevisionY;
		} else if(pBattleCard.m_DetailPos == eDETAILPOS.CENTER) {
			EndPos.y += (pBattleCard.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer) ? -(c_fGKRevisionY * 0.5f) : (c_fGKRevisionY * 0.5f);
		}

		TweenPosition pos = TweenPosition.Begin(pCardGameObject, m_fCardEnterMoveTime2, EndPos);
		pos.from = pCardGameObject.transform.localPosition;

		pos.onFinished = EndCardEnterScene2;
	}
	
	// 카드 등장 모션 완료 후 호출
	private void EndCardEnterScene2(UITweener tween) {
		// Removes the finished tween so its onFinished cannot be reused by a later move of the
		// same card; Destroy is deferred, so the component reads below still work this frame.
		Destroy(tween);
		
		BattleCard pBattleCard = tween.GetComponent<BattleCard>();

		// Needs m_CardInfo on the card; the scale is chosen by which side the card belongs to.
		Vector3 __vec3 = (pBattleCard.m_CardInfo.IsUserPlayerCard()) ? ar_InitCardScale[0] : ar_InitCardScale[1];
		
		pBattleCard.SetOriginPos(tween.transform.localPosition, __vec3);
	}

	// CardLeaveInScene
	public void CardLeaveInScene(User player, UITweener.OnFinished EndCardLeave = null) {
		// Slides each active slot back to its side's off-screen Y, keeping its X, over 0.1 s.
		Transform pCardsParent = GetPlayerCardsParent(player);

		// The side index comes from identity with UserPlayer here, not from the Player type test
		// that GetPlayerCardsParent uses.
		int playerIndex = (player == Singleton<BattleInfo>.Instance.UserPlayer) ? 0 : 1;
		
		int ActiveChildCount = Util.GetActiveChildCount(pCardsParent);
		for(int i = 0; i < ActiveChildCount; ++i) {
			GameObject __gameObject = pCardsParent.Find(string.Format("BattleCard{0}", i)).gameObject;


			Vector3 vMoveEndPos = new Vector3(__gameObject.transform.localPosition.x, ar_fCardStartPosY[playerIndex], -1f);

			TweenPosition tweenPos = TweenPosition.Begin(__gameObject, m_fCardLeaveMoveTime, vMoveEndPos);
			if (EndCardLeave != null) {
				tweenPos.onFinished = EndCardLeave;
			}
		}
	}

	// CardLeaveInScene
	public void EndCardLeave(UITweener tween) {
		// Matching callback for CardLeaveInScene that only removes the tween component.
		Destroy(tween);
	}

	// 미들 슛을 위한 location 세팅
	public void CardLeaveInSceneByMiddleShoot(User player, User ShootUser) {
		// Moves the given side's cards by a relative Y offset set by who shoots: a user shooter
		// moves them 300 down, a rival shooter 300 up. Example: a card at Y 200 with a user
		// shooter ends at -100. No callback is attached.
		Transform pCardsParent = GetPlayerCardsParent(player);
		
		int playerIndex = (player == Singleton<BattleInfo>.Instance.UserPlayer) ? 0 : 1;
		int shootPlayerIndex = (ShootUser == Singleton<BattleInfo>.Instance.UserPlayer) ? 0 : 1;
		int ActiveChildCount = Util.GetActiveChildCount(pCardsParent);
		for(int i = 0; i < ActiveChildCount; ++i) {
			GameObject __gameObject = pCardsParent.Find(string.Format("BattleCard{0}", i)).gameObject;
			
			
			float moveOutPosY = (ar_fMiddleShootMoveOutPosY[shootPlayerIndex]);
			Vector3 vMoveEndPos = new Vector3(__gameObject.transform.localPosition.x, __gameObject.transform.localPosition.y + moveOutPosY, -1f);
			
			TweenPosition tweenPos = TweenPosition.Begin(__gameObject, m_fCardLeaveMoveTime, vMoveEndPos);
		}
	}

	// 모든 카드 등장
	public void AllCardsEnterScene(User player, UITweener.OnFinished EndAction = null) {
		Transform pAllCardsParent = GetPlayerAllCardsParent(player);
		
		// Reuses the TweenPosition already on the AllCards container, so that container must carry
		// one; it is re-enabled, rewound and played forward.
		TweenPosition tweenPos = pAllCardsParent.GetComponent<TweenPosition>();
		tweenPos.enabled = true;
		tweenPos.Reset();
		tweenPos.Play(true);
		
		// Set after Play and replacing any earlier callback; passing null leaves none.
		tweenPos.onFinished = EndAction;
	}

	// 등장하는 모든 Player BattleEnter Card 파괴
	public void DestoryAllBattleEnterCard(User player) {
		Transform pAllCardsParent = GetPlayerAllCardsParent(player);

		// Destroy is deferred, so the children still count until the frame ends.
		foreach(Transform iter in pAllCardsParent) Destroy(iter.gameObject);
	}

	// 플레이어 위치에 따른 CardsParent
	public Transform GetPlayerCardsParent(User player) {
		// Any User that is not a Player maps to the rival side, here and in the other side
		// lookups.
		if(player is Player) {
			return m_transform.Find(c_strUserCardParent);
		} else {
			return m_transform.Find(c_strRivalCardParent);
		}	
	}

	// 플레이어의 반대 CardsParent 반환
	public Transform GetEnemyCardsParent(User player) {
		if(player is Player) {
			return m_transform.Find(c_strRivalCardParent);
		} else {
			return m_transform.Find(c_strUserCardParent);
		}	
	}

	// 플레이어 위치에 따른 전체 카드 (BattleEnter Card)
	public Transform GetPlayerAllCardsParent(User player) {
		if(player is Player) {
			return m_transform.Find(c_strUserAllCardsParent);
		} else {
			return m_transform.Find(c_strRivalAllCardsParent);
		}
	}

	// 플레이어에 따른 Temp GK Card [SinglePlayManager]
	public BattleCard GetPlayerTempGKBattleCard(User player) {
		if(player is Player) {
			// The temp GK's BattleCard is on the child named "BattleCard", while the line-push and
			// kick-off cards sit on "BattleCard0".
			return m_transform.Find(c_strUserTempGKParent).Find("BattleCard").GetComponent<BattleCard>();
		} else {
			return m_transform.Find(c_strRivalTempGKParent).Find("BattleCard").GetComponent<BattleCard>();
		}
	}

	// 살아 있는 모든 선수 스킬 이펙트 효과 말풍선 출력 <- 시작 시
	public void ShowSkillEffect(User player) {
		Transform pCardsParent = GetPlayerCardsParent(player);

		for(int i = 0; i < pCardsParent.GetChildCount(); ++i) {
			GameObject iter = pCardsParent.GetChild(i).gameObject;

			// Inactive slots are skipped here and in most per-side loops below.
			if(!iter.activeSelf) continue;
			
			BattleCard piter = iter.GetComponent<BattleCard>();
			
			piter.ShowReceiveSkillEffectAtCreate();
		}
	}

	// 살아 있는 모든 선수 스킬 이펙트 효과 일시 정지
	public void PauseSkillEffect(User player) {
		Transform pCardsParent = GetPlayerCardsParent(player);
		
		for(int i = 0; i < pCardsParent.GetChildCount(); ++i) {
			GameObject iter = pCardsParent.GetChild(i).gameObject;
			
			if(!iter.activeSelf) continue;
			
			// Reaches into the instantiated prefab by name, so the prefab must have a
			// "SkillReceiveEffect" child under its "BattleCard" object.
			GameObject obj = iter.transform.Find("BattleCard").Find("SkillReceiveEffect").gameObject;
			obj.SetActive(false);
			
		}
	}

	// ElementResult
	public eRESULT_ELEMENT GetElementResult(User Sourcer, User Targeter) {
		// Compares the elements of both sides' line-push cards, so both must hold card info; the
		// verdict comes from BattlePlayManager.GetResultElement.
		BattleCard SourcerBattleCard = GetLinePushCard(Sourcer);
		BattleCard TargeterBattleCard = GetLinePushCard(Targeter);
		
		eChElement SourcerElement = SourcerBattleCard.m_CardInfo.data.CharInfo.Ch_Element;
		eChElement TargeterElement = TargeterBattleCard.m_CardInfo.data.CharInfo.Ch_Element;
		
		return BattlePlayManager.Instance.GetResultElement(SourcerElement, TargeterElement);
	}

	////////////////////////////////////////////////////////////////// ActionCard Logic
	public void SetActionOrderList() {
		// Rebuilds the turn order from scratch: user cards first, then rival cards, then a sort.
		// List.Sort is not stable, so cards that compare equal need not keep this insertion order.
		ClearActionOrderList();
		
		InsertActionOrderList(Singleton<BattleInfo>.Instance.UserPlayer);
		InsertActionOrderList(Singleton<BattleInfo>.Instance.RivalPlayer);
		
		m_ActionOrderList.Sort(SortActionOrderList);
	}

	/// <summary>
	/// Re-sorts the existing list by the GK rule alone, without rebuilding it.
	/// </summary>
	public void SetActionOrderListForGK() {
		m_ActionOrderList.Sort(SortActionOrderListForGK);
	}
	
	// 해당 플레이어가 출력 가능한 모든 Card들을 Action Order List에 추가함
	private void InsertActionOrderList(User player) {
		// The line-push card enters the list only while its object is active and its LinePush flag
		// is set; slot cards follow in the order Util.GetAlphaOrderChilds returns them.
		BattleCard pBattleLinePushCard = GetLinePushCard(player);
		
		if(pBattleLinePushCard.gameObject.activeSelf && pBattleLinePushCard.LinePush) {
			m_ActionOrderList.Add(pBattleLinePushCard.m_CardInfo);
		}
		
		Transform pCardsParent = GetPlayerCardsParent(player);
		
		List<Transform> AlphaOrderByChilds = Util.GetAlphaOrderChilds (pCardsParent);
		
		for(int i = 0; i < pCardsParent.GetChildCount(); ++i) {
			GameObject pCardObject = AlphaOrderByChilds[i].gameObject;
			if(!pCardObject.activeSelf) continue;
			
			BattleCard pBattleCard = pCardObject.GetComponent<BattleCard>();
			m_ActionOrderList.Add(pBattleCard.m_CardInfo);
		}
	}

	/// <summary>
	/// Reinitializes the line-push card and every slot, active or not.
	/// </summary>
	public void InitializeBattlecardInfo(User player) {
		BattleCard pBattleLinePushCard = GetLinePushCard(player);
		if(pBattleLinePushCard != null)
			pBattleLinePushCard.InitializeInfo();
		
		Transform pCardsParent = GetPlayerCardsParent(player);
		
		for(int i = 0; i < pCardsParent.GetChildCount(); ++i) {
			GameObject pCardObject = pCardsParent.GetChild(i).gameObject;
			
			BattleCard pBattleCard = pCardObject.GetComponent<BattleCard>();
			pBattleCard.InitializeInfo();
		}
	}

	// ActionOrderList 를 참조하여 정렬
	public int SortActionOrderList(Card A, Card B) {
		// ActionSpeed로 비교
		int ASpead = A.ActionSpeed;
		// A negative result puts A first; each rule is settled before the next is looked at, so a
		// lower rule never overrides a higher one.
		int BSpead = B.ActionSpeed;

		// linePush Card (일반 카드 중 우선권 카드는 제외) 가
		// 있다면 가장 앞으로 순서
		if(A.IsLinePushCard()) return -1;
		// Precedence, highest first: a line-push card, then higher Priority, then GK, then the
		// higher ActionSpeed value.
		if(B.IsLinePushCard()) return 1;
		if(A.IsLinePushCard() && B.IsLinePushCard()) return 0; // A, B 가 모두 linePush card 일 경우는 없겠지만.

		//스킬효과에 따른 우선권 선수도 우선 진행
		if(A.Priority > B.Priority) return -1;
		if(B.Priority > A.Priority) return 1;
		// Reached only when the priorities are equal; equal positive priorities end the comparison
		// here, so the GK and speed rules only order cards whose shared priority is zero or less.
		if (A.Priority > 0 && B.Priority > 0) return 0;

		// Two GKs compare equal and never reach the speed check.
		if(A.IsGK && B.IsGK) return 0;
		if(A.IsGK) return -1;
		if(B.IsGK) return 1;
		
		// 행동 속도가 빠를수록 앞으로 순서
		if(ASpead > BSpead) return -1;
		// Example: speeds 120 and 95 put the 120 card first; equal speeds return 0.
		if(ASpead < BSpead) return 1;
		
		return 0;
	}

	// ActionOrderList 를 참조하여 정렬
	private int SortActionOrderListForGK(Card A, Card B) {
		// Only moves GKs ahead of the rest; every other pair compares equal, so under the unstable
		// List.Sort their relative order can change.
		if(A.IsGK && B.IsGK) return 0;
		if(A.IsGK) return -1;
		if(B.IsGK) return 1;

		return 0;		// 전투에서 GK가 4장 이상일 때는 없지만 혹시 모를 예외 처리
	}

	// ActionOrderList 의 Data 를 모두 삭제한다.
	public void ClearActionOrderList() {
		m_ActionOrderList.Clear();
	}

	// 현재 Action 해야하는 BattleCard 를 반환한다.
	public Card GetNowActionOrder() {
		// While ATB is stopped no card is offered for action.
		if(StopATB) return null;

		Card pTargetCard = null;

		// ValidCard로 필터링 된 후 처리 되는 function 은 경쟁의 여지가 없게끔 확실하게 처리함
		var ValidActionCard = m_ActionOrderList.Where(prop => prop.IsValidAction());
		 
		// The Where filter is lazy and runs during this loop. The first valid card is the default,
		// and any valid card flagged OneMoreAction replaces it, so the last such card in list
		// order wins. Example: valid A, valid B with OneMoreAction and valid C with OneMoreAction
		// return C.
		foreach(Card ValidActionCardIter in ValidActionCard) {
			if(pTargetCard == null) pTargetCard = ValidActionCardIter;

			if(ValidActionCardIter.OneMoreAction) {
				pTargetCard = ValidActionCardIter;
			}
		}

		return pTargetCard;
	}

	public Card GetLinePushCard() {
		// Returns the first line-push Card in the current order list, or null when there is none;
		// unlike GetLinePushCard(User) it yields a Card, not a BattleCard.
		var LinePushActionCard = m_ActionOrderList.Where(prop => prop.IsLinePushCard());
		
		foreach(Card linePush in LinePushActionCard) {
			return linePush;
		}
		
		return null;
	}

	// 같은 DetailLine 에 존재하는 타 플레이어 카드가 존재하는지 확인
	public bool FindSameDetailPosTarget(BattleCard ActionCard) {
		// True as soon as one active enemy card passes IsFindSamePosTarget and is alive and not
		// blacked out; false otherwise.
		Transform pCardsParent = GetEnemyCardsParent(ActionCard.m_Owner);
		
		List<Transform> AlphaOrderByChilds = Util.GetAlphaOrderChilds (pCardsParent);
		
		for(int i = 0; i < pCardsParent.childCount; ++i) {
			GameObject __gameObject = AlphaOrderByChilds[i].gameObject;
			if(!__gameObject.activeSelf) continue;
			
			BattleCard pBattleCard = __gameObject.GetComponent<BattleCard>();

			if(pBattleCard.IsFindSamePosTarget(ActionCard) && pBattleCard.m_CardInfo.IsAlive() && !pBattleCard.m_CardInfo.IsBlackOut())
				return true;
		}

		return false;
	}
	//////////////////////////////////////////////////////////////////

	// 기본 Targeting Status로 전환
	public void InitTargetStatus(User player) {
		// Puts every active card of the side in the disabled target state.
		Transform pCardsParent = GetPlayerCardsParent(player);
		
		for(int i = 0; i < pCardsParent.GetChildCount(); ++i) {
			GameObject __gameObject = pCardsParent.GetChild(i).gameObject;
			if(!__gameObject.activeSelf) continue;
			
			BattleCard pBattleCard = __gameObject.GetComponent<BattleCard>();
			
			pBattleCard.SetDisableTarget();
		}
	}

	// TargetListTargetStatus  기본공격에 의한 타겟들의 상태를 enable상태로 설정
	public void TargetListTargetStatus()
	{
		// Marks every card already chosen as a target as enabled, leaving the list itself
		// unchanged.
		for(int i = 0; i<m_TargetObjectList.Count;++i)
		{
			GameObject __gameObject = m_TargetObjectList[i];
			BattleCard piter = __gameObject.GetComponent<BattleCard>();
			piter.SetEnableTarget();
		}
	}


	// Get Target List
	public void SetTargetEnemyCardsBallOwner(BattleCard ActionCard) {
		
		// Rebuilds the target list for an attack by the ball-holding side. The first pass takes
		// enemy cards in the action card's detail position: each live one is enabled and added
		// when its status allows, otherwise disabled, with no limit on count.
		m_BattleActionCard = ActionCard;
		m_TargetObjectList.Clear();
		
		Transform pCardsParent = GetEnemyCardsParent(ActionCard.m_Owner); // ActionCard.m_Owner
		
		for(int i = 0; i < pCardsParent.GetChildCount(); ++i) 
		{
			GameObject __gameObject = pCardsParent.Find(string.Format("BattleCard{0}", i)).gameObject;
			if(!__gameObject.activeSelf) continue;

			BattleCard piter = __gameObject.GetComponent<BattleCard>();
			
			// Enemy cards in other detail positions are left for the second pass.
			if(piter.m_DetailPos != ActionCard.m_DetailPos) continue;
			if(piter.m_CardInfo.IsDie() || piter.m_CardInfo.IsBlackOut()) continue;

			if(piter.m_CardInfo.IsValidTargetStatus()) {
				piter.SetEnableTarget();
				m_TargetObjectList.Add(__gameObject);
			}
			else {
				piter.SetDisableTarget();
			}
		}

		// Candidates from other detail positions that still have to pass the probability roll.
		List<GameObject> targetList = new List<GameObject>();
		
		// ---  타겟 설정  ---
		for(int i = 0; i < pCardsParent.GetChildCount(); ++i) {
			GameObject __gameObject = pCardsParent.Find(string.Format("BattleCard{0}", i)).gameObject;
			if(!__gameObject.activeSelf) continue;
			
			BattleCard piter = __gameObject.GetComponent<BattleCard>();

			if(piter.m_DetailPos == ActionCard.m_DetailPos) continue;
			// The cap of three counts every target added so far; slots skipped by it keep their
			// previous target state.
			if(m_TargetObjectList.Count >= 3) continue;
			// In the normal tutorial the first active GK outside the action's detail position is
			// forced in and the method ends at once, skipping the roll and the final sort.
			if(SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL)) {

				// GK 일 경우에는 무조건 공격 당함
				if(piter.IsGK()) {
					// 타겟지정 무조건 되게 함
					piter.SetEnableTarget();
					m_TargetObjectList.Add(__gameObject);
					
					return;
				}
			} else {
				// Outside the tutorial a live GK with a valid status joins without a roll; other
				// cards become candidates only when IsValidTarget(ActionCard, 20) and their status
				// both allow it.
				if(piter.m_CardInfo.IsDie() || piter.m_CardInfo.IsBlackOut()) {
					piter.SetDisableTarget();
				}
				else if(piter.IsGK() && piter.m_CardInfo.IsValidTargetStatus()) {
					// 타겟지정 무조건 되게 함
					piter.SetEnableTarget();
					m_TargetObjectList.Add(__gameObject);
				}
				else if(piter.IsValidTarget(ActionCard, 20)) {
					if(piter.m_CardInfo.IsValidTargetStatus()) {
						targetList.Add(__gameObject);
					}
					else {
						piter.SetDisableTarget();
					}
				}
				else {
					piter.SetDisableTarget();
				}
			}
		}
		
		// DEF 높은 순으로 정렬 후 타겟 추가
		targetList.Sort(SortByDEF);
		// Candidates are tried from highest DEF down, each only while fewer than three targets are
		// held; the rest are disabled.
		for(int i = 0; i<targetList.Count;++i)
		{
			GameObject obj = targetList[i];
			BattleCard piter = obj.GetComponent<BattleCard>();
			if(m_TargetObjectList.Count >= 3) {
				piter.SetDisableTarget();
				continue;
			}
			
			// The defense rate becomes a whole percent by truncation before the roll: a rate of
			// 0.359 becomes 35, passed to Util.IsSuccessProbability with 100.
			float fProbabilitys = BattlePlayManager.Instance.GetTeamworkDefenseRate(piter.m_CardInfo, Singleton<BattleInfo>.Instance.m_eChapterType);
			
			if(Util.IsSuccessProbability(100, (int)(fProbabilitys * 100))) {
				piter.SetEnableTarget();
				m_TargetObjectList.Add(obj);
			}
			else {
				piter.SetDisableTarget();
			}
		}
		
		// m_TargetObjectList Sort
		m_TargetObjectList.Sort(SortBattleCardNum);

		// m_TargetObjectList was just sorted by slot number, so index 0 is the lowest-numbered
		// slot, which MoveEnemyLeaderCard moves.
		targetList.Clear();
		targetList = null;
	}
	
	// 공격 목표 DEF 라인으로 정렬
	private int SortByDEF(GameObject A, GameObject B) {
		// Orders by DEF from high to low; equal DEF returns 0.
		BattleCard pA = A.GetComponent<BattleCard>();
		BattleCard pB = B.GetComponent<BattleCard>();
		
		if(pA.m_CardInfo.DEF > pB.m_CardInfo.DEF) {
			return -1;
		}
		
		else if(pA.m_CardInfo.DEF < pB.m_CardInfo.DEF) {
			return 1;
		}
		
		return 0;
	}
	
	// TargetObjectList BattleCard Number 기반 정렬
	private int SortBattleCardNum(GameObject A, GameObject B) {
		// Names must be "BattleCard" followed by digits: Substring(10) skips those ten letters, so
		// "BattleCard3" parses as 3, and a name of any other form throws.
		int aNum = int.Parse(A.name.Substring(10));
		int bNum = int.Parse(B.name.Substring(10));
		
		if(aNum < bNum) {
			return -1;
		}
		else if(aNum > bNum) {
			return 1;
		}
		return 0;
	}

	// 인접한 DetailLine 의 공 소유 카드만 타겟으로 설정
	public void SetTargetEnemyCardsNotBallOwner(BattleCard ActionCard) {

		// For an attack by the side without the ball: only the ball-owning enemy card within one
		// detail step of the action card becomes a target, others in that range are disabled, and
		// cards farther away are left as they were.
		m_BattleActionCard = ActionCard;
		m_TargetObjectList.Clear();
		
		Transform pCardsParent = GetEnemyCardsParent(ActionCard.m_Owner); // ActionCard.m_Owner
		
		for(int i = 0; i < pCardsParent.GetChildCount(); ++i) {
			GameObject __gameObject = pCardsParent.Find(string.Format("BattleCard{0}", i)).gameObject;
			if(!__gameObject.activeSelf) continue;
			
			BattleCard piter = __gameObject.GetComponent<BattleCard>();

			// Compares the detail positions' integer values, so neighbours are enum values one
			// apart.
			if (Mathf.Abs((int)piter.m_DetailPos - (int)ActionCard.m_DetailPos) > 1)
				continue;

			if(piter.m_CardInfo.IsDie() || piter.m_CardInfo.IsBlackOut()) continue;

			// BallOwnCard is compared against this exact BattleCard.
			if (BattlePlayManager.Instance.BallOwnCard == piter) {
				// 자신이 소지하고 있는 card
				piter.SetEnableTarget();
				m_TargetObjectList.Add(__gameObject);
			}
			else {
				// 다른 card
				piter.SetDisableTarget();
			}
		}
	}

	/////////////////////////////////////////////////////////////////////////
	// 선수 패스 타겟팅시 유효한 선수들에 대해 활성화시킴---
	public void SetEnableTargetEffect(User player) {

		// Highlights own cards that can receive a pass and dims the rest, then hides the battle
		// card info popup if it is showing.
		Transform pCardsParent = GetPlayerCardsParent(player);
		
		for(int i = 0; i < pCardsParent.GetChildCount(); ++i) {
			GameObject __gameObject = pCardsParent.GetChild(i).gameObject;
			if(!__gameObject.activeSelf) continue;
			
			
			BattleCard piter = __gameObject.GetComponent<BattleCard>();

			if(piter.m_CardInfo.IsValidTarget()) {
				piter.SetEnableTargetEffect();		// 효과를 맨 앞에 올림
			} else {
				piter.SetDisableTargetEffect();
			}
		}

		if(PopupPanelManager.Instance.IsShowBattleCardInfo()) {
			PopupPanelManager.Instance.TransformBattleCardInfo.gameObject.SetActive(false);
		}
	}

	/////////////////////////////////////////////////////////////////////////
	// 선수 패스 타겟팅시 모든 선수들에 대해 비활성화시킴---
	public void SetDisableTargetEffect(User player) {
		Transform pCardsParent = GetPlayerCardsParent(player);
		
		for(int i = 0; i < pCardsParent.GetChildCount(); ++i) {
			GameObject __gameObject = pCardsParent.GetChild(i).gameObject;
			if(!__gameObject.activeSelf) continue;
			
			
			BattleCard piter = __gameObject.GetComponent<BattleCard>();
			
			piter.SetDisableTargetEffect();
		}
	}

	// 선수 스킬을 사용할 수 있는 타겟들의 상태를 활성화(enable)상태로 설정함
	public void SetEnableTargetStatusAllCard(User player) {
		Transform pCardsParent = GetPlayerCardsParent(player);

		for(int i = 0; i < pCardsParent.GetChildCount(); ++i) {
			GameObject __gameObject = pCardsParent.GetChild(i).gameObject;
			if(!__gameObject.activeSelf) continue;
			
			
			BattleCard piter = __gameObject.GetComponent<BattleCard>();
			
			piter.SetEnableTarget();
		}
	}

	/// <summary>
	/// Returns the first active enemy card, in Util.GetAlphaOrderChilds order, that reports
	/// IsValidTarget; null if there is none.
	/// </summary>
	public BattleCard GetValidEnemyTargetCard(User player, BattleCard ActionCard) {
		Transform pCardsParent = GetEnemyCardsParent(ActionCard.m_Owner);

		List<Transform> AlphaOrderByChilds = Util.GetAlphaOrderChilds (pCardsParent);

		for(int i = 0; i < pCardsParent.GetChildCount(); ++i) {
			GameObject __gameObject = AlphaOrderByChilds[i].gameObject;
			if(!__gameObject.activeSelf) continue;
			
			BattleCard piter = __gameObject.GetComponent<BattleCard>();
			
			if(piter.IsValidTarget()) {
				return piter;
			}
		}

		return null;
	}
	
	// 가장 스턴 수치가 높은 선수 반환
	public BattleCard GetTargetListLeaderCard() {
		BattleCard pTarget = null;
		// Starting at -1 lets the first target win unless its CounterChance is -1 or lower.
		float fMaxStun = -1f;
		
		for(int i = 0; i < m_TargetObjectList.Count; ++i) {
			BattleCard pCard = m_TargetObjectList[i].GetComponent<BattleCard>();
			
			if(pCard.m_CardInfo.CounterChance > fMaxStun) {
				pTarget = pCard;
				fMaxStun = pCard.m_CardInfo.CounterChance;
			}
			
			else if(pCard.m_CardInfo.CounterChance == fMaxStun) {
				// Ties go to the card whose object name sorts first under string.Compare: between
				// BattleCard1 and BattleCard3 at the same chance, BattleCard1 is kept.
				int comparison = string.Compare(pCard.gameObject.name, pTarget.gameObject.name);
				
				if(comparison < 0) {
					// 타겟 변경
					pTarget = pCard;
				}
			}
		}
		
		return pTarget;
	}
	
	// 공격/타겟 카드 정보를 갱신
	public void TargetAttack(GameObject TargetObject) {
	}
	
	// TargetObject를 Idle 상태로 하고 이펙트, 데미지 갱신
	public void UpdateTargetByNormalAttack(GameObject TargetObject) {
		// Applies the stored damage, returns the card to its origin, then refreshes its status
		// display, in that order.
		BattleCard pTargetCard = TargetObject.GetComponent<BattleCard>();
		
		pTargetCard.DecreaseHPByDamage();
		pTargetCard.BackToOrigin();
		pTargetCard.UpdateStatus();
	}
	
	// 공격 결과 Card에 Setting
	public void SetNormalAttackResult(GameObject AttackObject, GameObject TargetObject, int TargetCount) {
		Player player        = Singleton<BattleInfo>.Instance.UserPlayer;
		Enemy enemy          = Singleton<BattleInfo>.Instance.RivalPlayer;
		BattleCard pAtkCard    = AttackObject.GetComponent<BattleCard>();
		BattleCard pTargetCard = TargetObject.GetComponent<BattleCard>();
		
		// LinePush Card Attack 이후 주인 변경
		if(m_BattleActionCard.LinePush == true) {
			// After a line-push card attacks, its Card leaves the action order and loses both the
			// LINEPUSH status bit and the LinePush flag.
			m_ActionOrderList.Remove(pAtkCard.m_CardInfo);
			
			m_BattleActionCard.m_CardInfo.m_Status &= ~(CARDSTATUS.LINEPUSH);
			m_BattleActionCard.LinePush = false;
		}
	}
	
	/// <summary>
	/// Clears the attack and target references held by BattlePanelManager and zeroes the action
	/// card's CriticalAtk; m_BattleActionCard must already be set.
	/// </summary>
	public void UpdateTargetBySpecialAttack(GameObject TargetObject, GameObject AttackObject) {
		BattlePanelManager.Instance.m_AttackCard = null;
		BattlePanelManager.Instance.m_TargetCard = null;
		
		InitAttackCardCriticalATK();
	}
	
	// TargetList 의 카드들 damage 갱신
	public void UpdateTargetListByDamage(User player) {
		Transform pCardsParent = GetPlayerCardsParent(player);
		
		for(int i = 0; i < pCardsParent.GetChildCount(); ++i) {
			GameObject __gameObject = pCardsParent.GetChild(i).gameObject;
			if(!__gameObject.activeSelf) continue;
			
			BattleCard piter = __gameObject.GetComponent<BattleCard>();

			if(piter.Damage != 0) {				// damage 가 변화가 없을 시 DecreaseHPByDamage 실행시키지 않음
				piter.DecreaseHPByDamage();
			}
		}
		
		// The line-push card is handled apart because it is not one of the slot children; it
		// counts only while active, holding info and carrying damage.
		BattleCard piter1 = CardPanelManager.Instance.GetLinePushCard(player);
		GameObject __gameObject1 = piter1.gameObject;
		
		if(__gameObject1.activeSelf && piter1.m_CardInfo != null && piter1.Damage != 0) {
			piter1.DecreaseHPByDamage();
		}
	}
	
	// 카운터 공격에 의한 공격 카드의 스킬 공격력 초기화
	public void InitAttackCardCriticalATK() {
		// Needs m_BattleActionCard, which the targeting methods set.
		m_BattleActionCard.m_CardInfo.CriticalAtk = 0;
	}
	
	// 수비수가 공격 당했을 때 공 지배 카드 ATB 200 증가
	private void SetCounterIncATB(GameObject AttackCardObject) {
		BattleCard pBattleCard = AttackCardObject.GetComponent<BattleCard>();
		
		for(int i = 0; i < pBattleCard.m_Owner.GetFormationCardCont(pBattleCard.m_Owner.m_CurrentPosition); ++i) {
			Card __card = pBattleCard.m_Owner.GetFormationCard(pBattleCard.m_Owner.m_CurrentPosition, i);
			if(__card.IsAlive() && __card.IsBlackOut() == false) {
				__card.AddATB(200);
			}
		}
	}
	
	/// <summary>
	/// Picks a pass-skill partner among own active cards other than SkillBattleCard. The first pass
	/// only looks at SPD-type cards that are alive and not blacked out, scoring ATK minus
	/// IncATKByPass; the strict greater-than keeps the earliest child on ties. Example: SPD cards
	/// scoring 80 and 90 give the 90 card.
	/// </summary>
	public BattleCard GetValidActivePassSkillTargetCard(User player, BattleCard SkillBattleCard) {
		Transform pCardsParent = GetPlayerCardsParent(player);
		
		int nMaxATK = -1;
		BattleCard pBattleCard = null;
		
		for(int i = 0; i < pCardsParent.GetChildCount(); ++i) {
			GameObject __gameObject = pCardsParent.GetChild(i).gameObject;
			if(!__gameObject.activeSelf) continue;
			
			BattleCard piter = __gameObject.GetComponent<BattleCard>();
			
			if(piter == SkillBattleCard) continue;
			if(piter.m_CardInfo.data.CharInfo.Ch_Type != eChType.SPD) continue;
			if(piter.m_CardInfo.IsDie()) continue;
			if(piter.m_CardInfo.IsBlackOut()) continue;
			
			int nValue = piter.m_CardInfo.ATK - piter.m_CardInfo.IncATKByPass;
			
			if(nValue > nMaxATK) {
				nMaxATK = nValue;
				pBattleCard = piter;
			}
		}
		
		// With no SPD candidate the same scoring runs over every type; null if no card qualifies.
		if(pBattleCard != null) {
			return pBattleCard;
		}
		
		nMaxATK = -1;
		BattleCard pBattleCard1 = null;
		
		for(int i = 0; i < pCardsParent.GetChildCount(); ++i) {
			GameObject __gameObject = pCardsParent.GetChild(i).gameObject;
			if(!__gameObject.activeSelf) continue;
			
			BattleCard piter = __gameObject.GetComponent<BattleCard>();
			
			if(piter == SkillBattleCard) continue;
			if(piter.m_CardInfo.IsDie()) continue;
			if(piter.m_CardInfo.IsBlackOut()) continue;
			
			int nValue = piter.m_CardInfo.ATK - piter.m_CardInfo.IncATKByPass;
			
			if(nValue > nMaxATK) {
				nMaxATK = nValue;
				pBattleCard1 = piter;
			}
		}
		
		return pBattleCard1;
	}
	
	public BattleCard GetValidActiveSkillEnemyTargetCard(User player, BattleCard SkillBattleCard) {
		Transform pCardsParent = GetPlayerCardsParent(player);
		
		BattleCard pBattleCard = null;
		int nMaxTotalAbility = -1;
		
		for(int i = 0; i < pCardsParent.GetChildCount(); ++i) {
			GameObject __gameObject = pCardsParent.GetChild(i).gameObject;
			if(!__gameObject.activeSelf) continue;
			
			BattleCard piter = __gameObject.GetComponent<BattleCard>();
			
			if(piter == SkillBattleCard) continue;
			if(piter.m_CardInfo.IsDie()) continue;
			// A live GK is returned at once, even if a card with a higher ability sum came
			// earlier.
			if(piter.m_CardInfo.IsGK) return piter;			// 우선순위에 의해
			
			InvenCard data = piter.m_CardInfo.data;
			
			// Sum of the four abilities decides the pick; blacked-out cards are not excluded here.
			int nSumAbility = data.POW + data.TEC + data.PHY + data.SPD;
			
			if(nSumAbility > nMaxTotalAbility) {
				nMaxTotalAbility = nSumAbility;
				pBattleCard = piter;
			}
		}

		// 살아있는 카드가 없으면 첫번째 카드를 반환
		if(pBattleCard == null) {
			// When no candidate is alive, the first active card other than SkillBattleCard is
			// returned, dead or not; null if none exists.
			for(int i = 0; i < pCardsParent.GetChildCount(); ++i) {
				GameObject __gameObject = pCardsParent.GetChild(i).gameObject;
				if(!__gameObject.activeSelf) continue;
				
				BattleCard piter = __gameObject.GetComponent<BattleCard>();
				
				if(piter == SkillBattleCard) continue;
				
				return piter;		//무조건 반환
			}
		}
		
		return pBattleCard;
	}
	
	public void CardsInitActionStatus(User player) {
		Transform pCardsParent = GetPlayerCardsParent(player);
		
		for(int i = 0; i < pCardsParent.childCount; ++i) {
			GameObject pCardObject = pCardsParent.GetChild(i).gameObject;
			if(!pCardObject.activeSelf) continue;
			
			BattleCard pBattleCard = pCardObject.GetComponent<BattleCard>();

			pBattleCard.m_CardInfo.InitActionStatus();
		}
	}
	
	// BattlePanel 의 자식에서 Card의 정보와 일치하는 BattleCard 반환
	public BattleCard FindBattleCard(Card CardInfo) {
		// Searches two levels under the panel: each direct child container in
		// Util.GetAlphaOrderChilds order, then that container's children, returning the first
		// active one whose BattleCard holds CardInfo. Objects without a BattleCard are passed
		// over.
		List<Transform> AlphaOrderByChilds_m_transform = Util.GetAlphaOrderChilds (m_transform);

		// 1. For 문 진행되는 부모는 PlayerCards, RivalCards...(c_strUserCardParent)
		for(int Parents = 0; Parents < m_transform.childCount; ++Parents)
		{
			Transform __Transform = AlphaOrderByChilds_m_transform[Parents];
			
			// 2. For문 진행되는 부모는 BattleCard0~4
			List<Transform> AlphaOrderByChilds__Transform = Util.GetAlphaOrderChilds (__Transform);
			
			for(int i = 0; i < __Transform.childCount; ++i) {
				GameObject __gameObject = AlphaOrderByChilds__Transform[i].gameObject;
				BattleCard pBattleCard = __gameObject.GetComponent<BattleCard>();
				if(__gameObject.activeSelf && pBattleCard != null && pBattleCard.m_CardInfo == CardInfo) {
					return pBattleCard;
				}
			}			
		}
		
		return null;
	}
	
	// LinePush Card 반환
	public BattleCard GetLinePushCard(User player) {
		// The line-push BattleCard sits on the BattleCard0 slot of its container.
		if(player is Player) {
			return m_transform.Find(c_strUserLinePushParent).Find("BattleCard0").GetComponent<BattleCard>();
		} else {
			return m_transform.Find(c_strRivalLinePushParent).Find("BattleCard0").GetComponent<BattleCard>();
		}
	}

	// 상대 위치 LinePush Card 반환
	public BattleCard GetEnemyLinePushCard(User player) {
		if(player is Player) {
			return m_transform.Find(c_strRivalLinePushParent).Find("BattleCard0").GetComponent<BattleCard>();
		} else {
			return m_transform.Find(c_strUserLinePushParent).Find("BattleCard0").GetComponent<BattleCard>();
		}
	}
	
	// 킥 오프 시 선공격권 카드 반환
	private BattleCard GetKickOffCard(User player) {
		if(player is Player) {
			return m_transform.Find(c_strUserKickOffParent).Find("BattleCard0").GetComponent<BattleCard>();
		} else {
			return m_transform.Find(c_strRivalKickOffParent).Find("BattleCard0").GetComponent<BattleCard>();
		}
	}
	
	// 전달 받은 데이터로 KickOff Card 정보 셋팅
	public BattleCard SetKickOffCard(Card CardInfo, User player) {
		// Activates the side's kick-off card and fills it with the given data.
		BattleCard pBattleCard = GetKickOffCard(player);
		
		pBattleCard.gameObject.SetActive(true);
		pBattleCard.SetCardInfo(CardInfo, player);
		
		return pBattleCard;
	}
	
	// Hide KickOff Card
	public void HideKickOffCard(BattleCard CardInfo) {
		// Reuses the TweenPosition already on the kick-off card. Play(false) turns it to reverse
		// and Reset restarts it from that direction's start, so the card moves back toward the
		// tween's from position over the long-pass out time.
		TweenPosition tween = CardInfo.GetComponent<TweenPosition>();
		tween.method = UITweener.Method.EaseInOut;
		tween.duration = c_fLongPassMoveOutTime;
		
		tween.Play(false);
		tween.Reset();
		
		tween.onFinished = EndHideKickOff;
	}
	
	// HideKickOffCard End PositionTween
	private void EndHideKickOff(UITweener tween) {
		// Hides the card and drops the callback so a later play of this tween does not hide it
		// again.
		tween.gameObject.SetActive(false);
		tween.onFinished = null;
	}
	
	// targetObejct 가 패스받았을때와 강제 라인 푸시시  손해 본 선수의 복사본 라인 출력
	public void SetLinePushCard(BattleCard AttackCard) {
		// LinePushCard 위치를 변경시킬 Player에게서 받아온다.
		BattleCard pLinePushCard = GetLinePushCard(AttackCard.m_Owner);
		
		
		// LinePushCard의 위치를 AttackCard(타겟카드) 위치로 설정한다.
		pLinePushCard.transform.localPosition = AttackCard.transform.localPosition + Vector3.forward * c_fActionCardDepthZ;
		// The copy sits in front of the attack card by c_fActionCardDepthZ, with its z clamped at
		// -40: an attack card at z -25 gives -45, which becomes -40.
		if(pLinePushCard.transform.localPosition.z < -40f) {
			pLinePushCard.transform.localPosition = new Vector3(pLinePushCard.transform.localPosition.x, pLinePushCard.transform.localPosition.y, -40f);
		}
		// LinePushCard의 Visible Status를 false 로 (객체를 보이지 않는다.)
		pLinePushCard.gameObject.SetActive(false);
		
		// The stored origin is offset 600 below (user) or above (rival) the attack card and uses
		// the side's starting scale, so it differs from the position just set.
		float fInitStartPosY = (AttackCard.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer) ? ar_LinePushStartPosY[0] : ar_LinePushStartPosY[1];
		Vector3 vInitScale = (AttackCard.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer) ? ar_InitCardScale[0] : ar_InitCardScale[1];
		
		// LinePushCard의 Position을 AttackCard(타겟카드)의 y position + StartPos_y로 설정
		pLinePushCard.SetOriginPos(AttackCard.transform.localPosition + (Vector3.up * fInitStartPosY), vInitScale);
		// LinePushCard 의 CardInfo 로 AttackCard(타겟카드)의 cardinfo 설정
		pLinePushCard.SetCardInfo(AttackCard.m_CardInfo, AttackCard.m_Owner);
		//CardInfo의 CardStatus에 linePush를 추가(현재 상황을 유지함)
		pLinePushCard.LinePush = true;
		
		// LinePushCard의 DetailPos 를 AttackCard(타겟카드)의 m_DetailPos 로 설정
		pLinePushCard.SetDetailPos(AttackCard.m_DetailPos);
		// LinePushCard의 CardInfo 의 status 에 LinePush 를 추가
		pLinePushCard.m_CardInfo.m_Status |= CARDSTATUS.LINEPUSH;

		// Only the owner's copy is flagged; the other side's copy has LinePush cleared just below,
		// so this method leaves at most one side flagged.
		m_LinePushCard = pLinePushCard;

		// LinePushCard 와 반대되는 유저의 LinePushCard 는 LinePush = false 로 갱신
		BattleCard pEnemyLinePushCard = GetEnemyLinePushCard(AttackCard.m_Owner);		
		pEnemyLinePushCard.LinePush = false;
		
		//LinePushCard 의 Tween Position을 꺼버림
		TweenPosition pos = pLinePushCard.GetComponent<TweenPosition>();
		
		// Stops any running move on the copy so it does not drift from the position just set.
		if(pos != null) {
			pos.enabled = false;
		}

		// A dead source card is brought back to 1 HP on the copy's card info before the HP display
		// is refreshed.
		if(pLinePushCard.m_CardInfo.IsDie()) {
			pLinePushCard.m_CardInfo.HP = 1;
		}

		pLinePushCard.InitUpdateHP();
		pLinePushCard.SetBounce(true);
	}

	//Set 해당 플레이어의 모든 선수 ATB 값이 채워지고  broken상태가 된 후 원상 복귀 되도록 함
	public void SetStartAllCardATB() {
		// Clearing StopATB first also turns bounce on for both sides through the setter, then each
		// side's ATB components start.
		StopATB = false;
		SetStartCardATB(Singleton<BattleInfo>.Instance.UserPlayer);
		SetStartCardATB(Singleton<BattleInfo>.Instance.RivalPlayer);
	}

	public void SetStartCardATB(User player) {
		Transform pCardsParent = GetPlayerCardsParent(player);
		for(int i = 0; i < pCardsParent.childCount; ++i) {
			GameObject pCardObject = pCardsParent.GetChild(i).gameObject;
			if(!pCardObject.activeSelf) continue;
			
			BattleCard pBattleCard = pCardObject.GetComponent<BattleCard>();
			
			// Every active slot must carry a CIncATBCompo.
			pBattleCard.gameObject.GetComponent<CIncATBCompo>().Play();
		}
	}

	//Set 해당 플레이어의 모든 선수 ATB 값이 채워지는 경우가 존재해 이를 막는 과정
	public void SetStopAllCardATB() {
		// Setting StopATB true also makes GetNowActionOrder return null; then each card's ATB
		// component stops.
		StopATB = true;
		SetStopCardATB(Singleton<BattleInfo>.Instance.UserPlayer);
		SetStopCardATB(Singleton<BattleInfo>.Instance.RivalPlayer);
	}
	
	public void SetStopCardATB(User player) {
		Transform pCardsParent = GetPlayerCardsParent(player);
		for(int i = 0; i < pCardsParent.childCount; ++i) {
			GameObject pCardObject = pCardsParent.GetChild(i).gameObject;
			if(!pCardObject.activeSelf) continue;
			
			BattleCard pBattleCard = pCardObject.GetComponent<BattleCard>();

			pBattleCard.gameObject.GetComponent<CIncATBCompo>().Stop();
		}
	}

	/// <summary>
	/// Applies or removes gray on every active card of one side. With a null Owner the side is
	/// taken from the line-push Card in the order list, and only if its BattleCard is found and
	/// still has LinePush set.
	/// </summary>
	public void SetGrayExceptLinePushCard(User Owner, bool bShowGray) {
		User pOwner = Owner;	// 판정 false 시 매개변수 user로 진행
		
		//ApplyingGrayEffectToAllCard<-user:null 일 경우(default)일 경우 실행
		if(pOwner == null) {
			// LinePush 카드 가지고 오기
			Card linePushCard = CardPanelManager.Instance.GetLinePushCard();
			
			//linepushCard에 저장된 Card의 정보 Find(BattleCard객체정보)
			BattleCard pActionCard = CardPanelManager.Instance.FindBattleCard(linePushCard);
			
			//애초에 BattleCard객체정보가 존재하는지, 존재한다면 linepush상태도 확인
			if(pActionCard != null && pActionCard.LinePush == true) {
				//해당 카드의 유저를 가지고 온다
				pOwner = pActionCard.m_Owner;
			} else {
				// No owner can be worked out, so nothing changes.
				return;
			}
		}
		
		Transform pCardsParent = CardPanelManager.Instance.GetPlayerCardsParent(pOwner);
		
		for(int i = 0; i < pCardsParent.childCount; ++i) {
			GameObject pCardObject = pCardsParent.GetChild(i).gameObject;
			if(!pCardObject.activeSelf) continue;
			//상태가 display되있는 card에 대해 grey상태효과 확인
			BattleCard pBattleCard = pCardObject.GetComponent<BattleCard>();
			pBattleCard.SetShowGray(bShowGray);
		}
	}
	
	// Move target card
	public void MoveEnemyTargetCard(BattleCard ActionCard, UITweener.OnFinished EndMoveTargetCard = null) {
		// With no targets nothing moves and the callback never fires.
		if(m_TargetObjectList.Count == 0) { return; }
		
		// When the attacker's side holds the ball, the enemy targets gather in a row in front of
		// it; otherwise the attacker itself moves to the ball owner.
		if(ActionCard.m_Owner == BattlePlayManager.Instance.BallOwnCard.m_Owner) {
			// Ball 소유하고 있는 Card가 Attack 하는 경우 Target Card는 갯수만큼 좌우로 위치
			// 어느 위치에 출력할 것인가
			List<int> TargetObjectIndexList = new List<int>();
			Transform pCardParent = GetEnemyCardsParent(ActionCard.m_Owner);
			for(int i = 0; i < pCardParent.GetChildCount(); ++i) {
				GameObject __gameObject = pCardParent.Find(string.Format("BattleCard{0}", i)).gameObject;
				if(!__gameObject.activeSelf) continue;
				
				BattleCard piter = __gameObject.GetComponent<BattleCard>();
				
				// The row is built from each slot's enabled-target flag, in slot order, rather
				// than from m_TargetObjectList.
				if(piter.IsEnableTarget()) {
					TargetObjectIndexList.Add(i);		
				}
			}
			
			// Spacing and Y belong to the enemy side: a user attacker uses the rival spacing of
			// 140 and Y 200.
			float fCardWidth = (ActionCard.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer) ? ar_fCardWidth[1] : ar_fCardWidth[0];			
			float fCardPosY = (ActionCard.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer) ? ar_TargetPosY[1] : ar_TargetPosY[0];

			// The row is centered on the attacker's X; with a user attacker and two targets they
			// sit 140 apart around that X.
			float fTargetCardFirstPosX = UIUtil.GetFirstPositionByCenterAlign(ActionCard.gameObject.transform.localPosition.x, fCardWidth, TargetObjectIndexList.Count, 0f);

			for(int i = 0; i < TargetObjectIndexList.Count; ++i) {				
				GameObject __gameObject = pCardParent.Find(string.Format("BattleCard{0}", TargetObjectIndexList[i])).gameObject;
				
				// z 를 c_fActionCardDepthZ 로 설정
				__gameObject.transform.localPosition = new Vector3(__gameObject.transform.localPosition.x, __gameObject.transform.localPosition.y, c_fActionCardDepthZ);
				
				// Example: target i = 1 ends at the first X plus 140, at the enemy target Y and z
				// -20.
				Vector3 vTargetEndPos = (Vector3.right * fTargetCardFirstPosX) + (Vector3.right * (fCardWidth * i)) + (Vector3.up * fCardPosY) + Vector3.forward * c_fActionCardDepthZ;
				
				TweenPosition pos = TweenPosition.Begin(__gameObject, c_fTargetMoveTime, vTargetEndPos);
				// The callback is attached to each target's tween, so it runs once per target.
				pos.onFinished = EndMoveTargetCard;
			}
		} else {
			// 패스 이동 또는 라인 푸시에 의해 Target Card 가 결정 될 때
			float fCardPosY = (ActionCard.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer) ? ar_TargetPosY[0] : ar_TargetPosY[1];

			// The attacker moves to the ball owner's X at its own side's target Y.
			Vector3 vTargetEndPos = (Vector3.right * BattlePlayManager.Instance.BallOwnCard.transform.localPosition.x) + (Vector3.up * fCardPosY) + Vector3.forward * c_fActionCardDepthZ;
			
			TweenPosition pos = TweenPosition.Begin(ActionCard.gameObject, c_fTargetMoveTime, vTargetEndPos);
			pos.onFinished = EndMoveTargetCard;
		}
	}
	
	// Leader Card Position
	public void MoveEnemyLeaderCard(BattleCard ActionCard, UITweener.OnFinished EndMoveTargetLeaderCard) {
		// When the attacker's side has the ball, only the first entry of m_TargetObjectList, the
		// lowest slot after targeting, moves to stand at the attacker's X.
		if(Instance.m_TargetObjectList.Count == 0) { return; }

		if(ActionCard.m_Owner == BattlePlayManager.Instance.BallOwnCard.m_Owner) {
			float fCardPosY = (ActionCard.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer) ? ar_TargetPosY[1] : ar_TargetPosY[0];
			GameObject targetObj = Instance.m_TargetObjectList[0];
			// z 를 c_fActionCardDepthZ 로 설정
			targetObj.transform.localPosition = new Vector3(targetObj.transform.localPosition.x, targetObj.transform.localPosition.y, c_fActionCardDepthZ);

			Vector3 vTargetEndPos = (Vector3.right * ActionCard.transform.localPosition.x) + (Vector3.up * fCardPosY) + Vector3.forward * c_fActionCardDepthZ;
			
			TweenPosition pos = TweenPosition.Begin(targetObj, c_fLeaderMoveTime, vTargetEndPos);
			pos.onFinished = EndMoveTargetLeaderCard;
		} else {
			float fCardPosY = (ActionCard.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer) ? ar_TargetPosY[0] : ar_TargetPosY[1];

			// Otherwise the ball owner's card is pulled forward to z -20 without moving, and the
			// attacker travels to its X.
			GameObject ballOwnObj = BattlePlayManager.Instance.BallOwnCard.gameObject;
			// z 를 c_fActionCardDepthZ 로 설정
			ballOwnObj.transform.localPosition = new Vector3(ballOwnObj.transform.localPosition.x, ballOwnObj.transform.localPosition.y, c_fActionCardDepthZ);

			Vector3 vTargetEndPos = (Vector3.right * ballOwnObj.transform.localPosition.x) + (Vector3.up * fCardPosY) + Vector3.forward * c_fActionCardDepthZ;
			
			TweenPosition pos = TweenPosition.Begin(ActionCard.gameObject, c_fLeaderMoveTime, vTargetEndPos);
			pos.onFinished = EndMoveTargetLeaderCard;
		}
	}
	
	//해당 종류에서 타겟이 아닌 선수들 MoveOutTarget
	public void MoveOutNonTargetCard() {
		// The side moved out is the opponent of the ball owner, stored so MoveOutCardsBackToOrigin
		// can return the same side.
		m_MoveOutUser = BattlePlayManager.Instance.GetEnemyUser(BattlePlayManager.Instance.BallOwnCard.m_Owner);
		
		Transform pCardsParent = GetPlayerCardsParent(m_MoveOutUser);
		
		for(int i = 0; i < pCardsParent.childCount; ++i) {
			GameObject pCardObject = pCardsParent.GetChild(i).gameObject;
			if(!pCardObject.activeSelf) continue;
			
			BattleCard pBattleCard = pCardObject.GetComponent<BattleCard>();
			
			if(pBattleCard == m_BattleActionCard) continue;
			// The action card and any card still reporting IsValidTarget stay in place.
			if(pBattleCard.IsValidTarget()) continue;
			
			pBattleCard.MoveOutTarget();
		}
	}
	
	// Move Out Cards BackToOrigin
	public void MoveOutCardsBackToOrigin() {
		// Returns every active card of the stored side, including those that never moved out.
		Transform pCardsParent = GetPlayerCardsParent(m_MoveOutUser);
		
		for(int i = 0; i < pCardsParent.childCount; ++i) {
			GameObject pCardObject = pCardsParent.GetChild(i).gameObject;
			if(!pCardObject.activeSelf) continue;
			
			BattleCard pBattleCard = pCardObject.GetComponent<BattleCard>();
			
			pBattleCard.BackToOrigin();
		}
	}
	
	// Targeting Cards BackToOrigin
	public void TargetListBackToOrigin() {
		for(int i = 0; i < m_TargetObjectList.Count; ++i) {
			m_TargetObjectList[i].GetComponent<BattleCard>().BackToOrigin();
		}
	}
	
	// 플레이어 카드들 BackToOrigin
	public void AllCardsBackToOrigin(User player) {
		Transform pCardsParent = GetPlayerCardsParent(player);
		
		for(int i = 0; i < pCardsParent.childCount; ++i) {
			GameObject pCardObject = pCardsParent.GetChild(i).gameObject;
			if(!pCardObject.activeSelf) continue;
			
			BattleCard pBattleCard = pCardObject.GetComponent<BattleCard>();
			
			pBattleCard.BackToOrigin();
		}
	}
	
	// 포지션에 따른 Sprite 이름 반환
	public string GetPositionSpriteName(eBATTLEPLAY_POSITION Pos) {
		// Maps a line to its sprite name; any other value returns string.Empty, as in the element
		// lookups below.
		switch(Pos) {
		case eBATTLEPLAY_POSITION.POS_FW:
			return "position_FW";
		case eBATTLEPLAY_POSITION.POS_MF:
			return "position_MF";
		case eBATTLEPLAY_POSITION.POS_DF:
			return "position_DF";
		case eBATTLEPLAY_POSITION.POS_GK:
			return "position_GK";
		}
		return string.Empty;
	}
	
	// 속성에 따른 Sprite 이름 반환
	public string GetElementSpriteName(eChElement ChElement) {
		switch(ChElement) {
		case eChElement.fire:
			return "icon_property_red";
		case eChElement.electric:
			return "icon_property_blue";
		case eChElement.wind:
			return "icon_property_green";
		case eChElement.light:
			return "icon_property_yellow";
		case eChElement.darkness:
			return "icon_property_violet";
		}
		return string.Empty;
	}
	
	// 카드 속성에 따른 Sprite Frame 출력
	public string GetCardFrameSprName(eChElement element) {
		switch(element) {
		case eChElement.fire:			// red
			return "cardFrame_red1";
		case eChElement.electric:		// blue
			return "cardFrame_blue1";
		case eChElement.wind:			// green
			return "cardFrame_green1";
		case eChElement.light:			// yellow
			return "cardFrame_yellow1";
		case eChElement.darkness:		// purple
			return "cardFrame_violet1";
		}
		
		return string.Empty;
	}
	
	// 카드 속성에 따른 Sprite Level60 Frame 출력
	public string GetCardFrameLevel60SprName(eChElement element) {
		switch(element) {
		case eChElement.fire:			// red
			return "frameLv60_red02";
		case eChElement.electric:		// blue
			return "frameLv60_blue02";
		case eChElement.wind:			// green
			return "frameLv60_green02";
		case eChElement.light:			// yellow
			return "frameLv60_yellow02";
		case eChElement.darkness:		// purple
			return "frameLv60_violet02";
		}
		
		return string.Empty;
	}
	
	// 카드 속성에 따른 Back Frame 출력
	public string GetCardBackSprName(eChElement element) {
		switch(element) {
		case eChElement.fire:			// red
			return "cardBack_red";
		case eChElement.electric:		// blue
			return "cardBack_blue";
		case eChElement.wind:			// green
			return "cardBack_green";
		case eChElement.light:			// yellow
			return "cardBack_yellow";
		case eChElement.darkness:		// purple
			return "cardBack_violet";
		}
		return string.Empty;
	}
	
	// 필드 위 Element Sprite Name 반환
	public string GetBattleElement(eChElement element) {
		switch(element) {
		case eChElement.fire:
			return "element_red";
		case eChElement.electric:
			return "element_blue";
		case eChElement.wind:
			return "element_green";
		case eChElement.light:
			return "element_yellow";
		case eChElement.darkness:
			return "element_violet";
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Same element mapping as GetBattleElement, using the elementBtn sprite names.
	/// </summary>
	public string GetEnableBattleElement(eChElement element) {
		switch(element) {
		case eChElement.fire:
			return "elementBtn_red";
		case eChElement.electric:
			return "elementBtn_blue";
		case eChElement.wind:
			return "elementBtn_green";
		case eChElement.light:
			return "elementBtn_yellow";
		case eChElement.darkness:
			return "elementBtn_violet";
		}
		return string.Empty;
	}
	
	// TeamWork Icon
	public string GetBattleElementIcon(eChElement element) {
		switch(element) {
		case eChElement.fire:
			return "elementCap_red_s";
		case eChElement.electric:
			return "elementCap_blue_s";
		case eChElement.wind:
			return "elementCap_green_s";
		case eChElement.light:
			return "elementCap_yellow_s";
		case eChElement.darkness:
			return "elementCap_violet_s";
		}
		return string.Empty;
	}
	
	// 플레이어와 일치하는 CardInfo 정보를 가진 BattleCard 반환
	public BattleCard GetBattleCard(User player, Card CardInfo) {		
		// Searches active slots first, then the side's line-push card, which is checked even when
		// its object is inactive.
		Transform pCardsParent = GetPlayerCardsParent(player);

		for(int i = 0; i < pCardsParent.childCount; ++i) {
			GameObject pCardObject = pCardsParent.GetChild(i).gameObject;
			if(!pCardObject.activeSelf) continue;

			BattleCard pBattleCard = pCardObject.GetComponent<BattleCard>();

			if(pBattleCard.m_CardInfo == CardInfo) {
				return pBattleCard;
			}
		}

		// LinePush 객체는 BattlePanel 의 카드 자식이 아니므로 따로 확인함
		BattleCard pBattleLinePushCard = GetLinePushCard(player);
		if(pBattleLinePushCard.m_CardInfo == CardInfo) {
			return pBattleLinePushCard;
		}
		
		return null;
	}
	
	// 플레이어와 일치하는 CardInfo 정보를 가진 BattleCard 반환
	public BattleCard GetBattleCard(User player, eDETAILPOS DetailPos) {
		// First active slot in child order with that detail position, dead or alive; null if none.
		Transform pCardsParent = GetPlayerCardsParent(player);
		
		for(int i = 0; i < pCardsParent.childCount; ++i) {
			GameObject pCardObject = pCardsParent.GetChild(i).gameObject;
			if(!pCardObject.activeSelf) continue;
			
			BattleCard pBattleCard = pCardObject.GetComponent<BattleCard>();
			
			if(pBattleCard.m_DetailPos == DetailPos) {
				return pBattleCard;
			}
		}

		return null;
	}
	
	// 패스 받을 때 살아있는 카드 BattleCard 반환
	public BattleCard GetValidPassReceiveBattleCard(User player, BattleCard PassCard) {
		Transform pCardsParent = GetPlayerCardsParent(player);
		
		for(int i = 0; i < pCardsParent.childCount; ++i) {
			GameObject pCardObject = pCardsParent.GetChild(i).gameObject;
			if(!pCardObject.activeSelf) continue;
			
			BattleCard pBattleCard = pCardObject.GetComponent<BattleCard>();
			
			// Returns the first active card in child order that is alive, not blacked out and not
			// the passer.
			if(pBattleCard.m_CardInfo.IsDie() || pBattleCard.m_CardInfo.IsBlackOut()) continue;
			if(pBattleCard == PassCard) continue;
			
			return pBattleCard;
		}
		
		return null;
	}
	
	// 인덱스와 개수에 따른 DetailPos 반환
	public eDETAILPOS GetDetailPos(int nIndex, int nCount) {
		// The index-0 rule wins over the last-index rule, so a single card is LEFT. Example with
		// three cards: 0 LEFT, 1 CENTER, 2 RIGHT.
		if(nIndex == 0)
			return eDETAILPOS.LEFT;
		else if(nIndex == nCount - 1)
			return eDETAILPOS.RIGHT;
		
		return eDETAILPOS.CENTER;
	}
	
	// 패스 성공 후 자신은 제외한 공 지배 팀 카드 ATB 게이지 증가
	public void SetIncCardATBByPass(User player, BattleCard PassUseCard) {
		Transform pCardsParent = GetPlayerCardsParent(player);
		
		for(int i = 0; i < pCardsParent.childCount; ++i) {
			GameObject pCardObject = pCardsParent.GetChild(i).gameObject;
			if(!pCardObject.activeSelf) continue;

			BattleCard pBattleCard = pCardObject.GetComponent<BattleCard>();

			if(pBattleCard == PassUseCard) continue;

			// Every active card except the passer gets the same increase, with no alive or
			// black-out check here, and its ATB display is refreshed.
			pBattleCard.m_CardInfo.IncATBByPass(BattlePlayManager.Instance.GetIncAGByPass());

			// Update ATB
			pBattleCard.UpdateATB();
		}
	}
	
	// DetailLine 에 따른 선수 ATB 감소 (BallOwn)
	public void SetDecBallOwnCardATBByBlock(BattleCard BlockCard) {
		BattleCard BallPosCard = BattlePlayManager.Instance.BallOwnCard;

		// The decrease comes from BattlePlayManager, using the blocker's and the ball owner's
		// data.
		int DecValue = BattlePlayManager.Instance.GetDecAGByBlock(BlockCard.m_CardInfo, BallPosCard.m_CardInfo);

		BallPosCard.m_CardInfo.DecATBByBlock(DecValue);
		BallPosCard.m_CardInfo.BlockedCount++;

		// Update ATB
		BallPosCard.UpdateATB();

		// The shown value is -(DecValue / 3000) * 100: a decrease of 600 shows -20.
		BallPosCard.ShowBlockEffect(-(DecValue / 3000f) * 100f);
	}
	
	// 패스 방해 발생 시 대상 선수(수비수) ATB 게이지 감소
	public void SetHalfATBByWait(BattleCard WaitCard) {
		WaitCard.m_CardInfo.HalfATBByWait();
		
		WaitCard.UpdateATB();
	}
	
	// 플레이어의 선수들의 총 체력 합 반환
	public float GetCardsTotalHP(User player) {
		// Sums current HP over active slots, dead cards included; the line-push copy is not
		// counted.
		float fTotalHP = 0f;
		
		Transform pCardsParent = GetPlayerCardsParent(player);
		
		for(int i = 0; i < pCardsParent.childCount; ++i) {
			GameObject pCardObject = pCardsParent.GetChild(i).gameObject;
			if(!pCardObject.activeSelf) continue;
			
			BattleCard pBattleCard = pCardObject.GetComponent<BattleCard>();
			
			fTotalHP += pBattleCard.m_CardInfo.HP;
		}
		
		return fTotalHP;
	}
	
	// 플레이어의 선수들의 최대 체력 합 반환
	public float GetCardsTotalMaxHP(User player) {
		float fTotalHP = 0f;
		
		Transform pCardsParent = GetPlayerCardsParent(player);
		
		for(int i = 0; i < pCardsParent.childCount; ++i) {
			GameObject pCardObject = pCardsParent.GetChild(i).gameObject;
			if(!pCardObject.activeSelf) continue;
			
			BattleCard pBattleCard = pCardObject.GetComponent<BattleCard>();
			
			fTotalHP += pBattleCard.m_CardInfo.MaxHP;
		}
		
		return fTotalHP;
	}
	
	/// <summary>
	/// 모든 카드가 사망 상태인지 체크
	/// </summary>
	/// <returns><c>true</c>, if die was alled, <c>false</c> otherwise.</returns>
	/// <param name="player">Player.</param>
	public bool AllDie(User player) {
		// True unless some active card is neither dead nor blacked out; a side with no active
		// cards counts as all dead.
		bool bFlag = true;
		
		Transform pCardsParent = GetPlayerCardsParent(player);
		
		for(int i = 0; i < pCardsParent.childCount; ++i) {
			GameObject pCardObject = pCardsParent.GetChild(i).gameObject;
			if(!pCardObject.activeSelf) continue;
			
			BattleCard pBattleCard = pCardObject.GetComponent<BattleCard>();

			// The loop does not stop at the first live card; the flag simply stays false.
			if(!pBattleCard.m_CardInfo.IsDie() && !pBattleCard.m_CardInfo.IsBlackOut()) bFlag = false;
		}
		
		return bFlag;
	}

	/// <summary>
	/// 현재 살아있는 카드의 카운트를 반환한다.
	/// </summary>
	/// <param name="player">Player.</param>
	public int LiveBattleCardCount(User player) {
		int nCount = 0;
		
		Transform pCardsParent = GetPlayerCardsParent(player);
		
		for(int i = 0; i < pCardsParent.childCount; ++i) {
			GameObject pCardObject = pCardsParent.GetChild(i).gameObject;
			if(!pCardObject.activeSelf) continue;
			
			BattleCard pBattleCard = pCardObject.GetComponent<BattleCard>();
			
			if(!pBattleCard.m_CardInfo.IsDie() && !pBattleCard.m_CardInfo.IsBlackOut())	nCount = nCount + 1;
		}
		
		return nCount;
	}

	// Activate KickOff Card Object
	public void ShowKickOffCard() {
		// Shows the kick-off card of the ball owner's side; Play(true) then Reset restarts its
		// tween forward from its from position.
		BattleCard pBattleCard = GetKickOffCard(BattlePlayManager.Instance.BallOwnCard.m_Owner);
		
		pBattleCard.gameObject.SetActive(true);
		pBattleCard.GetComponent<TweenPosition>().Play(true);
		pBattleCard.GetComponent<TweenPosition>().Reset();
	}
	
	// param Z origin
	public void SetOriginDepthZ() {
		// The action card is brought 2 in front of its origin z but no farther than -6: origin -1
		// gives -3, origin -5 gives -6. Targets get origin z minus 2 with no limit.
		float fTargetDepthZ = m_BattleActionCard.GetOriginPos().z - 2f;
		if(fTargetDepthZ < -6f) { fTargetDepthZ = -6f; }
		
		m_BattleActionCard.transform.localPosition = new Vector3(m_BattleActionCard.transform.localPosition.x, m_BattleActionCard.transform.localPosition.y, fTargetDepthZ);
		
		for(int i = 0; i < m_TargetObjectList.Count; ++i) {
			BattleCard pBattleCard = m_TargetObjectList[i].GetComponent<BattleCard>();
			
			pBattleCard.transform.localPosition = new Vector3(pBattleCard.transform.localPosition.x, pBattleCard.transform.localPosition.y, pBattleCard.GetOriginPos().z - 2f);
		}
	}
	
	// LinePush Card 를 Activate
	public void ShowLinePushCard() {
		// Activates the line winner's line-push card, which SetLinePushCard left inactive.
		BattleCard pBattleCard = GetLinePushCard(BattlePlayManager.Instance.LineWinner);
		
		pBattleCard.gameObject.SetActive(true);
	}
	
	// DetailPos 가 Active 카드와 일치하는 카드에게 공 소유권 설정
	public void BallPassLinePushCardAfterAction(BattleCard ActionCard) {
		// Gives the ball to the first live active card, in Util.GetAlphaOrderChilds order, that
		// shares the action card's detail position.
		BattleCard pGetFirstSameDetailCard = null;
		
		Transform pCardsParent = GetPlayerCardsParent(ActionCard.m_Owner);
		
		List<Transform> AlphaOrderByChilds = Util.GetAlphaOrderChilds (pCardsParent);
		
		for(int i = 0; i < pCardsParent.childCount; ++i) {
			GameObject pCardObject = AlphaOrderByChilds[i].gameObject;
			
			if(!pCardObject.activeSelf) continue;
			
			BattleCard pBattleCard = pCardObject.GetComponent<BattleCard>();

			if(pBattleCard.m_CardInfo.IsDie() || pBattleCard.m_CardInfo.IsBlackOut()) continue;
			
			if(ActionCard.m_DetailPos == pBattleCard.m_DetailPos) {
				BattlePlayManager.Instance.SetBallOwner(pBattleCard);
				return;
			}
			
			pGetFirstSameDetailCard = pBattleCard;	// 살아있는 선수 기억
		}
		
		// Without a match the ball goes to the last live card examined, since the loop overwrites
		// pGetFirstSameDetailCard on each one; with no live card the owner is unchanged.
		if(pGetFirstSameDetailCard != null) {
			BattlePlayManager.Instance.SetBallOwner(pGetFirstSameDetailCard);
		}
	}
	
	// LinePush Card DetailPos 가 Active 카드와 일치하는 카드 반환
	public BattleCard GetBallPassLinePushCardAfterActionCard(BattleCard ActionCard) {
		BattleCard pGetFirstSameDetailCard = null;
		
		Transform pCardsParent = GetPlayerCardsParent(ActionCard.m_Owner);

		List<Transform> AlphaOrderByChilds = Util.GetAlphaOrderChilds (pCardsParent);
		
		for(int i = 0; i < pCardsParent.childCount; ++i) {
			GameObject pCardObject = AlphaOrderByChilds[i].gameObject;
			
			if(!pCardObject.activeSelf) continue;
			
			BattleCard pBattleCard = pCardObject.GetComponent<BattleCard>();

			if(pBattleCard.m_CardInfo.IsDie() || pBattleCard.m_CardInfo.IsBlackOut()) continue;
			
			if(ActionCard.m_DetailPos == pBattleCard.m_DetailPos) {
				return pBattleCard;
			}
			
			pGetFirstSameDetailCard = pBattleCard;	// 살아있는 선수 기억
		}
		
		// Same choice as BallPassLinePushCardAfterAction, returned instead of applied; null when
		// no card is alive.
		return pGetFirstSameDetailCard;
	}
	
	// BallMove
	public void SetBallMove(BattleCard PassCard, BattleCard ReceiveCard, UITweener.OnFinished EndMoveCardToCard, System.Action ActionEndBallMove) {
		// The chain runs in order: the ball-own animation on the current owner stops,
		// PassCard.BallPassMove plays, its finish calls EndMoveBallPassCard, which returns
		// PassCard to its origin and starts m_BallMove toward ReceiveCard with the caller's
		// callbacks. The tween handed to the lambda is not used.
		BattlePlayManager.Instance.BallOwnCard.EnableBallOwnAnim(false);

		// 주인이 아닌 "Ball" 을 출력시킨 패스 카드의 위치로 이동
		PassCard.BallPassMove(delegate(UITweener tween) { EndMoveBallPassCard(tween, PassCard, ReceiveCard, EndMoveCardToCard, ActionEndBallMove); }, ReceiveCard);

		//SOUND
		CSoundManager.Instance.PlaySound("snd_match_pass_part1", true);
		Debug.Log("SetBallMove");
	}
	
	// EndBallMove
	private void EndMoveBallPassCard(UITweener tween, BattleCard PassCard, BattleCard ReceiveCard, UITweener.OnFinished EndMoveCardToCard, System.Action ActionEndBallMove) {
		// The passer goes back to its origin before the ball leaves it.
		PassCard.BackToOrigin();
		
		// Pass Card on to Receive Card
		m_BallMove.SetBallMove(PassCard, ReceiveCard, EndMoveCardToCard, ActionEndBallMove);
	}
	
	// GK put ground
	public void PlayBallMovePutGround() {
		m_BallMove.PlayPutGround();
	}
	
	/// <summary>
	/// Forwarded unchanged to m_BallMove.
	/// </summary>
	public void SetPlayLongPassPutGround(Vector3 StartPos, System.Action EndLongPassMove) 
	{
		m_BallMove.SetPlayLongPassPutGround(StartPos, EndLongPassMove);
	}
	
	// PutOut GK Card
	public void EndShootMove(UITweener tween) {
		// Tween callback; the BattleCard is read from the tweened object, so the tween must sit on
		// a card.
		StartCoroutine(PlayShootDirection(tween.GetComponent<BattleCard>()));
	}

	IEnumerator PlayShootDirection(BattleCard ShootCard) {
		// After the delay the card is set back for the shot, the SWF state switches to shoot, and
		// the shoot state component, if present on the SWF panel, receives the card and its
		// pre-shoot position.
		yield return new WaitForSeconds(c_fShootDirectionDelay);
		
		// Ready Back Ball
		Vector3 ShootBeforePos = ShootCard.SetBackBeforeShoot();
		
		// SWF 번호의 State 를 갱신한다.
		SWFPanelManager.Instance.ChangeSWFState(eBATTLESWFSTATE.SWF_SHOOT);
		
		if(SWFPanelManager.Instance.GetComponent<BattleSWFState_Shoot>() != null) {
			SWFPanelManager.Instance.GetComponent<BattleSWFState_Shoot>().SetShootState(ShootCard, ShootBeforePos);
		}
	}

	// PutOut GK Card
	public void EndMiddleShootMove(UITweener tween) {
		StartCoroutine(PlayMiddleShootDirection(tween.GetComponent<BattleCard>()));
	}
	
	/// <summary>
	/// Same sequence as PlayShootDirection, with the middle-shoot SWF state and component.
	/// </summary>
	IEnumerator PlayMiddleShootDirection(BattleCard ShootCard) {
		yield return new WaitForSeconds(c_fShootDirectionDelay);
		
		// Ready Back Ball
		Vector3 ShootBeforePos = ShootCard.SetBackBeforeShoot();
		
		// SWF 번호의 State 를 갱신한다.
		SWFPanelManager.Instance.ChangeSWFState(eBATTLESWFSTATE.SWF_MIDDLESHOOT);

		if(SWFPanelManager.Instance.GetComponent<BattleSWFState_MiddleShoot>() != null) {
			SWFPanelManager.Instance.GetComponent<BattleSWFState_MiddleShoot>().SetShootState(ShootCard, ShootBeforePos);
		}
	}
	
	// PutOut GK Card
	public void EndLongPassMove(UITweener tween) {
		StartCoroutine(PlayLongPassDirection(tween.GetComponent<BattleCard>()));
	}
	
	/// <summary>
	/// After the delay the card is set back, then the battle scene switches to the long-pass move
	/// state before the SWF state changes.
	/// </summary>
	IEnumerator PlayLongPassDirection(BattleCard LongPassCard) {
		yield return new WaitForSeconds(c_fLongPassDirectionDelay);
		
		LongPassCard.SetBackBeforeLongPass();
		
		// BattleScene State 변경
		BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_LONGPASSMOVE);

		// SWF 번호의 State 를 갱신한다.
		SWFPanelManager.Instance.ChangeSWFState(eBATTLESWFSTATE.SWF_LONGPASS);
	}
	
	// MoveOut Card 
	public void MoveOutByLongPass(User player) {
		// The direction comes from the ball owner's side, not from the side being moved: a user
		// ball owner sends the cards 700 down, otherwise 700 up. Example: a card at Y 200 with a
		// user owner ends at -500.
		float vMovePosY = (BattlePlayManager.Instance.BallOwnCard.m_Owner is Player) ? c_fLongPassOutPosY : 700f;

		Transform pCardsParent = GetPlayerCardsParent(player);
		List<Transform> AlphaOrderByChilds = Util.GetAlphaOrderChilds (pCardsParent);

		for(int i = 0; i < pCardsParent.childCount; ++i) {
			GameObject pCardObject = AlphaOrderByChilds[i].gameObject;
			if(!pCardObject.activeSelf) continue;

			BattleCard pBattleCard = pCardObject.GetComponent<BattleCard>();
			
			Vector3 vMoveEndPos = pCardObject.transform.localPosition + (Vector3.up * vMovePosY);
			
			TweenPosition tweenPos = TweenPosition.Begin(pCardObject, c_fLongPassMoveOutTime, vMoveEndPos);
			tweenPos.delay = 0f;
			tweenPos.method = UITweener.Method.EaseInOut;
			// Reset restarts the tween Begin created, here with no delay and ease in/out.
			tweenPos.Reset();
		}
	}
	
	// timing Card Try to Debug Shoot MoveOut
	public void MoveOutByLongPass(BattleCard OutCard) {
		// Single-card version in which the card's own owner picks the direction.
		float vMovePosY = (OutCard.m_Owner is Player) ? c_fLongPassOutPosY : 700f;

		GameObject pCardObject = OutCard.gameObject;

		Vector3 vMoveEndPos = pCardObject.transform.localPosition + (Vector3.up * vMovePosY);


		TweenPosition tweenPos = TweenPosition.Begin(pCardObject, c_fLongPassMoveOutTime, vMoveEndPos);
		tweenPos.delay = 0f;
		tweenPos.method = UITweener.Method.EaseInOut;
		tweenPos.Reset();
	}

	// MoveIn Card 
	public void MoveInByLongPass(User player) {
		// Brings a side back after a long pass, reversing MoveOutByLongPass: each card starts 700
		// above (user ball owner) or 700 below its line position and eases into it over 0.6 s,
		// then records its origin.
		eCARDPLAYERINDEX CardPlayerIndex = (eCARDPLAYERINDEX)((player is Player) ? 0 : 1);
		
		
		Transform pCardsParent = GetPlayerCardsParent(player);
		
		int ActiveChildCount = Util.GetActiveChildCount(pCardsParent);
		
		float fStartPosX = GetFirstPosX(CardPlayerIndex, ActiveChildCount);


		// Opposite sign to the move-out offset for the same ball owner.
		float vMoveEndPos = ((BattlePlayManager.Instance.BallOwnCard.m_Owner is Player) ? 700f : c_fLongPassOutPosY);
		List<Transform> AlphaOrderByChilds = Util.GetAlphaOrderChilds (pCardsParent);
		

		// i counts every child in order, inactive ones too, so the X layout assumes the active
		// cards come first.
		for(int i = 0; i < pCardsParent.childCount; ++i) {
			GameObject pCardObject = AlphaOrderByChilds[i].gameObject;
			if(!pCardObject.activeSelf) continue;

			BattleCard pBattleCard = pCardObject.GetComponent<BattleCard>();
			
			Vector3 vStartPos = new Vector3(fStartPosX + ar_fCardWidth[(int)CardPlayerIndex] * i, 0f, -1f);
			Vector3 vMoveStopPos = GetCardEnterMovePos(CardPlayerIndex, i, ActiveChildCount, fStartPosX, pBattleCard.m_Owner.m_CurrentPosition, pBattleCard.m_DetailPos);
			// Example: a user card whose line Y is -170 with a user ball owner starts at 530.
			vStartPos.y = vMoveStopPos.y + vMoveEndPos;
			
			// Edge cards also start wider than they finish, as in CardEnterScene.
			if(pBattleCard.m_DetailPos == eDETAILPOS.LEFT) {
				float temp = ar_DetalPosRevision[ActiveChildCount - 1, (int)CardPlayerIndex];
				vStartPos += Vector3.right * (-temp);				
			}
			else if(pBattleCard.m_DetailPos == eDETAILPOS.RIGHT) {
				float temp = ar_DetalPosRevision[ActiveChildCount - 1, (int)CardPlayerIndex];
				vStartPos += Vector3.right * temp;
			}
			
			// Card Enter Scene Start
			TweenPosition tweenPos = TweenPosition.Begin(pCardObject, c_fLongPassMoveInTime, vMoveStopPos);
			tweenPos.method = UITweener.Method.EaseInOut;
			
			tweenPos.from = vStartPos;
			
			tweenPos.Reset();
			// Card 등장모션 끝난 후 원래 위치 저장
			tweenPos.onFinished = EndCardEnterScene2;
		}
	}
	
	// Team Work Defense activeSelf (on - 팀 워크 여부)
	public void ShowTeamworkDefense() {
		// Ball 소지자가 공격할 때만 팀웍 수비가 나은 수비 선수에게 적용
		if(BattlePlayManager.Instance.BallOwnCard.m_Owner != m_BattleActionCard.m_Owner) return;
		
		// Runs only when the ball owner's side is attacking. The flag turns true if any target
		// shares the action card's detail position, and every other target then gets SetTeamwork
		// with that flag.
		bool bIsActionFlag = false;
		
		for(int i = 0; i < m_TargetObjectList.Count; ++i) {
			BattleCard pBattleCard = m_TargetObjectList[i].GetComponent<BattleCard>();
			
			if(pBattleCard.m_DetailPos == m_BattleActionCard.m_DetailPos) {
				bIsActionFlag = true;
			}
		}
		
		for(int i = 0; i < m_TargetObjectList.Count; ++i) {
			BattleCard pBattleCard = m_TargetObjectList[i].GetComponent<BattleCard>();
			
			if(pBattleCard.m_DetailPos == m_BattleActionCard.m_DetailPos) continue;
			
			pBattleCard.SetTeamwork(true, bIsActionFlag);
		}
	}

	#region Skill 함수
	// 가장 ATB 가 높은 카드 반환
	public BattleCard GetHighestATBCard(User player, BattleCard ExceptionCard) {
		// Highest ATB among own active cards that are alive, not blacked out and not
		// ExceptionCard; null if none qualifies.
		BattleCard Result = null;
		
		// The <= test lets a later card with equal ATB replace the current one, so among ties the
		// last in child order is returned.
		int fMaxSpeed = -1;
		
		Transform pCardsParent = GetPlayerCardsParent(player);
		
		for(int i = 0; i < pCardsParent.childCount; ++i) {
			GameObject pCardObject = pCardsParent.GetChild(i).gameObject;
			
			if(!pCardObject.activeSelf) continue;
			
			BattleCard pBattleCard = pCardObject.GetComponent<BattleCard>();
			
			// 사망, 기절 무시
			if(pBattleCard.m_CardInfo.IsDie() || pBattleCard.m_CardInfo.IsBlackOut()) continue;
			
			// 본인 무시
			if(pBattleCard == ExceptionCard) continue;
			
			// ATB 비교, 낮으면 맥스 값을 교체 
			// 같은 값이면 배열 순서에 따른 앞으로 낮은 값을 대체 하지 못함
			if(fMaxSpeed <= pBattleCard.m_CardInfo.ATB) {
				fMaxSpeed = pBattleCard.m_CardInfo.ATB;
				Result = pBattleCard;
			}
		}
		
		return Result;
	}
	
	// 가장 ATK 가 높은 카드 반환
	public Card GetHighestATKCard(User player, BattleCard ExceptionCard) {
		// Same scan as GetHighestATBCard by ATK, with ties again going to the last card.
		BattleCard Result = null;
		
		int fMaxSpeed = -1;
		
		Transform pCardsParent = GetPlayerCardsParent(player);
		
		for(int i = 0; i < pCardsParent.childCount; ++i) {
			GameObject pCardObject = pCardsParent.GetChild(i).gameObject;
			
			if(!pCardObject.activeSelf) continue;
			
			BattleCard pBattleCard = pCardObject.GetComponent<BattleCard>();
			
			// 사망, 기절 무시
			if(pBattleCard.m_CardInfo.IsDie() || pBattleCard.m_CardInfo.IsBlackOut()) continue;
			
			// 본인 무시
			if(pBattleCard == ExceptionCard) continue;
			
			// ATK 비교, 낮으면 맥스 값을 교체 
			// 같은 값이면 배열 순서에 따른 앞으로 낮은 값을 대체 하지 못함
			if(fMaxSpeed <= pBattleCard.m_CardInfo.ATK) {
				fMaxSpeed = pBattleCard.m_CardInfo.ATK;
				Result = pBattleCard;
			}
		}
		
		// Result is read without a check, so at least one live, non-blacked-out card besides
		// ExceptionCard must exist.
		return Result.m_CardInfo;
	}
	
	// 가장 HP 가 낮은 선수의 Card 반환
	public Card GetLowHPTargetCard() {
		Card Result = null;
		
		// Lowest HPRate among live targets, starting from 10 so any rate up to 10 can win; >=
		// gives ties to the later entry. Example: rates 0.4, 0.2 and 0.2 return the third.
		float fMaxHP = 10f;
		
		for(int i = 0; i < m_TargetObjectList.Count; ++i) {
			BattleCard pCard = m_TargetObjectList[i].GetComponent<BattleCard>();
			
			if(pCard.m_CardInfo.IsDie()) continue;
			
			if(fMaxHP >= pCard.m_CardInfo.HPRate) {
				fMaxHP = pCard.m_CardInfo.HPRate;
				Result = pCard.m_CardInfo;
			}
		}
		
		return Result;
	}
	
	/// <summary>
	/// First active GK slot in child order; null if none.
	/// </summary>
	public BattleCard GetGKBattleCard(User player) {
		Transform pCardsParent = GetPlayerCardsParent(player);
		
		for (int i = 0; i < pCardsParent.childCount; ++i) {
			GameObject pCardObject = pCardsParent.GetChild(i).gameObject;
			
			if (!pCardObject.activeSelf) continue;
			
			BattleCard pBattleCard = pCardObject.GetComponent<BattleCard>();
			
			if (pBattleCard.IsGK())
				return pBattleCard;
		}
		
		return null;
	}
	
	// 스킬 발동 못했을 때 스킬 빤짝이 갱신
	public void CardsUpdateSkillEffectIcon(User player) {
		Transform pCardsParent = GetPlayerCardsParent(player);
		
		for (int i = 0; i < pCardsParent.childCount; ++i) {
			GameObject pCardObject = pCardsParent.GetChild(i).gameObject;
			
			if (!pCardObject.activeSelf)
				continue;
			
			BattleCard pBattleCard = pCardObject.GetComponent<BattleCard>();
			
			pBattleCard.UpdateSkillEffectIcon();
		}
	}
	#endregion
	
	#region Fight 함수들
	// 로직 호출, dContainer
	public void SetPrepareFightMoveCard(BattleCard ActionCard, UITweener.OnFinished EndPrepareMove) {
		
		// Saves the starting position as PrepareFightPos for SetBackMoveToPrepareFightPos, then
		// shifts the card by -20 (user) or +12 (rival) in Y over 0.2 s.
		ActionCard.PrepareFightPos = ActionCard.transform.localPosition;
		
		float fStartPos = (ActionCard.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer) ? ar_CardFightPrepareY[0] : ar_CardFightPrepareY[1];
		
		Vector3 EndPos = ActionCard.transform.localPosition + Vector3.up * fStartPos;
		
		TweenPosition pos = TweenPosition.Begin(ActionCard.gameObject, c_fPrepareFightMoveTime, EndPos);
		pos.method = UITweener.Method.Linear;
		
		pos.onFinished = EndPrepareMove;
	}
	
	public void SetPrepareFightMoveCard(User player, List<GameObject> MoveCardList, UITweener.OnFinished EndPrepareMove) {
		float fStartPos = (player == Singleton<BattleInfo>.Instance.UserPlayer) ? ar_CardFightPrepareY[0] : ar_CardFightPrepareY[1];
		
		for(int i = 0; i < MoveCardList.Count; ++i) {
			GameObject piter = MoveCardList[i];

			BattleCard pBattleCard = piter.GetComponent<BattleCard>();
			// Each card stores its own PrepareFightPos, and the callback runs once per card.
			pBattleCard.PrepareFightPos = pBattleCard.transform.localPosition;

			Vector3 EndPos = pBattleCard.transform.localPosition + Vector3.up * fStartPos;
			
			TweenPosition pos = TweenPosition.Begin(piter, c_fPrepareFightMoveTime, EndPos);
			pos.method = UITweener.Method.Linear;
			pos.onFinished = EndPrepareMove;
		}	
	}
	
	/// <summary>
	/// Moves the card to CenterPosX at the side's fight Y (-15 user, 15 rival); EndPos has z 0. A
	/// custom animationCurve shapes the 0.1 s move.
	/// </summary>
	public void SetFightMoveCard(BattleCard ActionCard, float CenterPosX, UITweener.OnFinished EndFightMove) {
		//Fight 상태로 이행 (화면 상태 전환)
	
		float fPos = (ActionCard.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer) ? ar_CardFightPosY[0] : ar_CardFightPosY[1];
		float fWidth = (ActionCard.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer) ? ar_CardFightWidth[0] : ar_CardFightWidth[1];
		
		Vector3 EndPos = Vector3.right * CenterPosX + Vector3.up * fPos;
		
		TweenPosition pos = TweenPosition.Begin(ActionCard.gameObject, c_fFightMoveTime, EndPos);
		
		pos.method = UITweener.Method.Linear;
		pos.animationCurve = new AnimationCurve(new Keyframe[] {
			new Keyframe(0f, 0f, 0f, 0f),
			new Keyframe(1f, 1f, 3.35982f, 3.35982f) });
		pos.onFinished = EndFightMove;
	}
	
	public void SetFightMoveCard(User player, List<GameObject> MoveCardList, float CenterPosX, UITweener.OnFinished EndFightMove) {
		
		float fPos = (player == Singleton<BattleInfo>.Instance.UserPlayer) ? ar_CardFightPosY[0] : ar_CardFightPosY[1];
		float fWidth = (player == Singleton<BattleInfo>.Instance.UserPlayer) ? ar_CardFightWidth[0] : ar_CardFightWidth[1];
		
		// Group version: cards are centered on CenterPosX, 80 apart for the user and 60 for the
		// rival. Example: three user cards land at the first X, plus 80 and plus 160.
		float fStartPosX = UIUtil.GetFirstPositionByCenterAlign(CenterPosX, fWidth, MoveCardList.Count, 0f);
		
		for(int i = 0; i < MoveCardList.Count; ++i) {
			GameObject piter = MoveCardList[i];
			BattleCard pBattleCard = piter.GetComponent<BattleCard>();
			
			Vector3 EndPos = Vector3.right * fStartPosX + Vector3.right * i * fWidth + Vector3.up * fPos;
			TweenPosition pos = TweenPosition.Begin(piter, c_fFightMoveTime, EndPos);
			
			pos.method = UITweener.Method.Linear;
			pos.animationCurve = new AnimationCurve(new Keyframe[] {
				new Keyframe(0f, 0f, 0f, 0f),
				new Keyframe(1f, 1f, 3.35982f, 3.35982f) });
			pos.onFinished = EndFightMove;
		}
	}
	
	// dContainer
	public void SetBackMoveToPrepareFightPos(BattleCard BackMoveCard, UITweener.OnFinished EndBackMove) {
		// Returns the card over 1 s to the position a SetPrepareFightMoveCard call saved, so that
		// call must come first.
		TweenPosition pos = TweenPosition.Begin(BackMoveCard.gameObject, c_fFightBackMoveTime, BackMoveCard.PrepareFightPos);
		pos.method = UITweener.Method.Linear;
		pos.animationCurve = new AnimationCurve(new Keyframe[] {
			new Keyframe(0f, 0f, 3.23125f, 3.23125f),
			new Keyframe(1f, 1f, 0f, 0f) });
		pos.onFinished = EndBackMove;
	}
	
	/// <summary>
	/// X the line-push card moves to: 0 for CENTER, and for LEFT or RIGHT the three-card end
	/// offset, 300 for the user and 220 for the rival, negative on the left.
	/// </summary>
	public float GetLinePushMovePosX(BattleCard LinePushBattleCard) {
		float vPosX = 0f;
		
		switch(LinePushBattleCard.m_DetailPos) {
		case eDETAILPOS.CENTER:
			vPosX = 0f;
			break;
		case eDETAILPOS.LEFT:
			vPosX = (LinePushBattleCard.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer) ? -ar_DetalPosRevisionEnd[2, 0] : -ar_DetalPosRevisionEnd[2, 1];
			break;
		case eDETAILPOS.RIGHT:
			vPosX = (LinePushBattleCard.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer) ? ar_DetalPosRevisionEnd[2, 0] : ar_DetalPosRevisionEnd[2, 1];
			break;
		}
		
		return vPosX;
	}
	
	// 플레이어에 따른 Target Y Position cf. ar_TargetPosY
	public float GetTargetPosY(User player) {
		// -170 for the user side and 200 for the rival, decided by type test.
		return (player is Player) ? ar_TargetPosY[0] : ar_TargetPosY[1];
	}
	
	/// <summary>
	/// First card in Util.GetAlphaOrderChilds order, other than the action card's own, that is not
	/// blacked out and has the given type; dead cards count unless CheckDied is true.
	/// </summary>
	public Card GetFindTypeCard(BattleCard ActionCard, eChType type, bool CheckDied = false) {
		Transform pCardsParent = GetPlayerCardsParent(ActionCard.m_Owner);
		List<Transform> AlphaOrderByChilds = Util.GetAlphaOrderChilds (pCardsParent);

		for(int i = 0; i < pCardsParent.childCount; ++i) {
			GameObject piter = AlphaOrderByChilds[i].gameObject;
			
			if(!piter.activeSelf) continue;
			
			BattleCard pBattleCard = piter.GetComponent<BattleCard>();
			
			// 자기 자신은 제외
			if(pBattleCard.m_CardInfo == ActionCard.m_CardInfo) continue;
			// 기본적으로 기절, Type 에 대한 무시
			if(pBattleCard.m_CardInfo.IsBlackOut()) continue;
			// 호출한 쪽의 Flag 에 따라 사망 체크
			if(CheckDied && pBattleCard.m_CardInfo.IsDie()) continue;
			
			if(pBattleCard.m_CardInfo.data.CharInfo.Ch_Type == type) {
				return pBattleCard.m_CardInfo;
			}
		}
		
		return null;
	}
	
	#endregion
	
	#region Kickoff Skill Logic
        // KickOffCard Prefab 생성
	public void CreateKickOffBattleCard() {
		Transform pCardsParent = null;
		GameObject pSpawnObject = null;

		// The kick-off result picks the side: true builds the user's kick-off card, false the
		// rival's.
		bool bAttachBattleCard = BattlePlayManager.Instance.KickOffWin;
		if(bAttachBattleCard) {
			pCardsParent = m_transform.Find(c_strUserKickOffParent).Find("BattleCard0");
		}
		else {
			pCardsParent = m_transform.Find(c_strRivalKickOffParent).Find("BattleCard0");
		}
		
		foreach(Transform iter in pCardsParent) Destroy(iter.gameObject);
		
		pSpawnObject = Instantiate (KickOffBattleCardPrefab) as GameObject;
		pSpawnObject.transform.parent = pCardsParent;
		pSpawnObject.transform.localPosition = Vector3.zero;
		pSpawnObject.transform.localScale = Vector3.one;
		pSpawnObject.name = "BattleCard";
		
		// Initialize runs on the slot's BattleCard after the prefab is attached, as in
		// CreateBattleCardPrefabs.
		pCardsParent.GetComponent<BattleCard>().Initialize();
	}
	#endregion
	
	#region LinePush Skill Logic
        // LinePushObject 생성
	public void CreateLinePushObject() {
		Transform pCardsParent = null;
		GameObject pSpawnObject = null;

		// Rebuilds both line-push cards the same way as the slot cards, then parks each container
		// at its side's start Y (-600 user, 600 rival).
		pCardsParent = m_transform.Find(c_strUserLinePushParent).Find("BattleCard0");
		
		foreach(Transform iter in pCardsParent) Destroy(iter.gameObject);
		
		pSpawnObject = Instantiate (LinePushBattleCardPrefab) as GameObject;
		pSpawnObject.transform.parent = pCardsParent;
		pSpawnObject.transform.localPosition = Vector3.zero;
		pSpawnObject.transform.localScale = Vector3.one;
		pSpawnObject.name = "BattleCard";
		
		pCardsParent.GetComponent<BattleCard>().Initialize();
		
		// Set Line Push Start Pos
		pCardsParent.transform.localPosition = Vector3.up * ar_LinePushStartPosY[0];
		
		pCardsParent = m_transform.Find(c_strRivalLinePushParent).Find("BattleCard0");
		
		foreach(Transform iter in pCardsParent) Destroy(iter.gameObject);
		
		pSpawnObject = Instantiate (LinePushBattleCardPrefab) as GameObject;
		pSpawnObject.transform.parent = pCardsParent;
		pSpawnObject.transform.localPosition = Vector3.zero;
		pSpawnObject.transform.localScale = Vector3.one;
		pSpawnObject.name = "BattleCard";
		
		pCardsParent.GetComponent<BattleCard>().Initialize();

		// Set Line Push Start Pos
		pCardsParent.transform.localPosition = Vector3.up * ar_LinePushStartPosY[1];
	}
	#endregion
	
	#region private run-time Method
	// Create BattleEnter Card
	public void CreateAllEnterCard(User player) {
		GameObject pSpawnObject = null;
		
		Transform pCardsParent = GetPlayerAllCardsParent(player);
		
		// 11장 BattleEnterCard 만든다
		for(int i = 0; i < 11; ++i) {
			
			// Creates 11 BattleEnter cards at the container origin, all with the same name;
			// InitAllCardsPosition later spreads them and assigns data by index.
			pSpawnObject = Instantiate (BattleEnterCardPrefab) as GameObject;
			
			pSpawnObject.transform.parent = pCardsParent;
			pSpawnObject.transform.localPosition = Vector3.zero;
			pSpawnObject.transform.localScale = Vector3.one;
			
			pSpawnObject.name = "BattleEnterCard";
		}
	}
		
	// BattleCardPrefab Destory
	public void DestoryAllBattleCard(User player) {
		// Removes the instantiated prefab content under every slot, the line-push card and the
		// kick-off card of one side, keeping the slot objects themselves.
		Transform pCardsParent = null;
		Transform pChildTransform = null;

		// Parent [CardParent] foreach(Iter)
		pCardsParent = GetPlayerCardsParent(player);
		
		// [CardParent] 의 childTransform 의 childTransform 까지 모두 삭제
		for(int i = 0; i < pCardsParent.childCount; ++i) {
			pChildTransform = pCardsParent.GetChild(i);
			
			foreach(Transform iter in pChildTransform) Destroy(iter.gameObject);
		}
		
		BattleCard pBallLineCard = GetLinePushCard(player);

		if(pBallLineCard != null)
			foreach(Transform iter in pBallLineCard.transform) Destroy(iter.gameObject);
		
		BattleCard pKickOffCard = GetKickOffCard(player);
		
		if(pKickOffCard != null)
			foreach(Transform iter in pKickOffCard.transform) Destroy(iter.gameObject);
	}
	
	// SetBounce
	public void SetBattleCardBounse(User player, bool bEnable) {
		// Toggles bounce on each active slot; the StopATB setter calls this for both sides.
		Transform pCardsParent = null;
		
		pCardsParent = GetPlayerCardsParent(player);
		
		for(int i = 0; i < pCardsParent.GetChildCount(); ++i) {
			GameObject pCardObject = pCardsParent.GetChild(i).gameObject;
			if(!pCardObject.activeSelf) continue;
			
			BattleCard pBattleCard = pCardObject.GetComponent<BattleCard>();
			
			// Set Enable Bounce Enable
			pBattleCard.SetBounce(bEnable);
		}
	}

	// 카드 안의 모든 액티브 스킬 이펙트 제거
	public void DestroyActiveSkillEffect(User player) {
		Transform pCardsParent = GetPlayerCardsParent(player);
		
		for(int i = 0; i < pCardsParent.GetChildCount(); ++i) {
			GameObject pCardObject = pCardsParent.GetChild(i).gameObject;
			if(!pCardObject.activeSelf) continue;
			
			BattleCard pBattleCard = pCardObject.GetComponent<BattleCard>();
			
			pBattleCard.DestroyActiveSkillEffect();
		}
	}
	
	// Show SkillEffectBG
	public void ShowAllCardSkillEffectIcon(bool bActiveSkill = false) {
		// Shows the skill effect background and icon on both sides, user first.
		ShowCardSkillEffectIcon(Singleton<BattleInfo>.Instance.UserPlayer, bActiveSkill);
		ShowCardSkillEffectIcon(Singleton<BattleInfo>.Instance.RivalPlayer, bActiveSkill);
	}
	
	// Show SkillEffectBG
	public void ShowCardSkillEffectIcon(User player, bool bActiveSkill = false) {
		Transform pCardsParent = GetPlayerCardsParent(player);
		
		for(int i = 0; i < pCardsParent.GetChildCount(); ++i) {
			GameObject pCardObject = pCardsParent.GetChild(i).gameObject;
			if(!pCardObject.activeSelf) continue;
			
			BattleCard pBattleCard = pCardObject.GetComponent<BattleCard>();
			
			pBattleCard.ShowCardSkillEffectBG(bActiveSkill);
			pBattleCard.ShowCardSkillEffect();
		}

		// The line-push copy counts only while it is active and holds card info.
		BattleCard pbattleLinePushCard = GetLinePushCard(player);
		GameObject __gameObject = pbattleLinePushCard.gameObject;
		
		if(__gameObject.activeSelf && pbattleLinePushCard.m_CardInfo != null) {
			pbattleLinePushCard.ShowCardSkillEffectBG(bActiveSkill);
			pbattleLinePushCard.ShowCardSkillEffect();
		}
	}
	
	/// <summary>
	/// Hides only the backgrounds, leaving the skill effect icons as they are.
	/// </summary>
	public void HideCardSkillEffectIconBG(User player) {
		Transform pCardsParent = GetPlayerCardsParent(player);
		
		for(int i = 0; i < pCardsParent.GetChildCount(); ++i) {
			GameObject pCardObject = pCardsParent.GetChild(i).gameObject;
			if(!pCardObject.activeSelf) continue;
			
			BattleCard pBattleCard = pCardObject.GetComponent<BattleCard>();
			
			pBattleCard.ShowCardSkillEffectBG(false);
		}
		
		BattleCard pbattleLinePushCard = GetLinePushCard(player);
		GameObject __gameObject = pbattleLinePushCard.gameObject;
		
		if(__gameObject.activeSelf && pbattleLinePushCard.m_CardInfo != null) {
			pbattleLinePushCard.ShowCardSkillEffectBG(false);
		}
	}
	
	// 닷지, 블록 등으로 사망시 타겟 리스트에서 제거하는 기능
	public void RemoveDeadTarget() {
		// The index advances only when nothing was removed, because Remove shifts later entries
		// down; each dead target is also disabled.
		for(int i = 0; i < m_TargetObjectList.Count; ) {
			GameObject pCardObject = m_TargetObjectList[i];
			BattleCard pBattleCard = pCardObject.GetComponent<BattleCard>();

			if(pBattleCard.m_CardInfo.IsDie()) {
				pBattleCard.SetDisableTarget();
				m_TargetObjectList.Remove(pCardObject);
			}
			else i++;
		}
	}

	// Getter for OrigianlCardScaleSize
	public Vector3 GetCardOriginScale(Card CardInfo) {
		// A null card falls back to the rival scale.
		return (CardInfo != null && CardInfo.IsUserPlayerCard()) ? ar_InitCardScale[0] : ar_InitCardScale[1];
	}
	#endregion
}
