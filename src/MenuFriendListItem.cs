/*
 * Drives one list row that is reused in three contexts: a player row (friend list or server
 * profile) showing a player and their representative card, a transfer-market or event slot showing
 * a card, spirit stone, skin or other reward, and a club-scout slot that can also show club war
 * items. Each init entry point hides the sub-panels it does not use and stores what it shows in
 * CardInfo, StoneInfo, FriendInfo or the club item field. It then activates a state child under
 * m_AdditionalInfoObj by the enum value's name. SetCard, SetSkin, SetSpiritStone and
 * SetEtcItemDesc fill the individual views, and SetCard also starts an alpha ping-pong that swaps
 * the ace label between skill name and description. The click, long-press and buy handlers read
 * those stored fields to open popups or send network requests, so the matching init must have run
 * first; FixedUpdate keeps a hold countdown current once an end time was given.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MenuFriendListItem : MonoBehaviour
{
	/// <summary>
	/// Set by init for friend rows and set to null by InitTransferUserProfile; FriendClick and
	/// FriendLongPress use null to tell a profile row from a friend row.
	/// </summary>
	public FriendInfo FriendInfo { get; private set; }
	/// <summary>
	/// Card currently shown, written by SetCard and SetSkin and null when the slot holds no card;
	/// FriendLongPress opens a card popup whenever it is non-null.
	/// </summary>
	public InvenCard CardInfo { get; private set; }
	/// <summary>
	/// Written by SetSpiritStone; a non-null value switches the buy popup texts and the limit check
	/// in OnClickBuyBtn to the stone variants.
	/// </summary>
	public SpiritStone StoneInfo { get; private set; }

	/// <summary>
	/// Slot index sent in the buy requests; OnClickHoldBtn passes Index + 1 to the hold popup.
	/// </summary>
	public int Index { get; private set; }

	#region GetObject
	/// <summary>
	/// The init methods switch these panel roots on or off so the row shows only the panel that
	/// matches its content.
	/// </summary>
	public GameObject m_PlayerInfoObj;
	public GameObject m_CardInfoObj;
	public GameObject m_SkinInfoObj;

	public GameObject m_EtcItemInfo;
	public GameObject m_ClubItemInfo;

	public GameObject m_StoneInfoObj;
	/// <summary>
	/// Receives the SpiritStone object in SetSpiritStone.
	/// </summary>
	public SpiritStoneBehaviour m_StoneItem;

	// Card,Skin (common)
	public UISprite m_CountryIcon;
	public UILabel m_RankLabel;
	public UILabel m_PlayerNameLabel;
	public UILabel m_ClubNameLabel;
	/// <summary>
	/// Filled in init with the club name only, both numeric arguments zero.
	/// </summary>
	public ClubRankingHelper m_ClubRanking;
	public UISprite m_SprTeamCapacity;
	#endregion

	#region GetObject_Card
	public UISprite m_Frame;
	public UISprite m_LvTitleSpr;
	public UILabel m_CurLvLabel;
	public GameObject m_RarityStarObj;
	public UILabel m_CardNameLabel;
	public UILabel m_AceEffNameLabel;
	public UILabel m_AceEffDescLabel;
	public UILabel m_PowLabel;
	public UILabel m_TecLabel;
	public UILabel m_PhyLabel;
	public UILabel m_SpdLabel;

	public UILabel m_IsFriendLabel;

	public UILabel m_BuyCostLabel;
	public UILabel m_OpenCostLabel;
	/// <summary>
	/// In the LOCK state it is enabled or disabled together with its other widgets through
	/// SetEnableWithOtherWidgets.
	/// </summary>
	public UIButton m_OpenSlotBtn;

	public UILabel m_EventBuyCostLabel;
	public UILabel m_EventRemainCntLabel;
	public UISprite m_EventBossPointIcon;

	public UILabel m_EventMileageBuyCostLabel;
	public UILabel m_EventMileageRemainCntLabel;
	public UILabel m_EventMileageEmptyRemainCntLabel;
	public UISprite m_EventMileageIcon;

	public UISprite m_ClubBuyCostIcon;
	public UILabel m_ClubBuyCostLabel;
	public UILabel m_ClubRemainCntLabel;
	public UILabel m_ClubEmptyRemainCntLabel;

	// [Evol] ADD
	public GameObject m_PvpObj;
	public UISprite m_PvpIcon;
	/// <summary>
	/// Every entry gets the cap sprite for the CHAMPIONS and GALAXY leagues and is hidden for all
	/// other leagues.
	/// </summary>
	public UISprite[] m_PvpBgs; 

	public UITexture m_CardImgTexture;
	public UISprite m_SprCardBg;

	public GameObject m_CloverObj;
	public UILabel m_CloverLabel;

	/// <summary>
	/// Optional; SetCard checks it and m_CloverFlicker for null before showing the skin clover
	/// bonus.
	/// </summary>
	public UILabel m_CloverBySkinLabel;

	public SwitchFlicker m_CloverFlicker;

	/// <summary>
	/// Its children are named after FriendListState or eTransferMarketSlotState values and are
	/// activated by that name, so renaming an enum value needs the child renamed too.
	/// </summary>
	public GameObject m_AdditionalInfoObj;
	/// <summary>
	/// Children named after eTransferMarketHoldState values; the init methods activate one by name.
	/// </summary>
	public GameObject m_HoldInfoObj;

	public UILabel m_LastPlayTimeLabel;
	public bool ShowProfile = false;

	/// <summary>
	/// Refreshed by UpdateEndTime only while m_EndTime has a value.
	/// </summary>
	public UISlider m_NormalSliderTime;
	public UILabel m_NormalSliderTimeLabel;

	/// <summary>
	/// Hidden while the slot's hold state is HOLDING and shown in every other hold state.
	/// </summary>
	public List<GameObject> m_OnHoldHidingObjs = new List<GameObject>();
	#endregion

	#region GetObject_Etc
	public UILabel m_EtcDesc;
	/// <summary>
	/// Children named after eRewardType values, with BUFF children suffixed EXP or GOLD;
	/// SetEtcItemDesc shows one of them by name.
	/// </summary>
	public Transform m_TypeParent;
	public UILabel m_EtcSubDesc;
	#endregion

	#region GetObject_ClubItem
	public UILabel m_ClubItemDesc;
	public UISprite m_ClubItemIcon;
	public UISprite m_ClubSuitItemIcon;
	/// <summary>
	/// Must contain children named SUITUP and SUITLV, looked up by name in the club overload.
	/// </summary>
	public Transform m_ClubSuitParent;
	#endregion

	#region GetObject_Skin
	public UITexture m_SkinCardImgTexture;
	public UISprite m_SkinSprCardBg;

	public UILabel m_SkinNameLabel;
	public UILabel m_SkinStatNoticeLabel;
	public UILabel m_SkinCloverNoticeLabel;
	#endregion

	#region Manager_Info
	/// <summary>
	/// Colours and scales for the two phases of the ace label; OnPingPonged swaps between the name
	/// pair and the description pair.
	/// </summary>
	private static Color AceSkNameColor = new Color(254f / 255f, 67f / 255f, 24f / 255f);
	private static Color AceSkDescColor = new Color(254f / 255f, 249f / 255f, 166f / 255f);

	private static Vector3 AceSkNameScale = new Vector3(18, 18);
	private static Vector3 AceSkDescScale = new Vector3(16, 16);
	#endregion

	#region Asset
	/// <summary>
	/// Set only in init; FriendClick reads CurState from it once FriendInfo is non-null.
	/// </summary>
	public FriendListPanel m_ListPanel
	{
		get;
		set;
	}

	/// <summary>
	/// Static, so it is computed once from the first row's UIGrid cellWidth and shared by every
	/// row; 0 means not yet computed.
	/// </summary>
	private static float m_WidthPerStar = 0f;
	#endregion

	/// <summary>
	/// Tells OnPingPonged which phase to show next; SetCard resets it to false so the first swap
	/// shows the description.
	/// </summary>
	private bool m_PingPongFlag = false;
	/// <summary>
	/// Ace name and description cached by SetCard or SetManagerInfo for OnPingPonged to alternate.
	/// </summary>
	private string m_AceEffName = null;
	private string m_AceEffDesc = null;

	private BasicEventScout2 m_EventMileageInfo;
	/// <summary>
	/// Set only by the club overload; FriendLongPress and the club buy handlers read it.
	/// </summary>
	private ClubScoutItemInfo m_ClubScoutItemInfo = null;
	/// <summary>
	/// Null disables the countdown refresh in UpdateEndTime and makes OnClickHoldBtn do nothing.
	/// </summary>
	private DateTime? m_EndTime = null;

	/// <summary>
	/// Fills a friend row; a null friend leaves the row exactly as it was.
	/// </summary>
	public void init(FriendInfo friend, FriendListPanel ListPanel)
	{
		if (friend != null)
		{
			// 친구일경우 친구데이터 복사
			FriendInfo = friend;
			m_ListPanel = ListPanel;

			// The country icon appears only on the global server and only when a country code is
			// present; its sprite is resized to pixel-perfect after being swapped.
			m_CountryIcon.gameObject.SetActive(Singleton<OptionManager>.Instance.IsGlobalServer && !string.IsNullOrEmpty(friend.Country));
			if (m_CountryIcon.gameObject.activeSelf)
			{
				m_CountryIcon.spriteName = Singleton<ResourceManager>.Instance.GetCountryIconSprName(friend.Country);
				m_CountryIcon.MakePixelPerfect();
			}
			
			m_RankLabel.text = string.Format(
				SingletonBehaviour<DBManager>.Instance.GetText("ui_friend_rank"), friend.Lv.ToString()
			);

			m_PlayerNameLabel.text = friend.NickName;
			m_ClubNameLabel.text = friend.ClubName;
			m_ClubRanking.SetData(friend.ClubName, 0, 0);
			Singleton<ResourceManager>.Instance.SetSprTeamCapacity(m_SprTeamCapacity, friend.TeamCapacity);

			SetPvpInfo(friend.PvpScore);
			SetCard(friend.CardInfo);

			// Activates the child named after the panel state and then fills it: SELECTION gets
			// PartnerInfoBehaviour with the already-friend flag, MANAGEMENT activates a grandchild
			// named after the friend's state.
			Transform tf = UIUtil.ActivateChildWithName(m_AdditionalInfoObj.transform, m_ListPanel.CurState.ToString());
			switch (m_ListPanel.CurState)
			{
				case FriendListPanel.FriendListState.SELECTION:
					tf.GetComponentInChildren<PartnerInfoBehaviour>().SetInfo(friend.State == FriendInfo.FriendState.ALREADY_FRIEND);
					break;

				case FriendListPanel.FriendListState.MANAGEMENT:
					UIUtil.ActivateChildWithName(tf, friend.State.ToString());
					if (friend.State == FriendInfo.FriendState.ALREADY_FRIEND)
					{
						// Minutes become a TimeSpan and only the largest nonzero unit is shown:
						// 1500 minutes is 1 day 1 hour and shows the day text with 1, 90 minutes
						// shows 1 hour, 45 shows 45 minutes; Mathf.Max turns a negative minute
						// part into 0.
						TimeSpan lastPlayTime = new TimeSpan(0, friend.LastPlayTimeMin, 0);
						string viewString = string.Empty;
						if (lastPlayTime.Days > 0)
						{
							viewString = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_time_day"), lastPlayTime.Days);
						}
						else if (lastPlayTime.Hours > 0)
						{
							viewString = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_time_hour"), lastPlayTime.Hours);
						}
						else
						{
							viewString = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_time_min"), Mathf.Max(lastPlayTime.Minutes, 0));
						}
						m_LastPlayTimeLabel.text = viewString;
					}
					break;
			}

			// While the NORMAL tutorial runs, the long-press component on this row is disabled if
			// present.
			if (SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL))
			if (transform.GetComponent<UIButtonMessageForLongPress>() != null)
			{
				transform.GetComponent<UIButtonMessageForLongPress>().enabled = false;
			}
		}
	}

	/// <summary>
	/// Sets the league icon from the score and shows the cap backgrounds only for the two top
	/// leagues named below.
	/// </summary>
	private void SetPvpInfo(int pvpScore)
	{
		m_PvpObj.SetActive(true);
		ePVPLEAGUE league = Singleton<PVPManager>.Instance.GetLeague(pvpScore);
		m_PvpIcon.spriteName = Singleton<PVPManager>.Instance.GetLeagueSpriteName(league);

		string cardRankCapSprName = null;
		switch (league)
		{
			case ePVPLEAGUE.CHAMPIONS: cardRankCapSprName = "cardM_topCap_silver"; break;
			case ePVPLEAGUE.GALAXY: cardRankCapSprName = "cardM_topCap_gold"; break;
		}
		for (int q = 0; q < m_PvpBgs.Length; q++)
		{
			m_PvpBgs[q].gameObject.SetActive(cardRankCapSprName != null);
			if (m_PvpBgs[q] != null)
			{
				m_PvpBgs[q].spriteName = cardRankCapSprName;
			}
		}
	}

	/// <summary>
	/// Card or stone overload for regular transfer slots; the card is marked unowned and passed to
	/// SetCard in market mode, so manager cards get the manager view, and a null stone hides the
	/// stone panel.
	/// </summary>
	public void InitTransferMarketSlot(int idx, eTransferMarketSlotState state, InvenCard card, SpiritStone stone = null, int cost = 0, bool isEnableOpenSlotBtn = false, int remainCnt = 0, eTransferMarketHoldState holdState = eTransferMarketHoldState.EMPTY, DateTime? endTime = null)
	{
		m_PlayerInfoObj.SetActive(false);
		this.Index = idx;
		m_EtcItemInfo.SetActive(false);
		m_ClubItemInfo.SetActive(false);
		m_SkinInfoObj.SetActive(false);
		m_PvpObj.SetActive(false);

		if (card != null)
		{
			card.CardOwner = eINVENCARD_OWN.NONE;
		}

		SetCard(card, true);
		SetSpiritStone(stone);
		m_EndTime = endTime;

		// Activates the state child first; the switch below only fills labels that exist under
		// AVAILABLE, LOCK and AVAILABLE_EVENT, and other states just show their child.
		UIUtil.ActivateChildWithName(m_AdditionalInfoObj.transform, state.ToString());
		switch (state)
		{
			case eTransferMarketSlotState.AVAILABLE:
				m_BuyCostLabel.text = cost.ToString();
				break;

			case eTransferMarketSlotState.LOCK:
				m_OpenCostLabel.text = cost.ToString();
				m_OpenSlotBtn.SetEnableWithOtherWidgets(isEnableOpenSlotBtn, true);
				break;

			case eTransferMarketSlotState.AVAILABLE_EVENT:
				m_EventBuyCostLabel.text = cost.ToString();
				m_EventRemainCntLabel.text = remainCnt.ToString();
				Singleton<ResourceManager>.Instance.SetBossPointIconSpr(m_EventBossPointIcon);
				break;
		}

		// The hold child is chosen by name, and the listed objects are hidden only while HOLDING.
		UIUtil.ActivateChildWithName(m_HoldInfoObj.transform, holdState.ToString());
		foreach (var gameObj in m_OnHoldHidingObjs)
		{
			gameObj.SetActive(holdState != eTransferMarketHoldState.HOLDING);
		}

		// Refreshes the countdown immediately instead of waiting for the next FixedUpdate.
		UpdateEndTime();
	}

	/// <summary>
	/// Event reward overload: clears card, skin and stone views first, then builds the shown
	/// content from info.type and info.value.
	/// </summary>
	public void InitTransferMarketSlot(int idx, eTransferMarketSlotState state, BasicEventScout2 info, DateTime? endTime = null)
	{
		m_PlayerInfoObj.SetActive(false);
		this.Index = idx;
		m_EtcItemInfo.SetActive(false);
		m_ClubItemInfo.SetActive(false);
		m_PvpObj.SetActive(false);
		m_EventMileageInfo = info;

		//Card
		m_Frame.spriteName = "cardM_frame_nothing";
		m_CardInfoObj.SetActive(false);
		m_SkinInfoObj.SetActive(false);
		m_StoneInfoObj.SetActive(false);
		CardInfo = null;
		StoneInfo = null;

		eRewardType type = (eRewardType)info.type;
		switch (type)
		{
			case eRewardType.CARD:
				// A placeholder level-1 card carrying only the character id from info.value, every
				// other stat zero and no passives.
				InvenCard card = new InvenCard(
						0,
						info.value,
						(ushort)1,
						0,
						0,
						(ushort)0,
						(ushort)0,
						(ushort)0,
						(ushort)0,
						(byte)0,
						null,
						null,
						0,
						0);
				card.CardOwner = eINVENCARD_OWN.NONE;
				SetCard(card, true);
				break;

			case eRewardType.ITEM:
				// Stone content is built from info.value and shown through SetSpiritStone.
				SpiritStone stone = new SpiritStone(0, info.value, 1, false);
				SetSpiritStone(stone);
				break;

			// An already owned skin forces EMPTY_EVENT2, so the empty layout is used whatever
			// state the caller passed.
			case eRewardType.SKIN:
				CharacterSkin skinInfo = SingletonBehaviour<DBManager>.Instance.GetCharacterSkin(info.value);
				if (Singleton<CharSkinManager>.Instance.HasSkin(skinInfo.skin_id))   // 이미 보유중인 경우
				{
					state = eTransferMarketSlotState.EMPTY_EVENT2;
				}
				InvenCard skinCard = new InvenCard(
					0,
					skinInfo.base_id,
					(ushort)1,
					0,
					0,
					(ushort)0,
					(ushort)0,
					(ushort)0,
					(ushort)0,
					(byte)0,
					null,
					null,
					0, 
					0);
				skinCard.CardOwner = eINVENCARD_OWN.NONE;
				// The skin's index in the character's skin list is stored on the card, which lets
				// the image lookup in SetSkin pick the skin art.
				int skinIdx = skinCard.CharInfo.GetSkinIdx(skinInfo.skin_id);
				skinCard.EquipSpecialSkinIdx = (byte)skinIdx;
				SetSkin(skinInfo, skinCard);
				break;

			case eRewardType.EVENTBOX:
				SetEtcItemDesc(type, info.value);
				break;

			default:
				SetEtcItemDesc(type, info.value);
				break;
		}

		// Stops any running coroutines on this row before the new end time is stored.
		base.StopAllCoroutines();
		this.m_EndTime = endTime;

		UIUtil.ActivateChildWithName(m_AdditionalInfoObj.transform, state.ToString());
		switch (state)
		{
			case eTransferMarketSlotState.EMPTY_EVENT2:
				// The empty layout shows a remain count only for a skin slot with remain_count
				// above 0; otherwise that count's parent is hidden.
				if (type == eRewardType.SKIN && info.remain_count > 0)
				{
					m_EventMileageEmptyRemainCntLabel.transform.parent.gameObject.SetActive(true);
					m_EventMileageEmptyRemainCntLabel.text = info.remain_count.ToString();
				}
				else
				{
					m_EventMileageEmptyRemainCntLabel.transform.parent.gameObject.SetActive(false);
				}
				break;

			case eTransferMarketSlotState.AVAILABLE_EVENT2:
				m_EventMileageBuyCostLabel.text = info.price.ToString();
				m_EventMileageRemainCntLabel.text = info.remain_count.ToString();
				Singleton<ResourceManager>.Instance.SetBossPointIconSpr(m_EventMileageIcon, SingletonBehaviour<PlayerAssetManager>.Instance.EventMileageIcon);
				break;
		}

		// Event slots always use the EMPTY hold child.
		UIUtil.ActivateChildWithName(m_HoldInfoObj.transform, eTransferMarketHoldState.EMPTY.ToString());

		UpdateEndTime();
	}

	/// <summary>
	/// Club scout overload: first tries to read TypeString as a club war item and otherwise treats
	/// it as a normal reward.
	/// </summary>
	public void InitTransferMarketSlot(int idx, eTransferMarketSlotState state, ClubScoutItemInfo itemInfo)
	{
		m_PlayerInfoObj.SetActive(false);
		this.Index = idx;
		m_ClubScoutItemInfo = itemInfo;    

		m_EtcItemInfo.SetActive(false);
		m_ClubItemInfo.SetActive(false);
		m_PvpObj.SetActive(false);

		//Card
		m_Frame.spriteName = "cardM_frame_nothing";
		m_CardInfoObj.SetActive(false);
		m_SkinInfoObj.SetActive(false);
		m_StoneInfoObj.SetActive(false);
		CardInfo = null;
		StoneInfo = null;

		// 클럽전 노가다 아이템! //
		bool canBuy = false;
		// MAX is the not-a-club-item result returned by GetClubWarType when parsing fails.
		eClubWarItemType clubWarType = GetClubWarType(itemInfo.TypeString);
		if (clubWarType != eClubWarItemType.MAX)
		{
			// SUIT items use the suit parent and hide the regular icon parent; SUITUP shows the
			// SUITUP child, every other suit type shows SUITLV with that type's icon.
			if (clubWarType.ToCType() == eClubWarItemCType.SUIT)
			{
				var tr = m_ClubSuitParent;
				tr.gameObject.SetActive(true);

				// 변신 아이템 레벨업 또는 변신 두개로 분리 = 한 슬롯 차지.
				if (clubWarType == eClubWarItemType.SUITUP)
				{
					tr.Find("SUITUP").gameObject.SetActive(true);
					tr.Find("SUITLV").gameObject.SetActive(false);
				}
				else
				{
					tr.Find("SUITUP").gameObject.SetActive(false);
					tr.Find("SUITLV").gameObject.SetActive(true);
					m_ClubSuitItemIcon.spriteName = ClubItemInventory.GetSpriteName(clubWarType);
				}

				tr = m_ClubItemIcon.transform.parent;
				tr.gameObject.SetActive(false);
			}
			else
			{
				Transform tr = m_ClubItemIcon.transform.parent;
				tr.gameObject.SetActive(true);
				m_ClubItemIcon.spriteName = ClubItemInventory.GetSpriteName(clubWarType);
				// The RESET marker is shown only for ATTENDANCE and INVEST items.
				tr.Find("RESET").gameObject.SetActive(clubWarType == eClubWarItemType.ATTENDANCE || clubWarType == eClubWarItemType.INVEST);
				tr = m_ClubSuitParent;
				tr.gameObject.SetActive(false);
			}

			// Description text comes from the club war item's text id in the DB, coloured per item
			// type.
			m_ClubItemDesc.text = SingletonBehaviour<DBManager>.Instance.GetText(SingletonBehaviour<DBManager>.Instance.GetClubWarItem((int)clubWarType).ClubWar_Item_Text);
			m_ClubItemDesc.color = ClubItemInventory.GetTextColor(clubWarType);
			m_ClubItemInfo.SetActive(true);

			// Writes the classification back into itemInfo; FriendLongPress later reads IsClubItem
			// and ClubItemType through m_ClubScoutItemInfo.
			itemInfo.IsClubItem = true;
			itemInfo.ClubItemType = clubWarType;
		}
		else
		{
			eRewardType type = GetRewardType(itemInfo.TypeString);
			switch (type)
			{
				case eRewardType.CARD:
					InvenCard card = new InvenCard(
						0,
						itemInfo.Value,
						(ushort)1,
						0,
						0,
						(ushort)0,
						(ushort)0,
						(ushort)0,
						(ushort)0,
						(byte)0,
						null,
						null,
						0,
						0);
					card.CardOwner = eINVENCARD_OWN.NONE;
					SetCard(card, true);
					break;

				case eRewardType.ITEM:
					SpiritStone stone = new SpiritStone(0, itemInfo.Value, 1, false);
					SetSpiritStone(stone);
					break;

				case eRewardType.SKIN:
					CharacterSkin skinInfo = SingletonBehaviour<DBManager>.Instance.GetCharacterSkin(itemInfo.Value);
					if (Singleton<CharSkinManager>.Instance.HasSkin(skinInfo.skin_id))   // 이미 보유중인 경우
					{
						// An owned skin switches to EMPTY_CLUB, and canBuy, which stays false for
						// every other content, becomes true only when RemainCount is above 0.
						state = eTransferMarketSlotState.EMPTY_CLUB;
						canBuy = itemInfo.RemainCount > 0;
					}
					InvenCard skinCard = new InvenCard(
						0,
						skinInfo.base_id,
						(ushort)1,
						0,
						0,
						(ushort)0,
						(ushort)0,
						(ushort)0,
						(ushort)0,
						(byte)0,
						null,
						null,
						0, 
						0);
					skinCard.CardOwner = eINVENCARD_OWN.NONE;
					int skinIdx = skinCard.CharInfo.GetSkinIdx(skinInfo.skin_id);
					skinCard.EquipSpecialSkinIdx = (byte)skinIdx;
					SetSkin(skinInfo, skinCard);
					break;

				case eRewardType.EVENTBOX:
					SetEtcItemDesc(type, itemInfo.Value);
					break;

				default:
					SetEtcItemDesc(type, itemInfo.Value);
					break;
			}

			itemInfo.IsClubItem = false;
			itemInfo.NormalItemType = type;
		}

		UIUtil.ActivateChildWithName(m_AdditionalInfoObj.transform, state.ToString());
		switch (state)
		{
			case eTransferMarketSlotState.EMPTY_CLUB:
				// The remain count parent is visible only when canBuy is true, although the label
				// text is always written.
				m_ClubEmptyRemainCntLabel.transform.parent.gameObject.SetActive(canBuy);
				m_ClubEmptyRemainCntLabel.text = itemInfo.RemainCount.ToString();
				break;

			case eTransferMarketSlotState.AVAILABLE_CLUB:
				m_ClubRemainCntLabel.text = itemInfo.RemainCount.ToString();
				m_ClubBuyCostLabel.text = itemInfo.Price.ToString();
				// Master items show the master point sprite, others the club point sprite.
				m_ClubBuyCostIcon.spriteName = itemInfo.Master ? "club_master_Point" : "club_Point";
				break;
		}

		UIUtil.ActivateChildWithName(m_HoldInfoObj.transform, eTransferMarketHoldState.EMPTY.ToString());
	}

	/// <summary>
	/// Enum.Parse is case-sensitive and also accepts numeric strings; a null string throws
	/// ArgumentNullException, which derives from ArgumentException, so it also yields MAX.
	/// </summary>
	private static eClubWarItemType GetClubWarType(string str)
	{
		try
		{
			return (eClubWarItemType)Enum.Parse(typeof(eClubWarItemType), str);
		}
		catch (ArgumentException)
		{
			return eClubWarItemType.MAX;
		}
	}

	/// <summary>
	/// Same parsing rule as GetClubWarType, with NONE as the fallback.
	/// </summary>
	private static eRewardType GetRewardType(string str)
	{
		try
		{
			return (eRewardType)Enum.Parse(typeof(eRewardType), str);
		}
		catch (ArgumentException)
		{
			return eRewardType.NONE;
		}
	}

	/// <summary>
	/// Updates the slider through UIUtil.SetRemainTime with a fixed total and writes the label
	/// through ConvertToRemainTimeForTransferHold.
	/// </summary>
	private void UpdateEndTime()
	{
		if (this.m_EndTime != null)
		{
			UIUtil.SetRemainTime(this.m_NormalSliderTime, m_EndTime.Value, 604800u, false);
			this.m_NormalSliderTimeLabel.text = UIUtil.ConvertToRemainTimeForTransferHold(m_EndTime.Value);
		}
	}

	/// <summary>
	/// Runs on every physics step, so the countdown is recomputed continuously while an end time is
	/// set.
	/// </summary>
	void FixedUpdate()
	{
		UpdateEndTime();
	}

	/// <summary>
	/// Fills a player row from a server profile; a card_id of 0 returns at once and leaves the row
	/// unchanged.
	/// </summary>
	public void InitTransferUserProfile(BasicProfileAccount ProfileAccount)
	{
		if (ProfileAccount.card_id == 0)
		{
			return;
		}

		// 친구아님 표시
		FriendInfo = null;

		string Country = Util.GetStringTrimNull(ProfileAccount.country, 0, 0);
		m_CountryIcon.gameObject.SetActive(Singleton<OptionManager>.Instance.IsGlobalServer && !string.IsNullOrEmpty(Country));
        if (m_CountryIcon.gameObject.activeSelf)
        {
            m_CountryIcon.spriteName = Singleton<ResourceManager>.Instance.GetCountryIconSprName(Country);
			m_CountryIcon.MakePixelPerfect();
        }

		m_RankLabel.text = string.Format(
			SingletonBehaviour<DBManager>.Instance.GetText("ui_friend_rank"), ProfileAccount.rank.ToString()
		);

		m_PlayerNameLabel.text = Util.GetStringTrimNull(ProfileAccount.nickname, 0, 0);

		// For the player's own account the rank badge uses the current main formation's capacity
		// when a formation exists, rather than the server's ability value.
		int ability = ProfileAccount.ability;
		if (ProfileAccount.sid == SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle)
		{
			// 내 계급장은 최신 덱 보유로 갱신하자.
			var curFormation = Singleton<TeamFormationManager>.Instance.MainTeamFormation;
			if (curFormation != null)
			{
				ability = curFormation.CalcTeamCapacity();
			}
		}
		Singleton<ResourceManager>.Instance.SetSprTeamCapacity(m_SprTeamCapacity, ability);

		SetPvpInfo(ProfileAccount.pvp_score);

		InvenCard card;

		byte[] passive = ProfileAccount.passiveLv;
		byte odriveSkilllv = ProfileAccount.overdrive_lv;


		// The card is rebuilt from profile fields; skillLv is passed minus one, so a profile
		// skillLv of 3 becomes 2 on the card.
		card = new InvenCard(
			0,
			ProfileAccount.card_id,
			(ushort)ProfileAccount.card_lv,
			0,
			(ushort)(ProfileAccount.skillLv - 1),
			(ushort)ProfileAccount.plus_pow,
			(ushort)ProfileAccount.plus_tec,
			(ushort)ProfileAccount.plus_phy,
			(ushort)ProfileAccount.plus_spd,
			(byte)0,
			passive,
			null,
			ProfileAccount.special_enchant_lv,
			odriveSkilllv,
			ProfileAccount.iClover);

		// 서버에서 받은 정보는 친구 정보에 대한 처리가 필요함.
		card.CardOwner = eINVENCARD_OWN.FRIEND;
		// Outside stats are applied only when the profile belongs to the current player.
		card.IsApplyStatByOutside = (ProfileAccount.sid == SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.UserHandle);
		card.CloverCntIncBySkin = ProfileAccount.iClover_Skin;
		card.RivalCardLove = ProfileAccount.love;
		card.EquipBasicSkinIdx = ProfileAccount.basic_skin_equip;
		card.EquipSpecialSkinIdx = ProfileAccount.special_skin_equip;
		card.SetExStones(ProfileAccount.iItemInfo); // 최신 코드에서는 서버 판 강화석을 사용하도록 하자.

		// Market mode stays off here, so manager cards keep the normal card view.
		SetCard(card);
	}

	/// <summary>
	/// Fills only the card view; the player labels are left as they were.
	/// </summary>
	public void InitDummyCardInfo(InvenCard card)
	{
		SetCard(card);
	}

	/// <summary>
	/// Stores the stone and shows the stone panel; null hides the panel and returns.
	/// </summary>
	private void SetSpiritStone(SpiritStone stone)
	{
		this.StoneInfo = stone;
		if (stone == null)
		{
			m_StoneInfoObj.SetActive(false);
			return;
		}
		m_StoneInfoObj.SetActive(true);

		m_StoneItem.StoneInfo = stone;
	}

	/// <summary>
	/// Fills the card view; a null card clears CardInfo, sets the empty frame and hides the card
	/// panel, and otherwise the steps below run in order and SetManagerInfo may override some of
	/// them.
	/// </summary>
	private void SetCard(InvenCard card, bool bTransMarket = false)
	{
		CardInfo = card;
		if (card == null)
		{
			m_Frame.spriteName = "cardM_frame_nothing";
			m_CardInfoObj.SetActive(false);
			return;
		}
		m_CardInfoObj.SetActive(true);

		m_Frame.spriteName = Singleton<ResourceManager>.Instance.GetFriendElementFrameSprName(card.CharInfo.Ch_Element);
		m_LvTitleSpr.color = Singleton<ResourceManager>.Instance.GetElementColor(card.CharInfo.Ch_Element);
		m_CurLvLabel.font = Singleton<ResourceManager>.Instance.GetElementNumFont(card.CharInfo.Ch_Element);
		m_CurLvLabel.text = card.Lv.ToString();

		// 스페셜 카드는 문지기 강화 단계만큼 바로 보여주자.
		// NOTE: 특수 스페셜일 경우는... IsRecall 체크를 통해서 안보여주도록 변경 할 것.
		if (card.CharInfo.Ch_Sorttype_Enum == eChSortType.SPECIAL_CARD &&
			!card.CharInfo.IsRecallReward)
		{
			SetRarityStar(card.CharInfo.Ch_Value, 0);
		}
		else
		{
			SetRarityStar(card.TotalValue, card.CharInfo.GetCurEvolStep());
		}

		m_CardNameLabel.text = card.CharName;

		// card image (async)
		var imgName = Singleton<ResourceManager>.Instance.GetCardImageCSName(card);
		// The texture is disabled before the asset bundle load for the card image starts.
		m_CardImgTexture.enabled = false;
		SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(m_CardImgTexture.gameObject, imgName, typeof(UITexture));
		Singleton<ResourceManager>.Instance.AdjustPositionFriendListCardImg(m_CardImgTexture.transform, card);

		m_SprCardBg.spriteName = Singleton<ResourceManager>.Instance.GetCardFrameBackSpriteName(card.CharInfo.Ch_Element, card.CharInfo.Ch_Value);

		// The clover object is optional and shows when the count including the skin bonus is above
		// 0; its label shows CloverCnt, and a skin bonus such as 1 appears separately as +1 with
		// the flicker playing.
		if (m_CloverObj != null)
		{
			var cnt = CardInfo.CloverCntWithSkinInc;

			m_CloverObj.SetActive(cnt > 0);
			if (m_CloverObj.activeSelf)
			{
				m_CloverLabel.text = CardInfo.CloverCnt.ToString();

				// 슬롯의 경우 코드가 매우 더러운 문제가 있으므로 CloverCnt가 0 보다 클 때만 동작하도록 해두자.
				if (m_CloverBySkinLabel != null &&
					m_CloverFlicker != null)
				{
					var skinIncCnt = CardInfo.CloverCntIncBySkin;

					if (skinIncCnt > 0)
					{
						m_CloverBySkinLabel.text = string.Format("+{0}", (int)skinIncCnt);
						m_CloverFlicker.StartPlay();
					}
					else
					{
						m_CloverFlicker.Stop();
					}
				}
			}
		}

		// No ace skill gives empty name and description strings; the description uses the card's
		// level.
		var ace = card.AceSkill;
		m_AceEffName = (ace != null) ? SingletonBehaviour<DBManager>.Instance.GetText(ace.Sk_na_id_Symbol) : string.Empty;
		m_AceEffDesc = (ace != null) ? ace.GetDescStr(card.Lv, 1) : string.Empty;

		m_AceEffNameLabel.text = m_AceEffName;
		m_AceEffNameLabel.color = AceSkNameColor;

		// The manager view replaces the frame and ace texts only in market mode.
		if (card.CharInfo.Ch_Position.IsManager() && bTransMarket)
		{
			SetManagerInfo(CardInfo);
		}

		// The label needs a TweenAlpha; its ping-pong callback is rebound and the flag reset so
		// the first swap shows the description, then Play and Reset restart the tween.
		TweenAlpha tween = m_AceEffNameLabel.GetComponent<TweenAlpha>();
		tween.onPingPonged = this.OnPingPonged;
		m_PingPongFlag = false;
		tween.Play(true);
		tween.Reset();
	}

	/// <summary>
	/// Gives manager cards a neutral element colour and font, the manager frame and the manager
	/// card background.
	/// </summary>
	private void SetManagerInfo(InvenCard InvenCardInfo)
	{
		m_Frame.spriteName = Singleton<ResourceManager>.Instance.GetManagerElementFrameSprName();
		m_LvTitleSpr.color = Singleton<ResourceManager>.Instance.GetElementColor(eChElement.nothing);
		m_CurLvLabel.font = Singleton<ResourceManager>.Instance.GetElementNumFont(eChElement.nothing);

		m_SprCardBg.spriteName = Singleton<ResourceManager>.Instance.GetCardFrameBackSpriteName(InvenCardInfo.CharInfo.Ch_Element, InvenCardInfo.CharInfo.Ch_Value, true); ;

		if (InvenCardInfo.ActiveSkill != null)
		{
			// With an active skill, the label shows the localized position name behind an NGUI
			// colour tag, keyed by the lower-case position name, plus that skill's level-1
			// description.
			m_AceEffName = "[8ED002]" + SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_pos_" + InvenCardInfo.CharInfo.Ch_Position.ToString().ToLower());
			m_AceEffDesc = InvenCardInfo.ActiveSkill.GetDescStr(1, 1);
			m_AceEffNameLabel.text = m_AceEffName;
		}
	}

	/// <summary>
	/// Star children must be named by integer index because int.Parse reads the name; child i is
	/// active when i &lt; cnt.
	/// </summary>
	private void SetRarityStar(int cnt, int evolStep)
	{
		if (m_WidthPerStar == 0f)
		{
			// With a cellWidth of 20, m_WidthPerStar is -10.
			m_WidthPerStar = -m_RarityStarObj.GetComponent<UIGrid>().cellWidth / 2f;
		}

		//  별의 생김새 등 (전진정보) 끌어서 변경 가능하도록.
		string spp = Singleton<ResourceManager>.Instance.GetFullSizeCardStarSprName(evolStep);

		Transform tr = m_RarityStarObj.transform;
		for (int q = 0; q < tr.childCount; q++)
		{
			Transform tChild = tr.GetChild(q);

			int starIndex = int.Parse(tChild.name);

			// 진단계보다 적으면 활성화하자.
			bool IsActive = (starIndex < cnt);
			tChild.gameObject.SetActive(IsActive);
			if (IsActive)
			{
				tChild.Find("Bg").GetComponent<UISprite>().spriteName = spp;
			}
		}

		// 별의 배치 (전진단계에 따라 배치를 바귀도록 한다.)
		if (cnt > 0)
		{
			Vector3 v = tr.localPosition;
			// With cnt 3 and m_WidthPerStar -10, x becomes -20, shifting the grid left by half a
			// cell per extra star; cnt 0 leaves the position alone.
			v.x = m_WidthPerStar * (cnt - 1);
			tr.localPosition = v;
		}
	}

	/// <summary>
	/// A friend row outside SELECTION requests the profile by SID, and a profile row opens the
	/// long-press popup.
	/// </summary>
	void FriendClick()
	{
		if (this.FriendInfo != null && m_ListPanel.CurState != FriendListPanel.FriendListState.SELECTION)
		{
			CS_Profile request = new CS_Profile();
			request.target_sid = this.FriendInfo.SID;
			SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(request, false); 
		}
		else if (this.FriendInfo == null)
		{
			FriendLongPress();
		}
		else if (MenuMain.instance != null && m_ListPanel.CurState == FriendListPanel.FriendListState.SELECTION)
		{
			MenuMain.instance.CurGameList.FriendClick(this);
		}
		else if (this.FriendInfo != null && this.FriendInfo.CardInfo != null && PopupPanelManager.Instance != null)
		{
			// 재플레이 선택 팝업에서의 친구 선택과 일치하는지 검사. (즉 재플레이 선택중에 그냥 선택하면 이쪽으로.)
			var panel = BattleSceneManager.Instance.GetComponent<BattleState_PlayAgain>();
			if (panel != null)
			{
				panel.FriendItemClick(this);
			}
			else
			{
				// 그냥 정보 팝업에서의 친구 선택. (정보만 보여준다.)
				PopupPanelManager.Instance.CardInfoPopupObject.Open(this.FriendInfo.CardInfo, false, true);
			}
		}
		else
		{
			FriendLongPress();
		}
	}

	/// <summary>
	/// Does nothing during the NORMAL tutorial; otherwise it opens the popup for the first content
	/// found, checked in the order card, stone, club item.
	/// </summary>
	void FriendLongPress()
	{
		if (SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL))
		{
			return;
		}

		if (CardInfo != null)
		{
			// Without PopupPanelManager the popup uses CardInfo, with a flag that is true for
			// non-friend rows; with it, the popup shows the friend's card.
			if (PopupPanelManager.Instance == null)
				MsgBoxManager.Instance.CardInfoPopup.Open(
					CardInfo, false, true, null,
					this.FriendInfo == null, false, false, false, true);
			else
				PopupPanelManager.Instance.CardInfoPopupObject.Open(this.FriendInfo.CardInfo, false, true);
		}
		else if (StoneInfo != null)
		{
			// The stone popup opens only when the transfer market panel exists.
			if (MenuMain.instance != null && MenuMain.instance.TransferMarketPanel != null)
			{
				MenuMain.instance.TransferMarketPanel.m_StonePopup.OpenStoneInfo(StoneInfo);
			}
		}
		else if (m_ClubScoutItemInfo != null && m_ClubScoutItemInfo.IsClubItem)
		{
			if (ClubMainPanel.Instance != null)
			{
				eClubWarItemCType type = m_ClubScoutItemInfo.ClubItemType.ToCType();
				ClubWarItem itemDB = SingletonBehaviour<DBManager>.Instance.GetClubWarItem((int)m_ClubScoutItemInfo.ClubItemType);
				// SUITUP opens the upgrade stone view, other suit types open their suit entry from
				// the DB, and all remaining items open a generic item box with icon, texts and the
				// owned count.
				if (type == eClubWarItemCType.SUIT)
				{
					if (m_ClubScoutItemInfo.ClubItemType == eClubWarItemType.SUITUP)
					{
						ClubMainPanel.Instance.CreateMsgBoxClubItemUse().OpenSuitUpgradeStone(0, true);
					}
					else
					{
						ClubMainPanel.Instance.CreateMsgBoxClubItemUse().OpenSuit(SingletonBehaviour<DBManager>.Instance.GetClubWarSuit((int)m_ClubScoutItemInfo.ClubItemType), null, false, true);
					}
				}
				else
				{
					ClubMainPanel.Instance.CreateMsgBoxClubItemUse().OpenItem(
						type == eClubWarItemCType.MASTER, ClubItemInventory.GetSpriteName(m_ClubScoutItemInfo.ClubItemType),
						ClubWarItemPopup.GetTypeTextID(itemDB.ClubWar_Item_Type), itemDB.ClubWar_Item_Text,
						ClubWarItemPopup.GetTypeContentID(m_ClubScoutItemInfo.ClubItemType),
						Singleton<ClubItemInventory>.Instance.GetClubItemCnt(m_ClubScoutItemInfo.ClubItemType)
					);
				}
			}
		}
	}

	void OnClickAcceptBtn()
	{
		SendReqResponseMsg(true);
	}

	void OnClickRejectBtn()
	{
		SendReqResponseMsg(false);
	}

	/// <summary>
	/// Accepting is refused when the friend count has reached the maximum, with a notice only when
	/// MenuMain exists; rejecting is always sent.
	/// </summary>
	void SendReqResponseMsg(bool bAccept)
	{
		int curFriendCnt = Singleton<FriendListManager>.Instance.GetFriendCnt();	// 현재 친구수
		int maxFriendCnt = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxFriend; //최대 친구수

		if (bAccept && curFriendCnt >= maxFriendCnt)
		{
			if (MenuMain.instance != null)
				MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_friend_friend", "ui_friend_full_error");

			return;
		}

		CS_FriendResponse request = new CS_FriendResponse();
		request.target_account_sid = this.FriendInfo.SID;
		request.agree_ck = (byte)(bAccept ? 1 : 2);		// 1; 수락, 2; 거절

		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(request, false);
	}

	/// <summary>
	/// The delete request is sent only after the yes/no box confirms.
	/// </summary>
	void OnClickDeleteBtn()
	{
		MsgBoxManager.Instance.MsgBoxYN.Open(OnConfirmDelete, "ui_friend_cancel", "ui_friend_cancel_really");
	}

	void OnConfirmDelete()
	{
		CS_FriendDelete request = new CS_FriendDelete();
		request.delete_friend_sid = this.FriendInfo.SID;
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(request, false);
	}

	/// <summary>
	/// Blocked during the TRIGGER tutorial; when the limit box's Open returns true the purchase
	/// stops, using the stone limit for stones and the lodge limit otherwise.
	/// </summary>
	void OnClickBuyBtn()
	{
		if (SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.TRIGGER))
		{
			return;		// 튜토리얼 시 팝업 안

		}

		if (StoneInfo == null)
		{
			if(MsgBoxManager.Instance.MsgBoxLodgeLimitOver.Open())
			{
				return;
			}
		}
		else
		{
			if(MsgBoxManager.Instance.MsgBoxSpiritStoneLimitOver.Open())
			{
				return;
			}
		}

		OnBuy(OnConfirmBuy);
	}

	/// <summary>
	/// The server identifies the purchase by the slot Index alone.
	/// </summary>
	void OnConfirmBuy()
	{
		CS_TransferBuy request = new CS_TransferBuy();
		request.index = this.Index;
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(request, false);
	}

	void OnClickEventBuyBtn()
	{
		if(MsgBoxManager.Instance.MsgBoxLodgeLimitOver.Open())
		{
			return;
		}

		OnBuy(OnConfirmEventBuy);
	}

	/// <summary>
	/// Stone slots switch both title and content keys to the stone versions.
	/// </summary>
	void OnBuy(Action onConfirmFunc)
	{

		string title = "ui_transfer_player_recruit_title";
		string content = "ui_transfer_player_recruit";
		if (StoneInfo != null)
		{
			title = "ui_transfer_stone_recruit_title";
			content = "ui_transfer_stone_recruit";
		}
		MsgBoxManager.Instance.MsgBoxYN.Open(onConfirmFunc, title, content);
	}

	void OnConfirmEventBuy()
	{
		CS_BuyEventScout request = new CS_BuyEventScout();
		request.slot = this.Index;

		// Uses the sponsor of mission index 1, or 0 when there is none.
		var sMission = Singleton<SponsorManager>.Instance.GetSMissionIndex(1);

		request.sponsor_id = sMission == null ? 0 : sMission.Value.sponsor_id;
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(request, false);
	}

	void OnClickEvent2BuyBtn()
	{
		if(MsgBoxManager.Instance.MsgBoxLodgeLimitOver.Open())
		{
			return;
		}

		MsgBoxManager.Instance.MsgBoxYN.Open(OnConfirmEvent2Buy, "ui_event_scout_buy_popup_title", "ui_event_scout_buy_popup_content");
	}

	void OnConfirmEvent2Buy()
	{
		CS_BuyEventScout2 request = new CS_BuyEventScout2();
		request.slot = this.Index;
		// Sends the current event mileage season with the slot.
		request.season_id = SingletonBehaviour<PlayerAssetManager>.Instance.EventMileageSeasonID;
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(request, false);
	}

	void OnClickClubBuyBtn()
	{
		// 마스터는 가입 클럽장만
		if (m_ClubScoutItemInfo.Master && !Singleton<ClubManager>.Instance.IsClubLeader())
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_clubwar_item_buy_not_master_fail_title", "ui_clubwar_item_buy_not_master_fail_content");
			return;
		}

		if (MsgBoxManager.Instance.MsgBoxLodgeLimitOver.Open())
		{
			return;
		}

		MsgBoxManager.Instance.MsgBoxYN.Open(OnConfirmClubItemBuy, "ui_event_scout_buy_popup_title", "ui_event_scout_buy_popup_content");
	}

	void OnConfirmClubItemBuy()
	{
		CS_ClubScout_Buy request = new CS_ClubScout_Buy();
		request.master = m_ClubScoutItemInfo.Master;
		request.index = this.Index;
		request.club_sid = Singleton<ClubManager>.Instance.MyClub.Club.club_sid;
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(request, false);
	}

	void OnClickOpenSlotBtn()
	{
		MsgBoxManager.Instance.MsgBoxYN.Open(OnConfirmOpenSlot, "ui_transfer_add_slot_title", "ui_transfer_add_slot");
	}

	/// <summary>
	/// The slot-plus request carries no fields.
	/// </summary>
	void OnConfirmOpenSlot()
	{
		CS_TransferSlotPlus request = new CS_TransferSlotPlus();
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(request, false);
	}

	void OnClickWriteMailSelectBtn()
	{
        MsgBoxManager.Instance.MsgBoxWriteMail.Open(this.FriendInfo);
	}

	void OnClickReqFriendBtn()
	{
		CS_FriendRequest request = new CS_FriendRequest();
		request.target_account_sid = this.FriendInfo.SID;
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(request, false);
	}

	/// <summary>
	/// Called at each ping-pong end: the name phase lasts 1 second and the description phase 2
	/// seconds, and the flag flips each time.
	/// </summary>
	void OnPingPonged(UITweener tween)
	{
		if (m_PingPongFlag)
		{
			m_AceEffNameLabel.text = m_AceEffName;
			m_AceEffNameLabel.color = AceSkNameColor;
			m_AceEffNameLabel.transform.localScale = AceSkNameScale;
			tween.duration = 1f;
		}
		else
		{
			m_AceEffNameLabel.text = m_AceEffDesc;
			m_AceEffNameLabel.color = AceSkDescColor;
			m_AceEffNameLabel.transform.localScale = AceSkDescScale;
			tween.duration = 2f;
		}
		m_PingPongFlag = !m_PingPongFlag;
	}

	/// <summary>
	/// Offers half of the remaining hours, rounded up twice: 5.2 hours gives ceil 6, then 3; 4
	/// hours gives 2; 0.5 hours gives 1.
	/// </summary>
	void OnClickHoldBtn()
	{
		if (m_EndTime == null)
			return;

		var remainTime = (m_EndTime.Value - DateTime.Now);

		Debug.Log(remainTime);
		Debug.Log(remainTime.TotalHours);

		int minHour = (int)Math.Ceiling(Math.Ceiling(remainTime.TotalHours) / 2);
		MsgBoxManager.Instance.MsgBoxYN_TransferHold.OpenTransferHold(Index + 1, minHour);
	}

	void OnClickUnHoldBtn()
	{
		// Passing 0 and 0 opens the same popup for releasing a hold.
		MsgBoxManager.Instance.MsgBoxYN_TransferHold.OpenTransferHold(0, 0);
	}

	/// <summary>
	/// count is an amount or an id depending on type: an amount for GOLD, CASH, ST, GP, BP and
	/// TICKET, a text key suffix for the boxes, and a DB id for EVENTBOX and BUFF.
	/// </summary>
	private void SetEtcItemDesc(eRewardType itemType, int count)
	{
		string typeName = itemType.ToString();
		string text = null;
		string subText = null;
		string countText = UIUtil.ConvertToNumStrWithComma(count);

		// The etc panel is activated even for types not handled below, which leave text null and
		// change nothing else.
		m_EtcItemInfo.SetActive(true);

		switch (itemType)
		{
			case eRewardType.GOLD: text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("dailyevent_reward_Gold"), countText); subText = countText; break;
			case eRewardType.CASH: text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("dailyevent_reward_CRY"), countText); subText = countText; break;
			case eRewardType.CARDBOX: 
				text = SingletonBehaviour<DBManager>.Instance.GetText(string.Format("box_name_character_{0}", count));
				break;
			case eRewardType.ITEMBOX: 
				text = SingletonBehaviour<DBManager>.Instance.GetText(string.Format("box_name_item_{0}", count));
				break;

			case eRewardType.EVENTBOX:
				EventBox info = SingletonBehaviour<DBManager>.Instance.GetEventBoxInfo(count);
				text = SingletonBehaviour<DBManager>.Instance.GetText(info.Eb_Name);

				// The event box icon is taken from the thumbnail atlas and resized to its sprite.
				var img = m_TypeParent.Find(typeName).Find("Img").GetComponent<UISprite>();
				img.atlas = SingletonBehaviour<ThumbnailAtlasManager>.Instance.GetEventBoxIconAtlas();
				img.spriteName = info.Eb_Icon;
				img.MakePixelPerfect();
				break;

			case eRewardType.ST: text = string.Format("ST{0}", countText); subText = countText; break;
			case eRewardType.GP: text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("dailyevent_reward_GP"), countText); subText = countText; break;
			case eRewardType.BP: text = string.Format("BP{0}", countText); subText = countText; break;
			case eRewardType.TICKET:
				text = string.Format("{0} x{1}",
					SingletonBehaviour<DBManager>.Instance.GetText("ui_crystal_daily_ticket"), count);
				break;

			case eRewardType.BUFF:
				BuffItem buffInfo = SingletonBehaviour<DBManager>.Instance.GetBuffItem(count);

				// buff_type 1 selects the EXP child and text, any other value the GOLD ones, e.g.
				// BUFFEXP.
				if (buffInfo.buff_type == 1)
				{
					typeName += "EXP"; 
					text = SingletonBehaviour<DBManager>.Instance.GetText("ui_cashshop_vipstore_eboost");
				}
				else
				{
					typeName += "GOLD"; 
					text = SingletonBehaviour<DBManager>.Instance.GetText("ui_cashshop_vipstore_gboost");
				}

				// 하루 미만 - 표시 안함
				if ((buffInfo.buff_time / 24) > 1)
				{
					text = string.Format("{0} x{1}", text, (buffInfo.buff_time / 24f));
				}
				break;
		}

		// Hides every type child, then shows the one named typeName; the sub description falls
		// back to the main text when none was set.
		if (text != null)
		{
			for (int q = 0; q < m_TypeParent.childCount; q++)
			{
				m_TypeParent.GetChild(q).gameObject.SetActive(false);
			}
			m_TypeParent.Find(typeName).gameObject.SetActive(true);

			m_EtcDesc.text = text;

			if (subText == null)
			{
				subText = text;
			}
			m_EtcSubDesc.text = subText;
		}
	}

	/// <summary>
	/// Fills the skin view; a null card clears CardInfo, sets the empty frame and hides the skin
	/// panel, and the card panel is left to the caller to hide.
	/// </summary>
	private void SetSkin(CharacterSkin skinInfo, InvenCard card)
	{
		CardInfo = card;
		if (card == null)
		{
			m_Frame.spriteName = "cardM_frame_nothing";
			m_SkinInfoObj.SetActive(false);
			return;
		}

		m_SkinNameLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(skinInfo.skinName_id_Symbol);
		// The name colours follow the base character's element.
		m_SkinNameLabel.effectColor = Singleton<ResourceManager>.Instance.GetMatchTextEffColor(card.CharInfo.Ch_Element);
		m_SkinNameLabel.color = Singleton<ResourceManager>.Instance.GetMatchTextColor(card.CharInfo.Ch_Element);

		m_SkinStatNoticeLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_skin_addstat"), skinInfo.Ch_status);
		m_SkinCloverNoticeLabel.text = skinInfo.GetLuckStr();
		m_SkinInfoObj.SetActive(true);

		m_Frame.spriteName = Singleton<ResourceManager>.Instance.GetFriendElementFrameSprName(card.CharInfo.Ch_Element);

		// card image (async)
		var imgName = Singleton<ResourceManager>.Instance.GetCardImageCSName(card);
		m_SkinCardImgTexture.enabled = false;
		SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(m_SkinCardImgTexture.gameObject, imgName, typeof(UITexture));
		Singleton<ResourceManager>.Instance.AdjustPositionFriendListCardImg(m_SkinCardImgTexture.transform, card);

		// card bg
		m_SkinSprCardBg.spriteName = Singleton<ResourceManager>.Instance.GetCardFrameBackSpriteName(card.CharInfo.Ch_Element, card.CharInfo.Ch_Value);
	}
}
