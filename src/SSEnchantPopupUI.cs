/*
 * Drives the spirit stone detail popup. Open slides the box in when it is not already showing,
 * stores the stone, card, slot and callbacks, and then RefreshBtns and ActiveEnchantBtn decide
 * which equip, enchant or option-refresh controls appear. An enchant request goes to the server,
 * and its reply arrives at OnRecvEnchant, which locks the buttons, plays a result effect and
 * finishes in EffectEnd. In auto mode, EffectEnd sends the next request itself until the target
 * step is passed or a stop reason is set. A side popup offers material-based enchanting and a
 * 15-step auto-enchant picker, and a separate flow lets the player keep either the old or the
 * regranted options. A sale schedule fetched from the server, re-requested at most once a minute,
 * switches the price labels to an alternating full and sale display.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Awake publishes the live component through Instance and OnDestroy clears it, so callers only
/// reach a popup that has been created and not yet destroyed.
/// </summary>
public class SSEnchantPopupUI : MonoBehaviour {
	public static SSEnchantPopupUI Instance { get; private set; }

	public GameObject m_BoxObj;
	/// <summary>
	/// Resting positions of the box. Open picks one by isRight and starts the slide 700 units
	/// further out on the same side.
	/// </summary>
	public Vector3 m_BoxPosAtRight = new Vector3(0.0f, 0.0f, 0.0f);
	public Vector3 m_BoxPosAtLeft = new Vector3(0.0f, 0.0f, 0.0f);

	public GameObject m_Enchant;
	public GameObject m_FailCnt;
	public UIButton m_OptRefreshBtn;
	public UIButton m_EnchantBtn;
	public UIButton m_DefEnchantPopupBtn;
	public UILabel m_EnchantBtnLabel;
	public UILabel m_FailCntLabel;
	public UILabel m_DefEnchantPopupBtnLabel;
	public UILabel m_EnchantDesc;
	public UILabel m_EnchantGold;
	public UILabel m_EnchantSaleGold;
	public UILabel m_EnchantSaleDash;
	public GameObject m_EnchantSale;
	public UILabel m_EnchantAutoGold;
	public UILabel m_EnchantAutoSaleGold;
	public UILabel m_EnchantAutoSaleDash;
	public GameObject m_EnchantAutoSale;

	public GameObject m_Equip;
	public UIButton m_EquipBtn;
	public UIButton m_UnEquipBtn;
	public SpiritStoneBehaviour m_StoneContent;
	public UISprite m_FavoriteBtnSpr;
	public SpiritStoneListUI m_StoneListUI;

	public GameObject m_DefPopupObj;
	/// <summary>
	/// The def popup slides in on the side opposite the box: Open uses the Left pair when isRight
	/// is true, and the Right pair otherwise.
	/// </summary>
	public Vector3 m_DefPopupAtRight = new Vector3(0.0f, 0.0f, 0.0f);
	public Vector3 m_DefPopupAtLeft = new Vector3(0.0f, 0.0f, 0.0f);
	public GameObject m_DefPopupBg;
	public GameObject m_DefPopupInfoPopupObj;
	/// <summary>
	/// Items for the stone's current level and the ones after it. SetDefEnchantCurItem fills them
	/// starting at Lv-1 and counts how many end up active.
	/// </summary>
	public List<DefiniteEnchantItem> m_DefPopupCurs = new List<DefiniteEnchantItem>();
	/// <summary>
	/// One entry per element of m_DefEnchantItems, filled index by index in SetFulDefinteItem, so
	/// this list must be at least that long.
	/// </summary>
	public List<DefiniteEnchantItem> m_DefPopupFull = new List<DefiniteEnchantItem>();
	/// <summary>
	/// Parallel lists: entry i of each shows the material m_DefMatIds[i] and its usable card count,
	/// and SetOwnMats walks them by the same index.
	/// </summary>
	public List<UISprite> m_OwnDefMats = new List<UISprite>();
	public List<UILabel> m_OwnDefMatCnts = new List<UILabel>();

	public MsgBoxYNBehaviour m_MsgBoxYN;
	public MsgBoxYNBehaviour m_MsgBoxNotice;

	public SSEvolEffect m_EvolEffect;
	public ShowEffect m_ShowEffect;
	public GameObject m_UniqueGetInfoPopupObj;
	public SpiritStoneBehaviour m_NewUnique;
	public UIButton m_DefEnchantBtn;
	public UILabel m_DefEnchantBtnLabel;

#region 강화 최적화 팝업
	public GameObject m_DefPopupCurParent;
	/// <summary>
	/// X offsets for m_DefPopupCurParent, indexed by the number of active current items minus one.
	/// For example, three active items select -130.
	/// </summary>
	private float[] m_DefCurPoss = { 0.0f, -75.0f, -130.0f };

	public GameObject m_OptRefreshPopupObj;
	public GameObject m_OptRefreshFirstObj;
	public GameObject m_OptRefreshRefreshingObj;
	public SpiritStoneBehaviour m_RefreshTop;
	public UILabel m_OptRefreshDescLabel;
	public UILabel m_OptRefreshDescLabel2;
	public UILabel m_OptRefreshDescLabel3;
	public UILabel m_OptRefreshDescLabel4;
	public UILabel m_OptRefreshPriceLabel;
	
	public GameObject m_OptSelectPopupObj;
	public GameObject m_OptSelectPopupNewObj;
	public GameObject m_OptSelectPopupOldObj;
	public GameObject m_OptSelectPopupTopObj;
	public GameObject m_OptSelectConfirmObj;
	public SpiritStoneBehaviour m_SelectBef;
	public SpiritStoneBehaviour m_SelectAft;
	public UILabel m_OptSelectOldRefundLabel;
	public GameObject m_OptSelectOldRefundNotice;
	public GameObject m_OptSelectRefundObject;
	public UILabel m_OptSelectOldRefundResultLabel;

	private int m_selectOpt = -1; // 0 = 기존 옵션, 1 = 새 옵션
#endregion

	public UICheckbox m_DefEnchantChkBox;
	public UICheckbox m_AutoEnchantChkBox;

#region 자동 강화
	public GameObject m_AutoEnchantStepPrefab;
	public UILabel m_AutoTargetStepLabel;
	public UILabel m_AutoEnchantGuideLabel;

	public UIGrid m_AutoStepGrid1;
	public UIGrid m_AutoStepGrid2;

	public UIButton m_AutoEnchantPlusBtn;
	public UIButton m_AutoEnchantMinusBtn;
	public UIButton m_AutoEnchantBtn;
	public UILabel m_AutoEnchantBtnLabel;
	public UIButton m_AutoCloseBtn;

	/// <summary>
	/// Fifteen step items are created once, on the first def popup open; entry i represents step
	/// i+1.
	/// </summary>
	private List<SSAutoEnchantStepUI> m_AutoStepList = new List<SSAutoEnchantStepUI>();
#endregion

	public MsgBoxYNBehaviour m_MsgBoxAuto;

	private bool m_IsInit;
	private SpiritStone m_StoneInfo;
	private InvenCard m_CardInfo;
	/// <summary>
	/// Only overwritten when Open receives a slotIdx, so a null argument keeps the previous slot.
	/// </summary>
	private int m_SlotIdx;

	private Action m_OnSuccessCloseFunc;
	private Action m_OnCloseFunc;
	private Action m_OnReplaceFunc;
	/// <summary>
	/// Called with the stone after each result refresh, and cleared on Close, so the opener stops
	/// hearing about this stone once it is gone.
	/// </summary>
	private Action<SpiritStone> m_OnRefesh;

	/// <summary>
	/// Distinct material element ids in first-seen order, built together with m_DefEnchantItems on
	/// the first def popup open and then kept.
	/// </summary>
	private List<int> m_DefMatIds;
	private List<Justenc> m_DefEnchantItems;
	/// <summary>
	/// Element id mapped to the cards of that id that are in no team formation. SetOwnMats rebuilds
	/// it, and the def enchant request takes its handles from here.
	/// </summary>
	private Dictionary<int, List<InvenCard>> m_DefMatCards = new Dictionary<int, List<InvenCard>>();
	/// <summary>
	/// Highest step the auto loop should enchant through. Opening the def popup resets it to the
	/// step count, and the step buttons change it.
	/// </summary>
	private int m_AutoTargetStep;

	public bool IsOpened { get; private set; }
	private bool IsCanSkipEnchantResultPerform { get; set; }

	private bool m_CanEnchant = false;

	private Vector3 m_EnchantLabelOrgPos;
	private Vector3 m_EnchantLabelFailPos;

	/// <summary>
	/// m_IsAuto is true while the auto loop runs. m_IsAutoCancel asks it to stop after the current
	/// result, and m_AutoEndFlag holds the eAUTO_END_FLAG reason that picks the closing message.
	/// </summary>
	private bool m_IsAuto = false;
	private bool m_IsAutoCancel = false;
	private int m_AutoEndFlag = 0;

	/// <summary>
	/// Control the two alternating tweens: the Flag fields say whether the loop should keep
	/// running, and the Direction fields say which text is shown next.
	/// </summary>
	private bool m_PingPongDescFlag = false;
	private bool m_PingPongDescDirection = false;
	private bool m_PingPongSaleFlag = false;
	private bool m_PingPongSaleDirection = false;

	/// <summary>
	/// Earliest local time for the next schedule request. It stays null until the first reply, so
	/// every call asks the server until then.
	/// </summary>
	private DateTime? m_NextTmSaleEventDateMsgs = null;

	/// <summary>
	/// Sale percent from the schedule's first param, or 0 outside the event. Each enchant reply is
	/// compared against it to detect a changed sale.
	/// </summary>
	int m_SaleEventPercent = 0;

	/// <summary>
	/// Widens the three option refresh description labels before anything is shown, then registers
	/// this component as the instance.
	/// </summary>
	void Awake() {
		m_OptRefreshDescLabel2.lineWidth = 705;
		m_OptRefreshDescLabel3.lineWidth = 705;
		m_OptRefreshDescLabel4.lineWidth = 705;

		SSEnchantPopupUI.Instance = this;
	}

	void OnDestroy() {
		Instance = null;
	}

	/// <summary>
	/// Registers with the back button manager only while enabled, so AppBackButtonClick can close
	/// the popup. OnDisable undoes this and also drops any SC_CARD_LOCK receiver.
	/// </summary>
	void OnEnable() {
		AppBackButtonManager.Instance.AddObject(this);
	}

	void OnDisable() {
		AppBackButtonManager.Instance.RemoveObject(this);

		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_CARD_LOCK, this);
	}

	/// <summary>
	/// One-time setup guarded by m_IsInit. Every Open calls it first, so it has to be safe to call
	/// again.
	/// </summary>
	private void Init() {
		if (!m_IsInit) {
			if (m_MsgBoxYN == null) {
				m_MsgBoxYN = MsgBoxManager.Instance.MsgBoxYN;
			}

			if (m_MsgBoxNotice == null) {
				m_MsgBoxNotice = MsgBoxManager.Instance.MsgBoxNotice;
			}

			// Asks for the item list when the spirit stone inventory has not been filled yet. The
			// reply is handled elsewhere, and ShowOptSelect polls the same IsInit flag.
			if (!Singleton<SpiritStoneInventory>.Instance.IsInit) {
				// 스피릿스톤 List로 인벤토리 채우기 (Card exported)
				CS_Item_List msg = new CS_Item_List();
				SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg, false);
			}

			// Records the enchant label's normal position and a copy 5 units lower. SetEnchantDesc
			// switches between them depending on whether the fail count line is shown.
			m_EnchantLabelOrgPos = m_EnchantBtnLabel.transform.localPosition;
			m_EnchantLabelFailPos = m_EnchantBtnLabel.transform.localPosition;
			m_EnchantLabelFailPos.y -= 5.0f;

			m_IsInit = true;
		}
	}

	/// <summary>
	/// Shows the popup for one stone. A null stone returns right after Init, so nothing changes.
	/// The slide animation only runs when the popup is closed or inactive, but every call rebinds
	/// the stone, callbacks, card and enchant permission and rebuilds the buttons.
	/// </summary>
	public void Open(SpiritStone stone, Action<SpiritStone> refresh, bool isRight = true,
					InvenCard card = null, int? slotIdx = null, bool canEnchant = false, 
					Action onReplaceFunc = null, Action onSuccessCloseFunc = null, Action onCloseFunc = null) {
		Init();

		if (stone == null) {
			return;
		}

		// Takes the sale percent from the local schedule right away, then asks the server for a
		// newer schedule if the 60-second window allows it.
		if (SingletonBehaviour<PlayerAssetManager>.Instance.IsIngEventSchedule(eSCHEDULE.SALE_SPIRITSTONE, SingletonBehaviour<NetworkManager>.Instance.m_ServerTime)) {
			m_SaleEventPercent = SingletonBehaviour<PlayerAssetManager>.Instance.GetEventDateInfo(eSCHEDULE.SALE_SPIRITSTONE).EventDateInfo.param[0];
		} else {
			m_SaleEventPercent = 0;
		}
		ReqSaleEventDate();

		// Reopening while already open and active skips the slide, so swapping stones in place
		// does not replay the animation.
		if (!IsOpened || !this.gameObject.activeSelf) {
			IsOpened = true;

			// The panel collider is switched on for the length of the slide and off again in
			// onFinished, the same locking used around the enchant effect.
			this.gameObject.collider.enabled = true;

			// 화면 밖에서 박스 이동
			TweenPosition tp = m_BoxObj.GetComponent<TweenPosition>();
			tp.onFinished = (UITweener tw) => {
				this.gameObject.collider.enabled = false;
			};

			// Starts 700 units outside the resting point on the chosen side. For example, a
			// right-side rest at x 300 starts at x 1000.
			tp.to = isRight ? m_BoxPosAtRight : m_BoxPosAtLeft;
			tp.from.x = isRight ? m_BoxPosAtRight.x + 700.0f : m_BoxPosAtLeft.x - 700.0f;
			tp.position = tp.from;
			tp.Play(true);
			tp.Reset();

			// 원인석 최적화 팝업
			tp = m_DefPopupObj.GetComponent<TweenPosition>();
			tp.from = isRight ? m_DefPopupAtLeft : m_DefPopupAtRight;
			tp.to.x = isRight ? m_DefPopupAtLeft.x : m_DefPopupAtRight.x;
			m_DefPopupObj.transform.localPosition = tp.from;
			m_DefPopupObj.SetActive(false);
			m_DefPopupBg.SetActive(false);

			CSoundManager.Instance.PlaySound("snd_info_open");

			this.gameObject.SetActive(true);
		}

		// Callbacks are replaced on every Open, so a later Open with null callbacks silences the
		// earlier ones.
		m_OnRefesh = refresh;

		m_StoneInfo = stone;
		m_StoneContent.StoneInfo = stone;
		RefreshFavoriteBtnSpr();

		m_OnSuccessCloseFunc = onSuccessCloseFunc;
		m_OnCloseFunc = onCloseFunc;
		m_OnReplaceFunc = onReplaceFunc;

		m_CardInfo = card;
		m_CanEnchant = canEnchant;

		m_UniqueGetInfoPopupObj.SetActive(false);

		if (slotIdx.HasValue) {
			m_SlotIdx = slotIdx.Value;
		}

		// Must run after m_CardInfo, m_CanEnchant and m_SlotIdx are set, since it reads all three.
		RefreshBtns();
	}

	/// <summary>
	/// Sends a schedule request when force is true or the throttle has expired. The receiver is
	/// registered per request and removed by OnRecv_SC_ServerDate.
	/// </summary>
	public void ReqSaleEventDate(bool force = false) {
		if (force || IsTmReqSaleEventDate()) {
			SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_SERVERDATE, this);
			CS_ServerDate msg = new CS_ServerDate();
			msg.list_num = 103; // 스피릿스톤 강화비용 할인 스케쥴 (eSCHEDULE.SALE_SPIRITSTONE)
			SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg, false);
		}
	}

	/// <summary>
	/// Replaces every locally stored event date of the returned schedule id with the records in the
	/// reply, then recomputes the sale percent and redraws the price labels.
	/// </summary>
	private void OnRecv_SC_ServerDate(SC_ServerDate msg, int attachedInfoStartOffset) {
		SingletonBehaviour<PlayerAssetManager>.Instance.RemoveEventDateInfo((eSCHEDULE)msg.list_num);
		
		// Each record is a fixed-size struct packed after the header. Record i is read at
		// attachedInfoStartOffset + i * size, so with a size of 40 the third record starts 80
		// bytes in.
		int iObjSize = CNetConverter.GetSize<BasicEventDate>();
		for (int i = 0; i < msg.count; i++) {
			BasicEventDate itinfo = CNetConverter.ByteArrayToObject<BasicEventDate>(SingletonBehaviour<NetworkManager>.Instance.RecvBuf, attachedInfoStartOffset + (i * iObjSize));
			EventDate it = new EventDate();
			it.EventDateInfo = itinfo;
			it.StartTime = Util.GetDateTimeByServer(Util.GetStringTrimNull(itinfo.start_date));
			it.EndTime = Util.GetDateTimeByServer(Util.GetStringTrimNull(itinfo.end_date));
			SingletonBehaviour<PlayerAssetManager>.Instance.EventDateList.Add(it);
		}
		// Opens the next request window 60 seconds after this reply. Until a reply arrives, the
		// field is unchanged, so repeated calls keep sending.
		m_NextTmSaleEventDateMsgs = DateTime.Now.AddSeconds(60.0d);

		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_SERVERDATE, this);

		if (SingletonBehaviour<PlayerAssetManager>.Instance.IsIngEventSchedule(eSCHEDULE.SALE_SPIRITSTONE, SingletonBehaviour<NetworkManager>.Instance.m_ServerTime)) {
			m_SaleEventPercent = SingletonBehaviour<PlayerAssetManager>.Instance.GetEventDateInfo(eSCHEDULE.SALE_SPIRITSTONE).EventDateInfo.param[0];
		} else {
			m_SaleEventPercent = 0;
		}

		SetEnchantDesc();
	}

	/// <summary>
	/// True when no reply has been seen yet, or when the local clock has passed the stored time.
	/// </summary>
	private bool IsTmReqSaleEventDate() {
		if (!m_NextTmSaleEventDateMsgs.HasValue) return true;
		if (m_NextTmSaleEventDateMsgs.Value <= System.DateTime.Now) return true;
		
		return false;
	}

	/// <summary>
	/// Shows the equip block when a card is given and the enchant block when enchanting is allowed.
	/// It then places the visible blocks by how many are shown.
	/// </summary>
	private void RefreshBtns() {
		int cntActive = 0;
		GameObject lastActiveObj = null;

		if (m_CardInfo != null) {
			// Shows unequip when a replace callback exists or the slot already holds a stone;
			// otherwise it shows equip.
			if (m_OnReplaceFunc != null || m_CardInfo.GetSpiritStone(m_SlotIdx) != null) {
				m_UnEquipBtn.gameObject.SetActive(true);
				m_EquipBtn.gameObject.SetActive(false);
			} else {
				m_EquipBtn.gameObject.SetActive(true);
				m_UnEquipBtn.gameObject.SetActive(false);
			}
			cntActive++;
			lastActiveObj = m_Equip;
		} else {
			m_EquipBtn.gameObject.SetActive(false);
			m_UnEquipBtn.gameObject.SetActive(false);
		}

		if (m_CanEnchant) {
			ActiveEnchantBtn();
			m_Enchant.gameObject.SetActive(true);
			cntActive++;
			lastActiveObj = m_Enchant;
		} else {
			m_Enchant.gameObject.SetActive(false);
		}

		// A single visible block is centred at x 0. With both visible, equip goes to x -162 and
		// enchant to x 55.
		if (cntActive == 1) {
			Vector3 newPos = lastActiveObj.transform.localPosition;
			newPos.x = 0.0f;
			lastActiveObj.transform.localPosition = newPos;
		} else if (cntActive == 2) {
			Vector3 newPos = m_Equip.gameObject.transform.localPosition;
			newPos.x = -162.0f;
			m_Equip.gameObject.transform.localPosition = newPos;

			newPos = m_Enchant.gameObject.transform.localPosition;
			newPos.x = 55.0f;
			m_Enchant.gameObject.transform.localPosition = newPos;
		}
	}

	/// <summary>
	/// Rebuilds the description, price, sale and fail count labels from the current stone and the
	/// sale schedule, and restarts both alternating tweens.
	/// </summary>
	private void SetEnchantDesc() {
		// The unique hint shows for levels where (Lv - 1) % 3 == 2, that is Lv 3, 6, 9 and so on.
		// For example, Lv 6 gives 5 % 3 = 2. Max level shows nothing.
		m_EnchantDesc.text = (!m_StoneInfo.IsMaxLv && (m_StoneInfo.Lv - 1) % 3 == 2) ? DBManager.Instance.GetText("ui_item_select_3_enc_info_unique") : string.Empty;
		// Alternation between the two hint texts only runs on those levels for stones that are not
		// unique and whose It_Evolution is nonzero. Otherwise the first hint stays fixed.
		m_PingPongDescFlag = !m_StoneInfo.IsMaxLv && (m_StoneInfo.Lv - 1) % 3 == 2 && !(m_StoneInfo.ItemInfo.IsUnique || m_StoneInfo.ItemInfo.It_Evolution == 0);  //강화별 획득이 아닌 고유스톤은 강화가 되지 않아도 멘트 변경
		m_PingPongDescDirection = false;
		OnPingPongDesc(m_EnchantDesc.GetComponent<TweenAlpha>());

		int price = NumValCalculator.CalcSpiritStoneEnchantPrice(m_StoneInfo);
		string priceStr = UIUtil.ConvertToNumStrWithComma(price);
		bool isEvent = SingletonBehaviour<PlayerAssetManager>.Instance.IsIngEventSchedule(eSCHEDULE.SALE_SPIRITSTONE, SingletonBehaviour<NetworkManager>.Instance.m_ServerTime);
		m_PingPongSaleFlag = isEvent;
		m_PingPongSaleDirection = false;
		// During a sale the full price inside the cost text is wrapped in a black colour tag, and
		// the separate sale group carries the changing value.
		string priceStrSaleFormat = isEvent ? string.Format("[000000]{0}[-]", priceStr) : priceStr;
		m_EnchantGold.text = !m_StoneInfo.IsMaxLv ? string.Format(DBManager.Instance.GetText("ui_item_select_enc_cost"), UIUtil.ConvertToNumStrWithComma(PlayerAssetManager.Instance.Gold), priceStrSaleFormat) : string.Empty;
		if (!m_StoneInfo.IsMaxLv && isEvent) {
			m_EnchantSale.SetActive(true);
			m_EnchantAutoSale.SetActive(true);
			m_EnchantSaleGold.text = priceStr;
			m_EnchantAutoSaleGold.text = priceStr;
			// Places the sale group at half the cost label's line end on the same row. The dash is
			// stretched to the sale price text width, and the auto dash to that width divided by
			// 0.8.
			float saleOriginWidth = m_EnchantGold.CalculateLineEndPos().x / 2.0f;
			float saleWidth = m_EnchantSaleGold.CalculateLineEndPos().x;
			m_EnchantSale.transform.localPosition = new Vector3(saleOriginWidth, m_EnchantGold.transform.localPosition.y, m_EnchantGold.transform.localPosition.z);
			m_EnchantSaleDash.transform.localScale = new Vector3(saleWidth, m_EnchantSaleDash.transform.localScale.y, 1.0f);
			m_EnchantAutoSaleDash.transform.localScale = new Vector3(saleWidth / 0.8f, m_EnchantAutoSaleDash.transform.localScale.y, 1.0f);
		} else {
			m_EnchantSale.SetActive(false);
			m_EnchantAutoSale.SetActive(false);
		}
		OnPingPongSale(m_EnchantSale.GetComponent<TweenAlphaGroup>());

		// Enchant table row is looked up by It_Value. It supplies the fail revision here and the
		// option refresh cost elsewhere.
		Enchant encInfo = DBManager.Instance.m_Enchants[m_StoneInfo.ItemInfo.It_Value];
		if (m_StoneInfo.IsMaxLv) {
			m_FailCnt.SetActive(false);
			m_EnchantBtnLabel.transform.localPosition = m_EnchantLabelOrgPos;
		} else if (m_StoneInfo.FailCnt > 0) {
			m_FailCnt.SetActive(true);
			// Shows the multiplier 1 + revision * FailCnt / 100. For example, a revision of 10
			// after 3 failures shows 1.3, and the enchant label drops to its lower position to
			// make room.
			m_FailCntLabel.text = string.Format(DBManager.Instance.GetText("ui_item_enchant_fail_revision"), 1.0f + (encInfo.Sp_Fail_revision * m_StoneInfo.FailCnt) / 100.0f);
			m_EnchantBtnLabel.transform.localPosition = m_EnchantLabelFailPos;
		} else {
			m_FailCnt.SetActive(false);
			m_EnchantBtnLabel.transform.localPosition = m_EnchantLabelOrgPos;
		}
	}

	/// <summary>
	/// Tween callback that alternates the sale labels. When the flag is off, it stops both tweens
	/// and puts the plain price into the auto label. Otherwise it swaps the text and reassigns
	/// itself as onFinished to keep the loop going.
	/// </summary>
	private void OnPingPongSale(UITweener tw) {
		tw.ResetAndStop();
		m_EnchantAutoSale.GetComponent<TweenAlphaGroup>().ResetAndStop();

		if (!m_PingPongSaleFlag) {
			string priceStr = UIUtil.ConvertToNumStrWithComma(NumValCalculator.CalcSpiritStoneEnchantPrice(m_StoneInfo));
			m_EnchantAutoGold.text = priceStr;
			return;
		}

		// During a sale the auto gold label is emptied, because the auto sale group shows the
		// price instead.
		m_EnchantAutoGold.text = string.Empty;

		// Even passes show the full price with a dash drawn over it, and odd passes show the
		// discounted price with no dash.
		if (!m_PingPongSaleDirection) {
			string priceStr = UIUtil.ConvertToNumStrWithComma(NumValCalculator.CalcSpiritStoneEnchantPrice(m_StoneInfo));
			m_EnchantSaleGold.text = priceStr;
			m_EnchantAutoSaleGold.text = priceStr;
			m_EnchantSaleDash.text = "━";
			m_EnchantAutoSaleDash.text = "━";

		} else {
			string priceStr = UIUtil.ConvertToNumStrWithComma(NumValCalculator.CalcSpiritStoneEnchantSalePrice(m_StoneInfo));
			m_EnchantSaleGold.text = priceStr;
			m_EnchantAutoSaleGold.text = priceStr;
			m_EnchantSaleDash.text = string.Empty;
			m_EnchantAutoSaleDash.text = string.Empty;
		}

		m_PingPongSaleDirection = !m_PingPongSaleDirection;
		tw.onFinished = OnPingPongSale;
		tw.Reset();
		tw.Play(true);
		var one = m_EnchantAutoSale.GetComponent<TweenAlphaGroup>();
		one.Reset();
		one.Play(true);
	}

	/// <summary>
	/// Same alternating pattern for the unique hint. Alpha is reset to 1 first, so stopping the
	/// loop leaves the text fully visible.
	/// </summary>
	private void OnPingPongDesc(UITweener tw) {
		tw.ResetAndStop();
		m_EnchantDesc.alpha = 1.0f;

		if (!m_PingPongDescFlag) {
			return;
		}

		if (!m_PingPongDescDirection) {
			m_EnchantDesc.text = DBManager.Instance.GetText("ui_item_select_3_enc_info_unique");
		} else {
			m_EnchantDesc.text = DBManager.Instance.GetText("ui_item_select_3_enc_info_unique2");
		}
		m_PingPongDescDirection = !m_PingPongDescDirection;
		tw.onFinished = OnPingPongDesc;
		tw.Reset();
		tw.Play(true);
	}

	/// <summary>
	/// Sets the enchant area for the stone's level. At max level, only option refresh is offered.
	/// Below it, the enchant and def buttons show and an open def popup is refreshed. It also ends
	/// an auto run whose stop was requested.
	/// </summary>
	private void ActiveEnchantBtn() {
		m_EnchantBtnLabel.text = DBManager.Instance.GetText("ui_item_select_bt_enchant");
		m_DefEnchantPopupBtnLabel.text = DBManager.Instance.GetText("ui_item_enc_method");
		SetEnchantDesc();

		Enchant encInfo = DBManager.Instance.m_Enchants[m_StoneInfo.ItemInfo.It_Value];
		// At max level, an open def popup stays up only while auto is running, with the step
		// buttons updated. Otherwise it slides out and hides with its background.
		if (m_StoneInfo.IsMaxLv) {
			m_EnchantBtn.gameObject.SetActive(false);
			m_DefEnchantPopupBtn.gameObject.SetActive(false);
			m_OptRefreshBtn.gameObject.SetActive(true);
			m_OptRefreshPriceLabel.text = encInfo.Sp_Option_refresh_cost.ToString();

			if (m_DefPopupObj.activeSelf) {
				if (m_IsAuto) {
					m_AutoEnchantGuideLabel.text = string.Empty;
					m_AutoEnchantBtnLabel.text = DBManager.Instance.GetText("ui_item_autoenc_progress");
					m_AutoEnchantBtn.SetEnableWithLabel(m_StoneInfo.Lv <= m_AutoTargetStep, true);
					m_AutoCloseBtn.SetEnableWithLabel(true, true);
					SetAutoEnchantStepModifyBtns();
					// The tab checkbox handler is hooked only here, so refusing the def tab at max
					// level applies only after auto has reached this branch.
					m_DefEnchantChkBox.onStateChange = OnClickDefTabChkBox;
				} else {
					TweenPosition tp = m_DefPopupObj.GetComponent<TweenPosition>();
					tp.onFinished = (UITweener tw) => {
						m_DefPopupObj.SetActive(false);
						m_DefPopupBg.SetActive(false);
					};
					tp.Play(false);
				}
			}
		} else {
			m_EnchantBtn.gameObject.SetActive(true);
			m_EnchantBtn.SetEnableWithLabel(true, true);
			m_DefEnchantPopupBtn.gameObject.SetActive(true);
			m_DefEnchantPopupBtn.SetEnableWithLabel(true, true);
			m_OptRefreshBtn.gameObject.SetActive(false);

			// An open def popup gets fresh material counts and current items. The step layout is
			// rebuilt only when auto is idle, so the progress display of a running loop is kept.
			if (m_DefPopupObj.activeSelf) {
				SetOwnMats();
				SetDefEnchantCurItem();

				if (m_StoneInfo.Lv <= m_AutoTargetStep) {
					m_AutoEnchantGuideLabel.text = string.Format(DBManager.Instance.GetText("ui_item_autoenc_info1"), m_AutoTargetStep);
					m_AutoEnchantGuideLabel.GetComponent<TweenAlpha>().ResetAndStop();
				} else {
					m_AutoEnchantGuideLabel.text = string.Empty;
				}

				m_AutoEnchantBtnLabel.text = DBManager.Instance.GetText("ui_item_autoenc_progress");
				m_AutoEnchantBtn.SetEnableWithLabel(m_StoneInfo.Lv <= m_AutoTargetStep, true);
				m_AutoCloseBtn.SetEnableWithLabel(true, true);

				if (!m_IsAuto) {
					SetFullAutoStepItem();
				}
				SetAutoEnchantStepModifyBtns();
			}
		}

		// A requested stop is applied here, after the last result. Both flags reset, and a
		// completion box keyed by appending the numeric end flag opens unless the player
		// cancelled.
		if (m_IsAuto && m_IsAutoCancel) {
			m_IsAuto = false;
			m_IsAutoCancel = false;

			if (m_AutoEndFlag != (int) eAUTO_END_FLAG.CANCLE) {
				m_MsgBoxAuto.Open(null, "ui_item_autoenc", "ui_item_autoenc_done_info" + (int) m_AutoEndFlag, null, null, false);
			}
		}
	}

	/// <summary>
	/// Ticking the def tab is refused at max level by showing a notice and forcing the auto
	/// checkbox back on.
	/// </summary>
	private void OnClickDefTabChkBox(bool state) {
		if (state && m_StoneInfo.IsMaxLv) {
			MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_item_justenc", "ui_item_justenc_level_error", null, null, false);
			m_AutoEnchantChkBox.isChecked = true;
		}
	}

	private void RefreshFavoriteBtnSpr() {
		m_FavoriteBtnSpr.spriteName = m_StoneInfo.Favorite ? "icon_like_on" : "icon_like_off";
	}

	/// <summary>
	/// Marks the popup closed and hides it either at once or after the box slides out, closing any
	/// option refresh and selection popups. The success callback runs only when bCallOnCloseFunc is
	/// true, while the close callback runs every time. Each is cleared after it runs, so it fires
	/// once.
	/// </summary>
	public void Close(bool bCallOnCloseFunc = true, bool bImmediately = false) {
		IsOpened = false;

		if (bImmediately) {
			this.gameObject.SetActive(false);
		} else {
			// The collider stays on until the slide back ends, when the object is disabled. Clicks
			// during the slide therefore hit the collider and not the buttons.
			this.gameObject.collider.enabled = true;
			
			// 박스 닫히는 애니메이션 재생
			TweenPosition tp = m_BoxObj.GetComponent<TweenPosition>();
			tp.onFinished = (UITweener tw) => {
				this.gameObject.SetActive(false);
				this.gameObject.collider.enabled = false;
			};

			tp.Play(false);

			// 원인석 최적화 닫기
			m_OptRefreshPopupObj.SetActive(false);
			m_OptSelectPopupObj.SetActive(false);

			if (m_DefPopupObj.activeSelf) {
				tp = m_DefPopupObj.GetComponent<TweenPosition>();
				tp.onFinished = (UITweener tw) => {
					m_DefPopupObj.SetActive(false);
					m_DefPopupBg.SetActive(false);
				};

				tp.Play(false);
			}
		}

		m_OnRefesh = null;
		m_OnReplaceFunc = null;
		if (m_OnSuccessCloseFunc != null && bCallOnCloseFunc) {
			m_OnSuccessCloseFunc();
			m_OnSuccessCloseFunc = null;
		}
		if (m_OnCloseFunc != null) {
			m_OnCloseFunc();
			m_OnCloseFunc = null;
		}
	}

	/// <summary>
	/// Close button and back button both pass false, so only a successful equip or the unique info
	/// path fires the success callback.
	/// </summary>
	private void OnClickCloseBtn() {
		Close(false);
	}

	/// <summary>
	/// Sends the current stone for the stored card and slot. The reply arrives at
	/// OnRecv_SC_Item_Equip, which also handles equip requests.
	/// </summary>
	private void ReplaceStone() {
		SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_ITEM_EQUIP, this);
		CS_Item_Equip msg = new CS_Item_Equip();
		msg.card_sid = m_CardInfo.Handle;
		msg.slot = (byte) m_SlotIdx;
		msg.item_sid = m_StoneInfo.Handle;
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg, false);
	}

	/// <summary>
	/// Equip request for the stored card and slot. The stone handle is sent only when the stone is
	/// not on a card and 0 otherwise, although OnClickEquipBtn only confirms for stones without a
	/// card.
	/// </summary>
	private void EquipStone() {
		SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_ITEM_EQUIP, this);
		CS_Item_Equip msg = new CS_Item_Equip();
		msg.card_sid = m_CardInfo.Handle;
		msg.slot = (byte) m_SlotIdx;

		if (m_StoneInfo.CardInfo == null) {
			msg.item_sid = m_StoneInfo.Handle;
		} else {
			msg.item_sid = 0;
		}

		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg, false);
	}

	/// <summary>
	/// Removes the receiver first, so each reply is handled once. Result 4 shows the gold shortage
	/// notice, any other nonzero result returns silently, and success closes with the success
	/// callback.
	/// </summary>
	private void OnRecv_SC_Item_Equip(SC_Item_Equip msg) {
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_ITEM_EQUIP, this);

		if (msg.result != 0) {
			if (msg.result == 4) {
				MsgBoxManager.Instance.MsgBoxNotice.OpenShortageGoldNotice(MsgBoxManager.Instance.MsgBoxYN, "ui_item_none_gold", "ui_item_select_change_error");
			}
			return;
		}

		Close();
	}

	/// <summary>
	/// Does nothing for a stone already on a card. The stone currently waiting on an option regrant
	/// cannot be equipped.
	/// </summary>
	private void OnClickEquipBtn() {
		if (m_StoneInfo.CardInfo == null) {
			if (Singleton<SpiritStoneInventory>.Instance.OptRefershSpiritStone != null && m_StoneInfo.Handle == Singleton<SpiritStoneInventory>.Instance.OptRefershSpiritStone.Handle) {
				MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_item_select_equip_nope", "ui_item_enchant_option_refresh_exception6", null, null, false);
				return;
			}

			string msgDesc;
			// Rule failures show the reason key from CheckStoneEquipable, and a pass asks for
			// confirmation before EquipStone runs.
			if (!CheckStoneEquipable(m_StoneInfo.ItemInfo, out msgDesc)) {
				m_MsgBoxNotice.Open(null, "ui_item_select_equip_nope", msgDesc, null, null, false);
			} else {
				m_MsgBoxYN.Open(EquipStone, "ui_item_select_bt_equip", "ui_item_select_equip_caution", "ui_item_select_bt_equip");
			}
		}
	}

	/// <summary>
	/// A stone without a card goes through the same checks, and the confirmation quotes the unequip
	/// price of the stone now in the slot, computed from null when the card or slot is empty. A
	/// stone on a card only hands off to the replace callback and closes.
	/// </summary>
	private void OnClickReplaceBtn() {
		if (m_StoneInfo.CardInfo == null) {
			if (Singleton<SpiritStoneInventory>.Instance.OptRefershSpiritStone != null && m_StoneInfo.Handle == Singleton<SpiritStoneInventory>.Instance.OptRefershSpiritStone.Handle) {
				MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_item_select_equip_nope", "ui_item_enchant_option_refresh_exception6", null, null, false);
				return;
			}

			string msgDesc;
			if (!CheckStoneEquipable(m_StoneInfo.ItemInfo, out msgDesc)) {
				m_MsgBoxNotice.Open(null, "ui_item_select_equip_nope", msgDesc, null, null, false);
			} else {
				SpiritStone stone = null;
				if (m_CardInfo != null) {
					stone = m_CardInfo.GetSpiritStone(m_SlotIdx);
				}

				m_MsgBoxYN.OpenByFullStrDesc(ReplaceStone, "ui_item_select_change_check", string.Format(DBManager.Instance.GetText("ui_item_select_change_caution"), UIUtil.ConvertToNumStrWithComma(NumValCalculator.CalcSpiritStoneUnequipPrice(stone))), "ui_item_select_bt_change", "ui_ch_button_cancel");
			}
		} else if (m_OnReplaceFunc != null) {
			m_OnReplaceFunc();
			Close();
		}
	}

	/// <summary>
	/// Slot rules against the stored card. The last slot accepts any non-unique stone and refuses
	/// unique ones. Any other slot refuses a non-unique stone whose It_Icon_word matches a stone in
	/// another non-last slot, and refuses a unique stone if any other slot, the last included,
	/// already holds a unique. m_CardInfo must be set.
	/// </summary>
	private bool CheckStoneEquipable(Item item, out string msgDesc) {
		msgDesc = null;
		if (!item.IsUnique) {
			int itemType = item.It_Icon_word;

			if (m_SlotIdx == m_CardInfo.MaxSpiritStoneSlotCnt - 1) {
				return true;
			}

			// Stops one short of the last slot, so a matching stone in the last slot does not
			// block a non-unique one here.
			for (int slotIdx = 0; slotIdx < m_CardInfo.MaxSpiritStoneSlotCnt - 1; slotIdx++) {
				if (slotIdx == m_SlotIdx) {
					continue;
				}

				SpiritStone existStone = m_CardInfo.GetSpiritStone(slotIdx);
				if (existStone != null && existStone.ItemInfo != null) {
					if (existStone.ItemInfo.It_Icon_word == itemType) {
						msgDesc = "ui_main_equip_nope";
						return false;
					}
				}
			}

			return true;
		} else {
			if (m_SlotIdx == m_CardInfo.MaxSpiritStoneSlotCnt - 1) {
				msgDesc = "ui_main_equip_nope_unique_prism";
				return false;
			}

			for (int slotIdx = 0; slotIdx < m_CardInfo.MaxSpiritStoneSlotCnt; slotIdx++) {
				if (slotIdx == m_SlotIdx) {
					continue;
				}

				SpiritStone existStone = m_CardInfo.GetSpiritStone(slotIdx);
				if (existStone != null && existStone.ItemInfo != null) {
					if (existStone.ItemInfo.IsUnique) {
						msgDesc = "ui_main_equip_nope_unique";
						return false;
					}
				}
			}

			return true;
		}
	}

	/// <summary>
	/// Asks the server to flip the favorite state. The local value is flipped only when the reply
	/// reports success.
	/// </summary>
	private void OnClickFavoriteBtn() {
		SingletonBehaviour<NetworkManager>.Instance.RegMsgReceiver(MSG_COMMAND.SC_ITEM_LOCK, this);
		CS_ItemLock msg = new CS_ItemLock();
		msg.item_sid = m_StoneInfo.Handle;
		msg.iFavorite = !m_StoneInfo.Favorite;
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg, false);
	}

	private void OnRecv_SC_ItemLock(SC_ItemLock msg) {
		SingletonBehaviour<NetworkManager>.Instance.DeregMsgReceiver(MSG_COMMAND.SC_ITEM_LOCK, this);

		// On a failed reply the stone keeps its state and no icon changes.
		if (msg.result != 0) {
			return;
		}

		m_StoneInfo.Favorite = !m_StoneInfo.Favorite;
		RefreshFavoriteBtnSpr();

		// Updates the list cell bound to this stone when a list is attached, and tells the manage
		// screen if one exists, so every view shows the same favorite state.
		if (m_StoneListUI != null && m_StoneInfo.SSListRenderData.TargetContent != null) {
			m_StoneInfo.SSListRenderData.TargetContent.RefreshFavoriteIcon();
		}

		if (SpiritStoneManageMain.Instance != null) {
			SpiritStoneManageMain.Instance.OnRefreshFavorite();
		}
	}

	private void OnClickEnchantBtn() {
		OnConfirmEnchant();
	}

	/// <summary>
	/// While auto runs, the click only requests a stop and disables the button, and the loop ends
	/// at the next EffectEnd. When idle, it checks gold for a single step, marks the progress
	/// layout, switches the button to cancel and sends the first request.
	/// </summary>
	private void OnClickAutoEnchantBtn() {
		if (m_IsAuto) {
			m_IsAutoCancel = true;
			m_AutoEndFlag = (int) eAUTO_END_FLAG.CANCLE;
			m_AutoEnchantBtn.SetEnableWithLabel(false, true);
		} else {
			// Gold is checked against the sale price during the event and the full price
			// otherwise, and only for one enchant, not for the whole run.
			bool isEvent = SingletonBehaviour<PlayerAssetManager>.Instance.IsIngEventSchedule(eSCHEDULE.SALE_SPIRITSTONE, SingletonBehaviour<NetworkManager>.Instance.m_ServerTime);
			int price = isEvent ? NumValCalculator.CalcSpiritStoneEnchantSalePrice(m_StoneInfo) : NumValCalculator.CalcSpiritStoneEnchantPrice(m_StoneInfo);
			if (SingletonBehaviour<PlayerAssetManager>.Instance.Gold < price) {
				MsgBoxManager.Instance.MsgBoxYN.OpenGotoShopForBuyGold("ui_item_autoenc", "ui_ch_upg_run_fail_buy");
				return;
			}

			m_IsAuto = true;
			m_IsAutoCancel = false;
			ClearAutoProgressTryCount();
			// 파라미터를 success false. 오픈준비 할 때도 한 스탭 강화된 상태로 표시하고 tween을 실행.
			SetAutoProgress(false);

			m_AutoEnchantGuideLabel.text = DBManager.Instance.GetText("ui_item_autoenc_info3");
			m_AutoEnchantGuideLabel.GetComponent<TweenAlpha>().Play(true);
			m_AutoEnchantBtnLabel.text = DBManager.Instance.GetText("ui_n_button_cancel");
			m_AutoEnchantBtn.SetEnableWithLabel(true, true);
			// The close button stays disabled for the whole run. ActiveEnchantBtn re-enables it
			// when the def popup refreshes.
			m_AutoCloseBtn.isEnabled = false;

			OnConfirmEnchant();
		}
	}

	private void OnConfirmEnchant() {
		CS_Item_Enchant msg = new CS_Item_Enchant();
		msg.item_sid = m_StoneInfo.Handle;
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg, false);

		// Back-button handling stays blocked until the reply: EffectEnd clears it after the result
		// effect, and a refused manual enchant clears it when it shows its box.
		AppBackButtonManager.Instance.Waiting = true;
	}

	/// <summary>
	/// Fills the request's card slots with the first Je_material_number usable cards of the
	/// required element and zero for the rest. The def button is enabled only when enough cards are
	/// counted, which keeps cardIds[i] in range. For example, 3 required and 5 slots gives three
	/// handles followed by two zeros.
	/// </summary>
	private void OnClickDefEnchantBtn() {
		CS_Just_Enchant msg = new CS_Just_Enchant();
		msg.item_sid = m_StoneInfo.Handle;

		Justenc item = DBManager.Instance.GetDefinteEnchantInfo(m_StoneInfo.Lv - 1);
		List<InvenCard> cardIds = m_DefMatCards[item.Je_element_id];
		int giveCardCnt = item.Je_material_number;

		for (int i = 0; i < msg.resource_card.Length; ++i) {
			if (giveCardCnt > 0) {
				msg.resource_card[i] = cardIds[i].Handle;
				--giveCardCnt;
			} else {
				msg.resource_card[i] = 0;
			}
		}

		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg, false);

		AppBackButtonManager.Instance.Waiting = true;
	}

	/// <summary>
	/// Toggles the def popup. Opening builds the step items once, resets the target to the last
	/// step, builds the level table once, refreshes materials and current items, and slides the
	/// popup in with the collider on until it arrives.
	/// </summary>
	private void OnClickDefEnchantPopupBtn() {
		if (m_DefPopupObj.activeSelf) {
			CloseDefPopup();
		} else {
			m_DefPopupObj.SetActive(true);
			m_DefPopupBg.SetActive(true);
			this.gameObject.collider.enabled = true;

			// 처음에 Grid에 넣어줌으로 인해 Duplicate 생성 방지.
			if (m_AutoStepList.Count == 0) {
				for (int i = 1; i <= 15; ++i) {
					m_AutoStepList.Add(CreateAutoEnchantStepItem((i <= 10 ? m_AutoStepGrid1 : m_AutoStepGrid2).transform, i));
				}
			}
			m_AutoEnchantBtnLabel.text = DBManager.Instance.GetText("ui_item_autoenc_progress");
			// Every open starts with the target at the highest step, 15, so earlier choices are
			// not kept.
			m_AutoTargetStep = m_AutoStepList.Count;
			m_AutoEnchantGuideLabel.text = string.Format(DBManager.Instance.GetText("ui_item_autoenc_info1"), m_AutoTargetStep);
			m_AutoEnchantGuideLabel.GetComponent<TweenAlpha>().ResetAndStop();
			m_AutoEnchantBtn.SetEnableWithLabel(m_StoneInfo.Lv <= m_AutoTargetStep, true);
			m_AutoCloseBtn.SetEnableWithLabel(true, true);
			SetFullAutoStepItem();
			SetAutoEnchantStepModifyBtns();

			// The level table is built once from the first opened stone's MaxLv, covering levels 0
			// to MaxLv - 2, and stays cached for later stones.
			if (m_DefEnchantItems == null) {
				m_DefEnchantItems = new List<Justenc>();
				m_DefMatIds = new List<int>();
				for (int lv = 0; lv < (m_StoneInfo.MaxLv - 1); lv++) {
					Justenc item = DBManager.Instance.GetDefinteEnchantInfo(lv);
					m_DefEnchantItems.Add(item);

					if (!m_DefMatIds.Contains(item.Je_element_id)) {
						m_DefMatIds.Add(item.Je_element_id);
					}
				}
			}

			SetFulDefinteItem();
			SetOwnMats();
			SetDefEnchantCurItem();

			TweenPosition tp = m_DefPopupObj.GetComponent<TweenPosition>();
			tp.onFinished = (UITweener tw) => {
				this.gameObject.collider.enabled = false;
			};
			tp.Play(true);
		}
	}

	/// <summary>
	/// Public slide-out of the def popup. It hides the popup and its background and frees the
	/// collider when the tween ends.
	/// </summary>
	public void CloseDefPopup() {
		this.gameObject.collider.enabled = true;
		TweenPosition tp = m_DefPopupObj.GetComponent<TweenPosition>();
		tp.onFinished = (UITweener tw) => {
			m_DefPopupObj.SetActive(false);
			m_DefPopupBg.SetActive(false);
			this.gameObject.collider.enabled = false;
		};
		tp.Play(false);
	}

	/// <summary>
	/// Fills the current items from the stone's level onward, then shifts their parent by how many
	/// stayed active. It enables the def button only below max level and with enough usable
	/// material cards for the current level.
	/// </summary>
	private void SetDefEnchantCurItem() {
		int curStoneLv = m_StoneInfo.Lv - 1;
		int showCnt = -1;

		Justenc curEnchant = DBManager.Instance.GetDefinteEnchantInfo(curStoneLv);
		List<InvenCard> cards = m_DefMatCards[curEnchant.Je_element_id];
		foreach (DefiniteEnchantItem defItem in m_DefPopupCurs) {
			defItem.SetData(DBManager.Instance.GetDefinteEnchantInfo(curStoneLv++));
			if (defItem.gameObject.activeSelf) {
				++showCnt;
			}
		}

		Vector3 pos = m_DefPopupCurParent.transform.localPosition;
		pos.x = m_DefCurPoss[showCnt];
		m_DefPopupCurParent.transform.localPosition = pos;

		// Same comparison as the button state, so the label reads "not enough" exactly when the
		// button is disabled for missing cards.
		if (curEnchant.Je_material_number > cards.Count) {
			m_DefEnchantBtnLabel.text = DBManager.Instance.GetText("ui_item_justenc_notenough");
		} else {
			m_DefEnchantBtnLabel.text = DBManager.Instance.GetText("ui_item_justenc");
		}

		m_DefEnchantBtn.SetEnableWithLabel(!m_StoneInfo.IsMaxLv && !(curEnchant.Je_material_number > cards.Count), true);
	}

	/// <summary>
	/// For each material slot, it sets the thumbnail from a template card of that id, gathers cards
	/// of that id not used in any formation, stores them in m_DefMatCards and shows the count.
	/// m_DefMatIds must have at least as many entries as m_OwnDefMats.
	/// </summary>
	private void SetOwnMats() {
		// m_DefMatIds align with m_DefMatSprites
		for (int align = 0; align < m_OwnDefMats.Count; align++) {
			UISprite sprite = m_OwnDefMats[align];
			int targetId = m_DefMatIds[align];

			Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(sprite, new InvenCard(0, targetId, 1, 0, 0, 0, 0, 0, 0, 0, null, null, 0, 0, 0, 0, 0L, false));

			List<InvenCard> cards = Singleton<Inventory>.Instance.GetCardsByID(targetId);
			List<InvenCard> subCards = new List<InvenCard>();

			foreach (InvenCard card in cards) {
				if (!Singleton<TeamFormationManager>.Instance.HasCardAtAnyFormation(card)) {
					subCards.Add(card);
				}
			}
			if (m_DefMatCards.ContainsKey(targetId)) {
				m_DefMatCards.Remove(targetId);
			}
			m_DefMatCards[targetId] = subCards;
			m_OwnDefMatCnts[align].text = subCards.Count.ToString();
		}
	}

	/// <summary>
	/// Passes each level's entry and the index of its material within m_DefMatIds, so the full list
	/// can match the own-material icons.
	/// </summary>
	private void SetFulDefinteItem() {
		for (int i = 0; i < m_DefEnchantItems.Count; i++) {
			Justenc item = m_DefEnchantItems[i];
			m_DefPopupFull[i].SetData(item, m_DefMatIds.IndexOf(item.Je_element_id));
		}
	}

	/// <summary>
	/// Marks steps below the stone level BEFORE, steps from the level through the target
	/// AUTO_SELECTED, and later steps AUTO_POSSIBLE. For example, Lv 3 with target 5 gives 1-2
	/// BEFORE, 3-5 selected and 6-15 possible. The state carries over between iterations, so each
	/// check only moves it forward.
	/// </summary>
	private void SetFullAutoStepItem() {
		SSAutoEnchantStepUI.eAutoEnchantState state = SSAutoEnchantStepUI.eAutoEnchantState.BEFORE;

		for (int i = 0; i < m_AutoStepList.Count; i++) {
			int curStep = i + 1;

			if (curStep >= m_StoneInfo.Lv) {
				state = SSAutoEnchantStepUI.eAutoEnchantState.AUTO_SELECTED;
			}

			if (curStep > m_AutoTargetStep) {
				state = SSAutoEnchantStepUI.eAutoEnchantState.AUTO_POSSIBLE;
			}

			m_AutoStepList[i].SetData(this, curStep, state, curStep == m_AutoTargetStep);
		}

		m_AutoTargetStepLabel.text = m_AutoTargetStep.ToString();
	}

	/// <summary>
	/// Clears every step's try count and label before a run, and restores steps below the current
	/// level to BEFORE.
	/// </summary>
	private void ClearAutoProgressTryCount() {
		for (int i = 0; i < m_AutoStepList.Count; ++i) {
			m_AutoStepList[i].TryCnt = 0;
			m_AutoStepList[i].m_EnchantTryCnt.text = string.Empty;

			if (m_AutoStepList[i].Step < m_StoneInfo.Lv) {
				m_AutoStepList[i].SetData(this, m_AutoStepList[i].Step, SSAutoEnchantStepUI.eAutoEnchantState.BEFORE, false);
			}
		}
	}

	/// <summary>
	/// Redraws progress around step Lv. A previous step marked current becomes completed, step Lv
	/// becomes current with its try count plus one unless complete is true, and later steps are
	/// reserved up to the target and non-reserved beyond it. For example, Lv 4 with target 6
	/// completes step 3, tries step 4 and reserves 5-6. Lv must lie within the step count.
	/// </summary>
	private void SetAutoProgress(bool complete = false) {
		int tryingTargetId = m_StoneInfo.Lv;
		int prevSlot = tryingTargetId - 1;
		if (prevSlot - 1 >= 0 && m_AutoStepList[prevSlot - 1].State == SSAutoEnchantStepUI.eAutoEnchantState.AUTO_PROGRESS_CURRENT) {
			// 이전 슬롯을 오토 완료로 변경
			m_AutoStepList[prevSlot - 1].SetData(this, prevSlot, SSAutoEnchantStepUI.eAutoEnchantState.AUTO_PROGRESS_COMPLETED, prevSlot == m_AutoTargetStep);
		}

		if (!complete) {
			// 시도한 슬롯을 오토 진행중으로 변경. complete인 경우는 현재 슬롯이 AUTO_PROGRESS_COMPLETED로 처리되도록.
			m_AutoStepList[tryingTargetId - 1].SetData(this, tryingTargetId, SSAutoEnchantStepUI.eAutoEnchantState.AUTO_PROGRESS_CURRENT, tryingTargetId == m_AutoTargetStep, m_AutoStepList[tryingTargetId-1].TryCnt + 1);
		}

		SSAutoEnchantStepUI.eAutoEnchantState restEnchantState = SSAutoEnchantStepUI.eAutoEnchantState.AUTO_PROGRESS_RESERVED;
		// 나머지를 오토 대기/예약으로 변경
		for (int i = tryingTargetId; i < m_AutoStepList.Count; i++) {
			int curStep = i + 1;

			if (curStep > m_AutoTargetStep) {
				restEnchantState = SSAutoEnchantStepUI.eAutoEnchantState.AUTO_PROGRESS_NONRESERVED;
			}

			m_AutoStepList[i].SetData(this, curStep, restEnchantState, curStep == m_AutoTargetStep);
		}
	}

	/// <summary>
	/// Updates the guide text and the auto, minus and plus buttons from the level and the target,
	/// and stops any slot tweens. Minus needs target &gt; Lv and plus needs target &lt; step count,
	/// which keeps the target within Lv to 15.
	/// </summary>
	private void SetAutoEnchantStepModifyBtns() {
		if (m_StoneInfo.Lv <= m_AutoTargetStep) {
			m_AutoEnchantGuideLabel.text = string.Format(DBManager.Instance.GetText("ui_item_autoenc_info1"), m_AutoTargetStep);
		} else {
			m_AutoEnchantGuideLabel.text = string.Empty;
		}

		for (int i = 0; i < m_AutoStepList.Count; ++i) {
			m_AutoStepList[i].StopSlotTween();
		}

		m_AutoEnchantGuideLabel.GetComponent<TweenAlpha>().ResetAndStop();
		m_AutoEnchantBtn.SetEnableWithLabel(m_StoneInfo.Lv <= m_AutoTargetStep, true);
		m_AutoEnchantMinusBtn.SetEnableWithLabel(m_AutoTargetStep > m_StoneInfo.Lv, true);
		m_AutoEnchantPlusBtn.SetEnableWithLabel(m_AutoTargetStep < m_AutoStepList.Count, true);
	}

	private void OnClickDefInfoBtn() {
		m_DefPopupInfoPopupObj.SetActive(true);
	}

	private void OnClickInfoCancleBtn() {
		m_DefPopupInfoPopupObj.SetActive(false);
	}

	/// <summary>
	/// Slides the def popup out like CloseDefPopup, but only when it is currently active.
	/// </summary>
	private void OnClickDefCancelBtn() {
		if (m_DefPopupObj.activeSelf) {
			this.gameObject.collider.enabled = true;
			TweenPosition tp = m_DefPopupObj.GetComponent<TweenPosition>();
			tp.onFinished = (UITweener tw) => {
				m_DefPopupObj.SetActive(false);
				m_DefPopupBg.SetActive(false);
				this.gameObject.collider.enabled = false;
			};
			tp.Play(false);
		}
	}

	/// <summary>
	/// Back button closes without the success callback, like the close button.
	/// </summary>
	public void AppBackButtonClick() {
		Close(false);
	}

	/// <summary>
	/// Handles an enchant reply. A changed event percent forces a schedule refetch. Gold shortage
	/// and missing material codes are handled before any effect. Everything else locks the controls
	/// and plays the result, with result 0 meaning an enchant success and 1 meaning an evolution.
	/// </summary>
	public void OnRecvEnchant(SC_Item_Enchant msg) {
		if (msg.event_percent != m_SaleEventPercent) {
			m_SaleEventPercent = msg.event_percent;
			ReqSaleEventDate(true);
		}

		// In auto mode, only result 4 stops the loop. Other nonzero codes in either mode continue
		// to the effect with both success flags false.
		if (msg.result != 0) {
			//강화실패는 result 0 이고 evol 0인 정상처리이므로 여기로 오지 않음
			Debug.Log(string.Format("Error Code - {0}", msg.result));

			// 자동 강화
			if (m_IsAuto) {
				// 강화석 골드 부족 실패시 강화 종료
				if (msg.result == 4) {
					m_IsAutoCancel = true;
					m_AutoEndFlag = (int) eAUTO_END_FLAG.NO_GOLD;
					EffectEnd();
					return;
				}
			} else {
				// Manual refusals show their box and release the back button wait set in
				// OnConfirmEnchant, since no effect will reach EffectEnd.
				if (msg.result == 4) {
					MsgBoxManager.Instance.MsgBoxYN.OpenGotoShopForBuyGold("ui_item_select_bt_enchant", "ui_ch_upg_run_fail_buy");
					AppBackButtonManager.Instance.Waiting = false;
					return;
				} else if (msg.result == 1001) {		//강화에 사용할 카드 재료가 부족함.
					MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_item_justenc_notenough", "ui_item_justenc_notenough_info", null, null, false);
					AppBackButtonManager.Instance.Waiting = false;
					return;
				}
			}
		}

		IsCanSkipEnchantResultPerform = false;

		// locks all buttons until effect ended
		this.gameObject.collider.enabled = true;
		// Equip and unequip buttons are only disabled when visible, mirroring EffectEnd, which
		// re-enables only visible ones.
		if (m_EquipBtn.gameObject.activeSelf) {
			m_EquipBtn.isEnabled = false;
		}
		if (m_UnEquipBtn.gameObject.activeSelf) {
			m_UnEquipBtn.isEnabled = false;
		}
		
		// Auto and close buttons are disabled only for manual enchants; during auto, the cancel
		// button has to stay usable.
		if (!m_IsAuto) {
			// 자동 강화일 시 자체 틱 처리
			m_AutoEnchantBtn.isEnabled = false;

			// CancelAuto 전까지는 클로즈 불가
			m_AutoCloseBtn.isEnabled = false;
		}

		m_EnchantBtn.isEnabled = false;
		m_DefEnchantPopupBtn.isEnabled = false;
		m_DefEnchantBtn.isEnabled = false;

		// Finds the added option's position among options with a nonzero ID. For example, IDs [0,
		// 7, 0, 9] with msg.id 9 gives 1. No match gives the count of nonzero options, and msg.id
		// 0 gives -1.
		int optIdx = -1;
		if (msg.id > 0) {
			optIdx = 0;
			for (int i = 0; i < m_StoneInfo.StoneOptions.Count; ++i) {
				if (m_StoneInfo.StoneOptions[i].ID == 0) {
					continue;
				}
				if (msg.id == m_StoneInfo.StoneOptions[i].ID) {
					break;
				}
				++optIdx;
			}
		}

		EnchantResultRoutine((msg.result == 0), (msg.result == 1),
												optIdx, msg.value);
	}

	/// <summary>
	/// Builds the description of the added option value when the index is in range, then plays the
	/// regular effect or the evolution animation. Both paths end in EffectEnd.
	/// </summary>
	private void EnchantResultRoutine(bool enchantSuccess, bool evolSuccess, int addOptionIdx, int addOptValue) {
		Debug.Log("OnRecvEnchant " + enchantSuccess + " " + evolSuccess + " " + addOptionIdx + " " + addOptValue);
		
		SpiritStone stone = m_StoneInfo;

		string resultOptValue = null;
		if (addOptionIdx != -1 && addOptionIdx < stone.ItemOptSkillLevels.Count) {
			SkillLevel optSkillLevel = stone.ItemOptSkillLevels[addOptionIdx];
			resultOptValue = optSkillLevel.SkillData.GetDescStr(1, addOptValue);
		}

		// Regular result: RefreshTop runs from the effect's middle callback and EffectEnd runs at
		// its end.
		if (!evolSuccess) {
			m_EvolEffect.ResetEffect();
			m_EvolEffect.StartEffect(stone, enchantSuccess, resultOptValue, () => {
				RefreshTop(addOptionIdx);
			}, EffectEnd);
		} else {
			// 자동 강화
			if (m_IsAuto) {
				// Evolution always ends an auto run, because the stone changes.
				m_IsAutoCancel = true;
				m_AutoEndFlag = (int) eAUTO_END_FLAG.EVOL_SUCCESS;
			}

			m_ShowEffect.StartStoneAni(stone.ItemInfo, () => {
				OnEvolEffectEnd(addOptionIdx);
			});
		}
	}

	/// <summary>
	/// Refreshes the stone display, ends the effect, and offers the unique info popup when the
	/// evolved stone is unique and equipped on the shown card.
	/// </summary>
	private void OnEvolEffectEnd(int addOptionIdx) {
		RefreshTop(addOptionIdx);
		EffectEnd();

		if (m_StoneInfo.ItemInfo.IsUnique && m_CardInfo != null && m_UnEquipBtn.gameObject.activeSelf) {
			ShowUniqueGetInfo();
		}
	}

	/// <summary>
	/// Redraws the option skills with the added option highlighted by index (-1 for none), then
	/// hands the stone to the opener's refresh callback.
	/// </summary>
	private void RefreshTop(int optIdx) {
		m_StoneContent.RefreshOptSkill(m_StoneInfo, optIdx);

		if (m_OnRefesh != null) {
			m_OnRefesh(m_StoneInfo);
		}
	}

	/// <summary>
	/// In auto mode without a stop request, it keeps going while the target differs from Lv - 1: it
	/// advances the progress display, redraws the prices and sends the next request without
	/// unlocking anything. For example, target 10 continues at Lv 8 and stops at Lv 11.
	/// </summary>
	private void EffectEnd() {
		if (m_IsAuto) {
			if (!m_IsAutoCancel && m_AutoTargetStep != m_StoneInfo.Lv - 1) {
				// 파라미터를 success false. 강화석 변경 반영 전이라서 한 스탭앞으로 표시하고, tween 애니메이션 실행.
				SetAutoProgress(false);     // 강화 결과만 Refresh하는 방식.
				SetEnchantDesc();
				OnConfirmEnchant();
				return;
			} else {
				// A stop reached without a preset reason is recorded as SHIFT_TO_MANUAL before the
				// final progress redraw.
				if (!m_IsAutoCancel) {
					// 내부에서 설정하지 않은 종료 사유. (자동 강화 중 수동 강화.)
					m_IsAutoCancel = true;
					m_AutoEndFlag = (int) eAUTO_END_FLAG.SHIFT_TO_MANUAL;
				}

				// 파라미터를 success 트루. 강화석 변경 반영 후이므로 실제 강화석 레벨로 표시. tween 애니메이션 실행.
				SetAutoProgress(true);
			}
		}

		// Rebuilds the enchant area, which also shows the auto completion box. It then re-enables
		// the equip buttons, frees the collider and releases the back button wait.
		ActiveEnchantBtn();

		if (m_EquipBtn.gameObject.activeSelf) {
			m_EquipBtn.isEnabled = true;
		}

		if (m_UnEquipBtn.gameObject.activeSelf) {
			m_UnEquipBtn.isEnabled = true;
		}

		this.gameObject.collider.enabled = false;
		AppBackButtonManager.Instance.Waiting = false;
	}

	/// <summary>
	/// Shows the unique info popup with the current stone.
	/// </summary>
	private void ShowUniqueGetInfo() {
		m_UniqueGetInfoPopupObj.SetActive(true);
		m_NewUnique.StoneInfo = m_StoneInfo;
	}

	/// <summary>
	/// Closes the whole popup with the success callback after showing the unique info object.
	/// </summary>
	private void OnClickUniqueInfoPopup() {
		m_UniqueGetInfoPopupObj.SetActive(true);
		Close(true);
	}

	/// <summary>
	/// With no regrant pending, it shows the first step with this stone and the cost. When a stone
	/// is already waiting on a regrant, it shows the in-progress step for that stone instead.
	/// </summary>
	private void OnClickOptRefreshBtn() {
		if (Singleton<SpiritStoneInventory>.Instance.OptRefershSpiritStone == null) {
			m_RefreshTop.StoneInfo = m_StoneInfo;
			m_OptRefreshPopupObj.SetActive(true);
			m_OptRefreshFirstObj.SetActive(true);
			m_OptRefreshRefreshingObj.SetActive(false);

			Enchant encInfo = DBManager.Instance.m_Enchants[m_StoneInfo.ItemInfo.It_Value];
			m_OptRefreshPriceLabel.text = encInfo.Sp_Option_refresh_cost.ToString();
			m_OptRefreshDescLabel.text = string.Format(DBManager.Instance.GetText("ui_item_enchant_option_refresh_caution1"), encInfo.Sp_Option_refresh_cost);
		} else {
			m_RefreshTop.StoneInfo = Singleton<SpiritStoneInventory>.Instance.OptRefershSpiritStone;
			m_OptRefreshPopupObj.SetActive(true);
			m_OptRefreshFirstObj.SetActive(false);
			m_OptRefreshRefreshingObj.SetActive(true);
		}
	}

	/// <summary>
	/// Requests new options for the shown stone. The result arrives at OnRecvOptRefresh with the
	/// stone's sid.
	/// </summary>
	private void OnClickOptRefreshFirst() {
		CS_Item_Option_Regrant msg = new CS_Item_Option_Regrant();
		msg.item_sid = m_StoneInfo.Handle;
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg, false);
	}

	private void OnClickOptRefreshClose() {
		m_OptRefreshPopupObj.SetActive(false);
	}

	public void OnRecvOptRefresh(BasicItem item) {
		StartCoroutine(ShowOptSelect(item.sid));
	}

	/// <summary>
	/// Resumes a pending regrant, using the waiting stone's handle as the old stone.
	/// </summary>
	private void OnClickOptRefreshing() {
		StartCoroutine(ShowOptSelect(Singleton<SpiritStoneInventory>.Instance.OptRefershSpiritStone.Handle));
	}

	/// <summary>
	/// Waits for the inventory, polling every 0.1 s after requesting it if needed, then opens the
	/// select view with the stored stone for sid on the old side and the pending regrant stone on
	/// the new side, clearing any previous choice.
	/// </summary>
	IEnumerator ShowOptSelect(long sid) {
		if (!Singleton<SpiritStoneInventory>.Instance.IsInit) {
			// 스피릿스톤 List로 인벤토리 채우기 (Card exported)
			CS_Item_List msg = new CS_Item_List();
			SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg, false);
		}

		while (!Singleton<SpiritStoneInventory>.Instance.IsInit) {
			yield return new WaitForSeconds(0.1f);
		}

		SpiritStone oldopt = Singleton<SpiritStoneInventory>.Instance.SpiritStones[sid];
		m_selectOpt = -1;

		m_OptRefreshPopupObj.SetActive(false);
		m_OptSelectPopupObj.SetActive(true);
		m_OptSelectPopupNewObj.SetActive(true);
		m_OptSelectPopupOldObj.SetActive(true);
		m_OptSelectConfirmObj.SetActive(true);

		Enchant encInfo = DBManager.Instance.m_Enchants[oldopt.ItemInfo.It_Value];
		// Keeping the old options refunds half the refresh cost, rounded down. For example, a cost
		// of 25 refunds 12.
		int refund = Mathf.FloorToInt(encInfo.Sp_Option_refresh_cost * 0.5f);

		m_OptSelectOldRefundLabel.text = string.Format(DBManager.Instance.GetText("ui_item_enchant_option_refresh_return"), refund);
		m_OptSelectOldRefundResultLabel.text = string.Format(DBManager.Instance.GetText("ui_item_enchant_option_refresh_reurnmail"), refund);
		m_OptSelectRefundObject.SetActive(false);
		
		TweenPosition tp = m_OptSelectPopupNewObj.GetComponent<TweenPosition>();
		tp.Reset();
		tp.Play(true);

		tp = m_OptSelectPopupOldObj.GetComponent<TweenPosition>();
		tp.Reset();
		tp.Play(true);

		tp = m_OptSelectPopupTopObj.GetComponent<TweenPosition>();
		tp.Reset();
		tp.Play(true);

		tp = m_OptSelectConfirmObj.GetComponent<TweenPosition>();
		tp.Reset();
		// A confirm tween left in reverse is played forward and stopped at once, so it starts from
		// its reset state without animating in.
		if( tp.direction == AnimationOrTween.Direction.Reverse ) {
            tp.Play(true);
            tp.ResetAndStop();
        }
		
		m_SelectBef.StoneInfo = oldopt;
		m_SelectAft.StoneInfo = Singleton<SpiritStoneInventory>.Instance.OptRefershSpiritStone;
	}

	/// <summary>
	/// Ignored once a side is chosen. Choosing old hides the new side, shows the refund notice,
	/// moves the old card, brings up confirm and slides the top away.
	/// </summary>
	private void OnClickOptSelectOld() {
		if (m_selectOpt != -1) {
			return;
		}

		m_selectOpt = 0;
		m_OptSelectPopupNewObj.SetActive(false);
		m_OptSelectPopupOldObj.SetActive(true);
		m_OptSelectOldRefundNotice.SetActive(true);
		
		TweenTransform tt = m_OptSelectPopupOldObj.GetComponent<TweenTransform>();
		tt.Reset();
		tt.Play(true);

		TweenPosition tp = m_OptSelectConfirmObj.GetComponent<TweenPosition>();
		tp.Reset();
		tp.Play(true);

		tp = m_OptSelectPopupTopObj.GetComponent<TweenPosition>();
		tp.Play(false);
	}

	/// <summary>
	/// Mirror of the old-side choice, without the refund notice.
	/// </summary>
	private void OnClickOptSelectNew() {
		// 옵션이 선택되어있는 상태라면 클릭 불가
		if (m_selectOpt != -1) {
			return;
		}

		m_selectOpt = 1;
		m_OptSelectPopupNewObj.SetActive(true);
		m_OptSelectPopupOldObj.SetActive(false);
		m_OptSelectOldRefundNotice.SetActive(false);
		
		TweenTransform tt = m_OptSelectPopupNewObj.GetComponent<TweenTransform>();
		tt.Reset();
		tt.Play(true);

		TweenPosition tp = m_OptSelectConfirmObj.GetComponent<TweenPosition>();
		tp.Reset();
		tp.Play(true);

		tp = m_OptSelectPopupTopObj.GetComponent<TweenPosition>();
		tp.Play(false);
	}

	/// <summary>
	/// Undoes a choice: it brings the other side back, reverses the chosen side's move, slides
	/// confirm away and the top back in.
	/// </summary>
	private void OnClickOptSelectConfirmCancel() {
		// 옵션이 미선택 상태라면 클릭 불가
		if (m_selectOpt == -1) {
			return;
		}

		int backup = m_selectOpt;
		m_selectOpt = -1;

		// 기존 옵션의 경우
		GameObject currentObj = backup == 0 ? m_OptSelectPopupOldObj : m_OptSelectPopupNewObj;
		GameObject otherObj = backup == 0 ? m_OptSelectPopupNewObj : m_OptSelectPopupOldObj;

		otherObj.SetActive(true);
		TweenPosition otp = otherObj.GetComponent<TweenPosition>();
		otp.Reset();
		otp.Play(true);

		TweenTransform ctt = currentObj.GetComponent<TweenTransform>();
		ctt.Play(false);

		TweenPosition tp = m_OptSelectConfirmObj.GetComponent<TweenPosition>();
		tp.Play(false);

		tp = m_OptSelectPopupTopObj.GetComponent<TweenPosition>();
		tp.Reset();
		tp.Play(true);
	}

	/// <summary>
	/// Commits the current choice for the pending regrant stone, sending 0 for old and 1 for new.
	/// </summary>
	private void OnClickOptSelectConfirm() {
		CS_Item_Option_Regrant_Commit msg = new CS_Item_Option_Regrant_Commit();
		msg.item_sid = Singleton<SpiritStoneInventory>.Instance.OptRefershSpiritStone.Handle;
		msg.select = m_selectOpt;
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(msg, false);
	}

	/// <summary>
	/// Refreshes the top display only if the committed stone is the one shown. Keeping old plays
	/// the refund animation and closes 1.5 s after it ends; keeping new closes at once.
	/// </summary>
	public void OnRecvOptSelectDone(BasicItem item) {
		bool refresh = item.sid == m_StoneInfo.Handle;

		if (m_selectOpt == 0) {
			m_OptSelectConfirmObj.SetActive(false);
			m_OptSelectRefundObject.SetActive(true);
			TweenPosition tp = m_OptSelectRefundObject.GetComponent<TweenPosition>();
			tp.onFinished = (UITweener tw) => {
				StartCoroutine(CloseRefreshPop(refresh));
			};

			tp.Reset();
			tp.Play(true);
		} else {
			m_OptRefreshPopupObj.SetActive(false);
			m_OptSelectPopupObj.SetActive(false);
			if (refresh) {
				RefreshTop(-1);
			}
		}
	}

	IEnumerator CloseRefreshPop(bool refresh) {
		yield return new WaitForSeconds(1.5f);

		m_OptRefreshPopupObj.SetActive(false);
		m_OptSelectPopupObj.SetActive(false);
		if (refresh) {
			RefreshTop(-1);
		}
	}

	/// <summary>
	/// Step clicks below the stone level are ignored, so the target can never be set under Lv this
	/// way.
	/// </summary>
	public void OnClickAutoEnchantStep(int step) {
		if (step < m_StoneInfo.Lv) {
			return;
		}

		m_AutoTargetStep = step;

		SetFullAutoStepItem();
		SetAutoEnchantStepModifyBtns();
	}

	/// <summary>
	/// No bounds check here; the enabled state set in SetAutoEnchantStepModifyBtns keeps the target
	/// within range.
	/// </summary>
	private void OnClickMinusBtn() {
		--m_AutoTargetStep;
		SetFullAutoStepItem();
		SetAutoEnchantStepModifyBtns();
	}

	private void OnClickPlusBtn() {
		++m_AutoTargetStep;
		SetFullAutoStepItem();
		SetAutoEnchantStepModifyBtns();
	}


	/// <summary>
	/// Instantiates a step item under the given grid with zero local position and unit scale, and
	/// returns its step component.
	/// </summary>
	private SSAutoEnchantStepUI CreateAutoEnchantStepItem(Transform par, int index) {
		var item = Instantiate(m_AutoEnchantStepPrefab) as GameObject;
		item.transform.parent = par;
		item.transform.localPosition = Vector3.zero;
		item.transform.localScale = Vector3.one;
		// Two-digit names keep the grid order. For example, index 7 becomes AutoEnchantStep07,
		// which sorts before AutoEnchantStep10.
		item.name = String.Format("AutoEnchantStep{0:d2}", index);

		return item.GetComponent<SSAutoEnchantStepUI>();
	}
}
