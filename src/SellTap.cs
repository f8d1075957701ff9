/*
 * Manages a sell tab: tapping cards in a shared card list copies them into a fixed row of
 * selection slots, keeps a running total of the gold and GP the sale would give, and shows a
 * notice bar while nothing is selected. Selections are packed from slot 0 with no gaps, so
 * m_CurIdx is always the next free slot and each slot's SelectNum is its 1-based position. Selling
 * sums up the risky cards into one confirmation message, sends the handles to the server, and
 * OnRecvSell then plays the reward display and resets everything. Enabling and disabling the tab
 * sets the list handler and restores the default gold display.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SellTap : MonoBehaviour
{
	/// <summary>
	/// Shared card list; its content clicks are routed to OnClickListContent while this tab is
	/// enabled.
	/// </summary>
	public CardListUI m_CardListUI = null;
	public GameObject m_NoticeBarObj = null;
	public UIButton m_SellBtn = null;
	public UIButton m_ClearBtn = null;
	public UILabel m_ExpectedGoldLabel = null;
	public UILabel m_ExpectedGpLabel = null;
	/// <summary>
	/// Selection slots, filled in order from index 0; the list's Count is the most cards one sale
	/// can hold.
	/// </summary>
	public List<CardListUIContentCopy> m_ContentList;        // Copy UI List

	public GetGoldGpDisplayBehaviour m_GetGoldGpDisplay = null;
	public GameObject m_DefaultGoldDisplayObj = null;
	public UIButtonMessage m_ScreenCoverBtnMsg = null;
	public UILabel m_NoticeBarLabel = null;
	public UILabel m_SellBtnLabel = null;
	public UILabel m_ClearBtnLabel = null;

	// Instance
	static public SellTap Instance { get; private set; }
	// 판매 가격 정보
	public int ExpectedGold
	{
		get
		{
			return this.m_ExpectedGold;
		}
		set
		{
			this.m_ExpectedGold = value;
			this.m_ExpectedGoldLabel.text = UIUtil.ConvertToNumStrWithComma(value);
		}
	}

	public int ExpectedGp
	{
		get
		{
			return this.m_ExpectedGp;
		}
		set
		{
			this.m_ExpectedGp = value;
			this.m_ExpectedGpLabel.text = UIUtil.ConvertToNumStrWithComma(value);
		}
	}

	/// <summary>
	/// Index of the next empty slot; it equals the number of selected cards.
	/// </summary>
	private int m_CurIdx = 0;
	private int m_ExpectedGold = 0;
	private int m_ExpectedGp = 0;

	void OnDestroy()
	{
		SellTap.Instance = null;
	}

	void OnEnable()
	{
		// リスト表示設定（リストのコンテンツ押下時のイベント・選択のトグル処理）
		this.m_CardListUI.OnClickContentFunc = this.OnClickListContent;
		this.Clear(true);
		this.m_DefaultGoldDisplayObj.SetActive(false);
		this.m_CardListUI.CheckUsingAtFormationAndFavorite(true, null, true);
		this.m_CardListUI.InitFilter();
	}

	public void OnRefreshFavorite()
	{
		// Remove Favorite Item
		for (int i = 0; i < this.m_ContentList.Count; i++)
		{
			InvenCard invenInfo = this.m_ContentList[i].CardInfo;

			if (invenInfo == null)
				break;

			if (invenInfo.Favorite == 1)
			{
				this.Remove(i);
				break;
			}
		}

		this.m_CardListUI.CheckSelectedAndFavorite();
	}

	// Use this for initialization
	void Start()
	{
		Instance = this;
		this.m_NoticeBarLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_guide_sell");
		this.m_SellBtnLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_menu_sell");
		this.m_ClearBtnLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_sell_unselect");
	}

	void OnDisable()
	{
		this.Clear(true);
		this.m_GetGoldGpDisplay.Stop();
		this.ScreenCoverOff();
		this.m_DefaultGoldDisplayObj.SetActive(true);
		this.m_CardListUI.UncheckAll();
	}

	// 판매 리스트 초기화
	void Clear(bool isInit = false)
	{
		foreach (var elem in this.m_ContentList)
		{
			elem.Clear(true);
		}

		this.m_CurIdx = 0;
		this.SetNoticeBarMode(true, isInit);
		this.ExpectedGold = 0;
		this.ExpectedGp = 0;
	}

	// リスト表示のカードのコンテンツ押下ボタン
	void OnClickListContent(CardListUIContent listContent)
	{
		// 装備中は追加できない
		if (listContent.IsUsed && listContent.SelectNum == 0)
			return;

		if (listContent.SelectNum != 0)
		{
			// SelectNum is 1-based, so it is turned back into a slot index here.
			this.Remove(listContent.SelectNum - 1);
		}
		else
		{
			this.PutIn(listContent);
		}
	}

	// リストのユニットの登録
	void PutIn(CardListUIContent listContent)
	{
		// エースカードは選択出来ない
		if (listContent.CardInfo.CharInfo.IsMainCharacter)
		{
			MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_ch_menu_sell_hero_title", "ui_ch_menu_sell_hero");
			return;
		}
		// 潜在覚醒スロットが起動中は処分できない
		if (Singleton<SpiritStoneInventory>.Instance.OptRefershSpiritStone != null && listContent.CardInfo.HasSpiritStone)
		{
			foreach (var handle in listContent.CardInfo.SpiritStoneHandles)
			{
				if (handle == Singleton<SpiritStoneInventory>.Instance.OptRefershSpiritStone.Handle)
				{
					MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_ch_menu_sell", "ui_item_enchant_option_refresh_exception3");
					return;
				}
			}
		}

		if (this.m_CurIdx < this.m_ContentList.Count)
		{
			CardListUIContentCopy tContent = this.m_ContentList[this.m_CurIdx++];
			tContent.Copy(listContent.CardInfo);
			// Set after the increment, so the card placed in slot 0 gets SelectNum 1.
			tContent.SelectNum = this.m_CurIdx;
			this.SetNoticeBarMode(false);

			// 売却金額価格更新
			long tPrice = NumValCalculator.CalcGoldPrice(listContent.CardInfo.Lv, listContent.CardInfo.CharInfo, listContent.CardInfo.TotalValue, true);
			this.ExpectedGold += (int)tPrice;

			// 売却GP更新
			this.ExpectedGp += NumValCalculator.CalcGpPrice(listContent.CardInfo.CharInfo);
		}
	}

	// リストのユニットのリムーブ
	void Remove(int idx)
	{
		// A slot whose SelectNum is 0 reaches here as -1, and the call does nothing.
		if (idx < 0)
			return;

		var tContent = this.m_ContentList[idx];

		if (tContent.CardInfo == null)
			return;

		// 売却金額逆算更新
		var tPrice = NumValCalculator.CalcGoldPrice(tContent.CardInfo.Lv, tContent.CardInfo.CharInfo, tContent.CardInfo.TotalValue, true);
		this.ExpectedGold -= (int)tPrice;

		// 売却GP逆算更新
		this.ExpectedGp -= NumValCalculator.CalcGpPrice(tContent.CardInfo.CharInfo);

		tContent.Clear(true);

		for (int i = idx; i < this.m_ContentList.Count; i++)
		{
			if ((i + 1) >= this.m_ContentList.Count || this.m_ContentList[i + 1].CardInfo == null)
			{
				this.m_CurIdx = i;

				// Only reached when the removed card was the last one left, so the list is now
				// empty.
				if (i == 0)
					this.SetNoticeBarMode(true);

				break;
			}
			else
			{
				this.m_ContentList[i].Copy(this.m_ContentList[i + 1].CardInfo);
				this.m_ContentList[i].SelectNum = i + 1;
				this.m_ContentList[i + 1].Clear(false);
			}
		}
	}

	void OnClickMatContent(GameObject cotentObj)
	{
		// Tapping a selection slot removes it in the same way as tapping the card in the list
		// again.
		CardListUIContentCopy tContent = cotentObj.GetComponent<CardListUIContentCopy>();
		this.Remove(tContent.SelectNum - 1);
	}

	/// <summary>
	/// flag true means the list is empty: the notice bar is shown and the sell and clear buttons
	/// are disabled.
	/// </summary>
	void SetNoticeBarMode(bool flag, bool isInit=false)
	{
		this.m_NoticeBarObj.SetActive(flag);
		this.m_SellBtn.SetEnableWithLabel(!flag, isInit);
		this.m_ClearBtn.SetEnableWithLabel(!flag, isInit);
	}

	// 売却ボタンがクリックされた
	void OnClickSellBtn()
	{
		bool isNeedConfirmHero = false;
		bool isNeedConfirmFavorite = false;
		bool isNeedConfirmManager = false;
		bool isNeedConfirmHaveSpiritStone = false;
		bool isNeedConfirmSuit = false;
		// Each card raises at most one flag, checked in this order: recall reward, manager, suit,
		// then spirit stone or Ch_Value of 4 or more. A card holding the spirit stone being
		// refreshed stops the whole sale with a notice.
		foreach (var elem in this.m_ContentList)
		{
			if (elem.CardInfo != null)
			{
                if (elem.CardInfo.CharInfo.IsRecallReward)
				{
                    isNeedConfirmHero = true;
				}
				else if (eChPositionExt.IsManager(elem.CardInfo.CharInfo.Ch_Position))
				{
					isNeedConfirmManager = true;
				}
				else if (elem.CardInfo.SuitID != 0)
				{
					isNeedConfirmSuit = true;
				}
				else
				{
					// 潜在覚醒スロットが起動中は処分できない
					if (Singleton<SpiritStoneInventory>.Instance.OptRefershSpiritStone != null && elem.CardInfo.HasSpiritStone)
					{
						foreach (var handle in elem.CardInfo.SpiritStoneHandles)
						{
							if (handle == Singleton<SpiritStoneInventory>.Instance.OptRefershSpiritStone.Handle)
							{
								MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_ch_menu_sell", "ui_item_enchant_option_refresh_exception3");
								return;
							}
						}
					}

					// 魔装石を持っていたら確認を出す
					if (elem.CardInfo.HasSpiritStone && !isNeedConfirmHaveSpiritStone)
					{
						isNeedConfirmHaveSpiritStone = true;
					}
					else if (elem.CardInfo.CharInfo.Ch_Value >= 4)
					{
						isNeedConfirmFavorite = true;
					}
				}
			}
		}

		if (isNeedConfirmHero || isNeedConfirmFavorite || isNeedConfirmManager || isNeedConfirmHaveSpiritStone || isNeedConfirmSuit)
		{
			// Recall reward takes first place, then suit, then the combined flags. Example:
			// favorite and manager cards together give "ui_guide_player_manager_sell_error".
			string bodyKey = string.Empty;
			if (isNeedConfirmHero)
			{
				bodyKey = "ui_ch_recall_sell_shyoshyo";
			}
			else if (isNeedConfirmSuit)
			{
			    bodyKey = "ui_clubwar_suit_sell_content";
			}
			else
			{
				if (isNeedConfirmFavorite && isNeedConfirmManager && isNeedConfirmHaveSpiritStone)
				{
					bodyKey = "ui_guide_item_player_manager_sell_error";
				}
				else if (isNeedConfirmFavorite && isNeedConfirmManager)
				{
					bodyKey = "ui_guide_player_manager_sell_error";
				}
				else if (isNeedConfirmFavorite && isNeedConfirmHaveSpiritStone)
				{
					bodyKey = "ui_guide_item_player_sell_error";
				}
				else if (isNeedConfirmManager && isNeedConfirmHaveSpiritStone)
				{
					bodyKey = "ui_guide_item_manager_sell_error";
				}
				else if (isNeedConfirmFavorite)
				{
					bodyKey = "ui_guide_sell_error";
				}
				else if (isNeedConfirmManager)
				{
					bodyKey = "ui_guide_manager_sell_error";
				}
				else if (isNeedConfirmHaveSpiritStone)
				{
					bodyKey = "ui_guide_item_sell_error";
				}
			}

			// ConfirmSell is passed as the callback, so the request is only sent from the dialog.
			MsgBoxManager.Instance.MsgBoxYN.Open(this.ConfirmSell, "ui_ch_menu_sell", bodyKey);
		}
		else
		{
			this.ConfirmSell();
		}
	}

	void ConfirmSell()
	{
		CS_SellCard tSellCardMsg = new CS_SellCard();

		// Handles are packed in slot order, skipping empty slots.
		int i = 0;
		foreach (var elem in this.m_ContentList)
		{
			if (elem.CardInfo != null)
			{
				tSellCardMsg.sell_card_handle[i++] = elem.CardInfo.Handle;
			}
		}

		NetworkManager.Instance.ReqSendMsg(tSellCardMsg);
	}

	// 売却ボタンが押されて返答を受信したとき
	public void OnRecvSell()
	{
		// Must run before Clear, which sets both totals to zero.
		this.StartGetGoldGpDisplay(this.ExpectedGold, this.ExpectedGp);
		this.Clear();
		this.m_CardListUI.LoadFromInven(false);
		this.m_CardListUI.CheckUsingAtFormationAndFavorite(true, null, false);
		Singleton<MissionRewardManager>.Instance.ShowMissionRewardPopup();
	}

	void OnClickClearBtn()
	{
		this.Clear();
	}

	// 판매 완료후 증가한 골드,GP를 화면에 표시하는 오브젝트 활성화
	void StartGetGoldGpDisplay(int gold, int gp)
	{
		// UIButtonMessage calls the method by name on this object, so the string must match a
		// method in this class.
		this.SetScreenCoverClickFunc("OnClickGetGoldGpDisplay");
		// ScreenCoverOff is passed as the close callback, so the cover is removed when the display
		// closes.
		this.m_GetGoldGpDisplay.Open(gold, gp, this.ScreenCoverOff);
	}

	// 스크린 커버찍고 버튼 기능 설정
	void SetScreenCoverClickFunc(string funcName)
	{
		this.m_ScreenCoverBtnMsg.gameObject.SetActive(true);
		this.m_ScreenCoverBtnMsg.enabled = true;
		this.m_ScreenCoverBtnMsg.target = this.gameObject;
		this.m_ScreenCoverBtnMsg.functionName = funcName;
	}

	// 스크린 커버 이넘이 풀리고 버튼 기능 제거
	void ScreenCoverOff()
	{
		this.m_ScreenCoverBtnMsg.target = null;
		this.m_ScreenCoverBtnMsg.functionName = null;
		this.m_ScreenCoverBtnMsg.enabled = false;
		this.m_ScreenCoverBtnMsg.gameObject.SetActive(false);
	}

	// 스크린 커버를 클릭했을시
	void OnClickGetGoldGpDisplay()
	{
		this.m_GetGoldGpDisplay.OnClick();
	}
}
