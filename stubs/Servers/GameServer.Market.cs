// The servers' stand-in's transfer market and event scout (see GameServer.cs, GameServer.Shop.cs): each
// account's market list of the week's season (the shipped StEvents row of the week), drawn from the
// shipped Transfers rows and bought with GP at their prices; the event scout sells Transfers cards for
// boss points. Crystal prices are the ones the client shows (TransferMarketPanel, MenuFriendListItem).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Servers
{
	/// <summary>What the transfer market and the event scout keep of an account.</summary>
	public partial class User
	{
		/// <summary>The week the market list is of (-1: none yet), the unlocked slots, each slot's Transfers
		/// row (0: bought), the held slot (1-based, 0: none), the free reloads and when the next comes back.</summary>
		public int MarketWeek = -1;
		public byte MarketSlots = TransferMarketPanel.DefaultSlotCnt;
		public readonly int[] MarketList = new int[10];
		public byte MarketHold;
		public int MarketFreeReloads = MarketFreeReloadMax;
		public DateTime MarketReloadTime;
		/// <summary>The cards bought from the event scout this week, by slot (its currency is the boss mileage,
		/// BossMileage, won in boss matches).</summary>
		public int EventScoutWeek = -1;
		public readonly int[] EventScoutBought = new int[10];

		/// <summary>Free reloads at most, one back every two hours (as TransferMarketRefresh counts them).</summary>
		public const int MarketFreeReloadMax = 3;
		public static readonly TimeSpan MarketReloadCharge = TimeSpan.FromHours(2);
	}

	public partial class GameServer
	{
		static readonly DateTime s_MarketEpoch = new DateTime(2000, 1, 3);

		// The weekly season: its number, and the end of this week (of this fortnight for the manager).
		static int MarketWeek() { return (int)((DateTime.Now - s_MarketEpoch).TotalDays / 7); }
		static DateTime MarketSeasonEnd(int weeks) { return s_MarketEpoch.AddDays(7 * weeks * ((MarketWeek() / weeks) + 1)); }

		/// <summary>The StEvents row of this week's season.</summary>
		StEvent MarketSeason()
		{
			List<StEvent> rows = Table<StEvent>("StEvents");
			return rows[MarketWeek() % rows.Count];
		}

		/// <summary>A new list for each unlocked slot but the held one: the shipped Transfers rows in random picks.</summary>
		void MarketDraw(User user)
		{
			List<Transfer> rows = Table<Transfer>("Transfers");
			for (int i = 0; i < user.MarketList.Length; i++)
				if (i + 1 != user.MarketHold)
					user.MarketList[i] = i < user.MarketSlots ? rows[s_ShopRandom.Next(rows.Count)].Trans_ID : 0;
		}

		// A new season draws a new list and ends the hold; free reloads come back with time.
		void MarketUpdate(User user)
		{
			if (user.MarketWeek != MarketWeek())
			{
				user.MarketWeek = MarketWeek();
				user.MarketHold = 0;
				MarketDraw(user);
			}
			while (user.MarketFreeReloads < User.MarketFreeReloadMax && DateTime.Now >= user.MarketReloadTime)
			{
				user.MarketFreeReloads++;
				user.MarketReloadTime += User.MarketReloadCharge;
			}
		}

		void MarketSendUpdate(Link link)
		{
			User user = link.User;
			MarketUpdate(user);
			Send(link, MSG_COMMAND.SC_TRANSFER_UPDATE, new SC_TransferUpdate
			{
				season = MarketSeason().ST_id,
				remain_second = SecondsUntil(MarketSeasonEnd(1)),
				manager_remain_second = SecondsUntil(MarketSeasonEnd(2)),
				slot = user.MarketSlots,
				hold_slot = user.MarketHold,
				transfer_id = (int[])user.MarketList.Clone(),
				reload_free = user.MarketFreeReloads,
				reload_remain_next_refill_time = user.MarketFreeReloads < User.MarketFreeReloadMax ? (int)Math.Max(0, (user.MarketReloadTime - DateTime.Now).TotalMilliseconds) : 0,
			});
		}

		[Answers(MSG_COMMAND.CS_TRANSFER_MARKET)]
		void TransferMarket(Link link, CS_TransferMarket req)
		{
			Send(link, MSG_COMMAND.SC_TRANSFER_MARKET, new SC_TransferMarket());
			MarketSendUpdate(link);
		}

		// A new list: a free reload while there is one, else the Propertys transfer_reload_price crystals.
		// 1: not enough crystals, 2: a free reload asked for with none left.
		[Answers(MSG_COMMAND.CS_TRANSFER_RELOAD)]
		void TransferReload(Link link, CS_TransferReload req)
		{
			User user = link.User;
			MarketUpdate(user);
			int price = ShopProperty("transfer_reload_price", 0);
			byte result = 0;
			if (req.usetype == (int)eTransferMarketReloadType.RELOAD_TYPE_FREE)
			{
				if (user.MarketFreeReloads <= 0) result = 2;
				else
				{
					if (user.MarketFreeReloads-- == User.MarketFreeReloadMax) user.MarketReloadTime = DateTime.Now + User.MarketReloadCharge;
				}
			}
			else if (price <= 0 || user.Account.iStone < price) result = (byte)TransferReloadAck.COST_NOT_ENOUGH;
			else
			{
				user.Account.iStone -= price;
				ShopSendMoney(link);
			}
			Send(link, MSG_COMMAND.SC_TRANSFER_RELOAD, new SC_TransferReload { result = result });
			if (result != 0)
				return;
			MarketDraw(user);
			MarketSendUpdate(link);
		}

		// One slot more, at the price the client shows on the first locked slot. 1: not enough crystals,
		// 2: all ten open.
		[Answers(MSG_COMMAND.CS_TRANSFER_SLOT_PLUS)]
		void TransferSlotPlus(Link link, CS_TransferSlotPlus req)
		{
			User user = link.User;
			MarketUpdate(user);
			int price = (user.MarketSlots - TransferMarketPanel.DefaultSlotCnt + 1) * TransferMarketPanel.CryCostPerSlot;
			byte result = user.MarketSlots >= user.MarketList.Length ? (byte)2 : user.Account.iStone < price ? (byte)1 : (byte)0;
			if (result == 0)
			{
				user.Account.iStone -= price;
				List<Transfer> rows = Table<Transfer>("Transfers");
				user.MarketList[user.MarketSlots++] = rows[s_ShopRandom.Next(rows.Count)].Trans_ID;
				ShopSendMoney(link);
			}
			Send(link, MSG_COMMAND.SC_TRANSFER_SLOT_PLUS, new SC_TransferSlotPlus { result = result });
			if (result == 0)
				MarketSendUpdate(link);
		}

		// The card of a slot for its Transfers row's GP price; the slot is empty after. 1: not enough GP,
		// 2: nothing in that slot.
		[Answers(MSG_COMMAND.CS_TRANSFER_BUY)]
		void TransferBuy(Link link, CS_TransferBuy req)
		{
			User user = link.User;
			MarketUpdate(user);
			Transfer row = req.index >= 0 && req.index < user.MarketSlots ? Table<Transfer>("Transfers").Find(t => t.Trans_ID == user.MarketList[req.index]) : null;
			if (row == null || row.Trans_Type_Enum != eTransType.CARD || user.Account.iGP < row.Trans_Price)
			{
				Send(link, MSG_COMMAND.SC_TRANSFER_BUY, new SC_TransferBuy { result = (byte)(row == null || row.Trans_Type_Enum != eTransType.CARD ? 2 : (int)TransferBuyAck.COST_SHORTAGE) });
				return;
			}
			user.Account.iGP -= row.Trans_Price;
			user.MarketList[req.index] = 0;
			if (user.MarketHold == req.index + 1) user.MarketHold = 0;
			bool isNew = !user.Cards.Any(c => c.iId == row.Trans_CardID);
			BasicCard card = ShopAddCard(user, row.Trans_CardID);
			Send(link, MSG_COMMAND.SC_CARD, new SC_Card { type = 0, card = card });
			Send(link, MSG_COMMAND.SC_UPDATE_GP, new SC_UpdateGP { GP = user.Account.iGP });
			Send(link, MSG_COMMAND.SC_TRANSFER_BUY, new SC_TransferBuy { result = (byte)TransferBuyAck.SUCCESS, type = (byte)row.Trans_Type, card_id = card.iId, card_sid = card.iHandle, isnewcard = (byte)(isNew ? 1 : 0) });
			MarketSendUpdate(link);
		}

		// Holds a slot (1-based; 0 lets it go) through the season's reloads, for a crystal each two hours
		// left of the season (rounded up, as the client's box says); letting go is free.
		[Answers(MSG_COMMAND.CS_TRANSFER_HOLD)]
		void TransferHold(Link link, CS_Transfer_Hold req)
		{
			User user = link.User;
			MarketUpdate(user);
			int price = req.hold_slot == 0 ? 0 : (int)Math.Ceiling(Math.Ceiling((MarketSeasonEnd(1) - DateTime.Now).TotalHours) / 2);
			byte result = req.hold_slot > user.MarketSlots || (req.hold_slot > 0 && user.MarketList[req.hold_slot - 1] == 0) ? (byte)3
				: user.Account.iStone < price ? (byte)TransferHoldAck.CRYSTAL_SHORTAGE : (byte)TransferHoldAck.SUCCESS;
			if (result == 0)
			{
				user.Account.iStone -= price;
				user.MarketHold = req.hold_slot;
			}
			Send(link, MSG_COMMAND.SC_TRANSFER_HOLD, new SC_Transfer_Hold { result = result, remain_cost = user.Account.iStone });
		}

		// ---- the event scout ----

		/// <summary>The event scout's cards: the first ten card rows of the shipped Transfers (its list has ten
		/// places, each shown), each at the Propertys event_scout_price boss points, event_scout_count of each an
		/// account a season; none (closed) without a price or ten cards.</summary>
		int[] EventScoutCards()
		{
			int[] cards = Table<Transfer>("Transfers").Where(t => t.Trans_Type_Enum == eTransType.CARD).Take(10).Select(t => t.Trans_CardID).ToArray();
			return cards.Length == 10 && ShopProperty("event_scout_price", 0) > 0 ? cards : new int[0];
		}

		void EventScoutUpdate(User user)
		{
			if (user.EventScoutWeek == MarketWeek()) return;
			user.EventScoutWeek = MarketWeek();
			Array.Clear(user.EventScoutBought);
		}

		[Answers(MSG_COMMAND.CS_EVENT_SCOUT_INFO)]
		void EventScoutInfo(Link link, CS_EventScoutInfo req)
		{
			User user = link.User;
			EventScoutUpdate(user);
			int[] cards = EventScoutCards();
			int price = ShopProperty("event_scout_price", 0), count = ShopProperty("event_scout_count", 0);
			BasicEventScout[] list = new BasicEventScout[10];
			for (int i = 0; i < cards.Length; i++)
				list[i] = new BasicEventScout { card_id = cards[i], price = price, remain_count = count - user.EventScoutBought[i] };
			Send(link, MSG_COMMAND.SC_EVENT_SCOUT_INFO, new SC_EventScoutInfo
			{
				isOpen = cards.Length > 0, icon = 0, total_second = 7 * 86400, remain_second = SecondsUntil(MarketSeasonEnd(1)), list = list,
			});
		}

		// SEASON_END: no event (closed), CRYSTAL_SHORTAGE: not enough boss points, 3: none of
		// that card left (or no such slot).
		[Answers(MSG_COMMAND.CS_BUY_EVENT_SCOUT)]
		void BuyEventScout(Link link, CS_BuyEventScout req)
		{
			User user = link.User;
			EventScoutUpdate(user);
			int[] cards = EventScoutCards();
			int price = ShopProperty("event_scout_price", 0), count = ShopProperty("event_scout_count", 0);
			byte result = cards.Length == 0 ? (byte)BuyEventScoutAck.SEASON_END : req.slot < 0 || req.slot >= cards.Length || user.EventScoutBought[req.slot] >= count ? (byte)3
				: user.BossMileage < price ? (byte)BuyEventScoutAck.CRYSTAL_SHORTAGE : (byte)BuyEventScoutAck.SUCCESS;
			if (result != 0)
			{
				Send(link, MSG_COMMAND.SC_BUY_EVENT_SCOUT, new SC_BuyEventScout { result = result });
				return;
			}
			user.BossMileage -= price;
			user.EventScoutBought[req.slot]++;
			bool isNew = !user.Cards.Any(c => c.iId == cards[req.slot]);
			BasicCard card = ShopAddCard(user, cards[req.slot]);
			Send(link, MSG_COMMAND.SC_CARD, new SC_Card { type = 0, card = card });
			SendBossMileage(link);
			Send(link, MSG_COMMAND.SC_BUY_EVENT_SCOUT, new SC_BuyEventScout { result = result, card_id = card.iId, isnewcard = (byte)(isNew ? 1 : 0) });
			EventScoutInfo(link, null);
		}
	}
}
