// The servers' stand-in's store beside the crystals (see GameServer.cs, GameServer.Shop.cs): the packages on
// sale (the shipped packages rows, their items the crystals rows they name), the gift box (a crystals
// product: bought only through the store's billing, which doesn't pay) and the VIP store (the shipped
// Vipstores rows, paid with the account's dimension stones, its Account's iGachaSavedPoint).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Servers
{
	/// <summary>What the store keeps of an account besides its Account record.</summary>
	public partial class User
	{
		/// <summary>The gift boxes bought and not yet opened; what the opened ones gave (type, value).</summary>
		public int GiftBoxes;
		public readonly List<KeyValuePair<eRewardType, int>> GiftBoxHistory = new List<KeyValuePair<eRewardType, int>>();
		/// <summary>The VIP store's buys in this period, by Vipstores row; the period they are of.</summary>
		public readonly Dictionary<int, int> VipBought = new Dictionary<int, int>();
		public int VipPeriod = -1;
	}

	public partial class GameServer
	{
		static readonly DateTime s_StoreEpoch = new DateTime(2000, 1, 3);

		/// <summary>The end of the store's 30-day period (the VIP store's and the packages' without end days).</summary>
		static DateTime StorePeriodEnd() { return s_StoreEpoch.AddSeconds((double)MsgBoxMainStore.DimensionStorePeriodSec * (StorePeriod() + 1)); }
		static int StorePeriod() { return (int)((DateTime.Now - s_StoreEpoch).TotalSeconds / MsgBoxMainStore.DimensionStorePeriodSec); }

		/// <summary>The shipped packages rows on sale today (their start and end days as yyyyMMdd, 0 for none),
		/// at most eight, with the seconds left of each.</summary>
		List<KeyValuePair<package, int>> StorePackages()
		{
			int today = int.Parse(DateTime.Now.ToString("yyyyMMdd"));
			return Table<package>("packages").Where(p => (p.package_start_day == 0 || p.package_start_day <= today) && (p.package_end_day == 0 || today <= p.package_end_day)).Take(8)
				.Select(p => new KeyValuePair<package, int>(p, SecondsUntil(p.package_end_day == 0 ? StorePeriodEnd()
					: DateTime.ParseExact(p.package_end_day.ToString(), "yyyyMMdd", null).AddDays(1)))).ToList();
		}

		// The packages in SC_CashList and SC_DefaultPackage: each on sale once a period (a purchase is never
		// paid); the 30-day pass's count is the days it has left (none: never bought).
		void StoreFillPackages(int[] ids, int[] remain, int[] count)
		{
			List<KeyValuePair<package, int>> packages = StorePackages();
			for (int i = 0; i < packages.Count; i++)
			{
				ids[i] = packages[i].Key.package_id;
				remain[i] = packages[i].Value;
				count[i] = ids[i] == (int)PackageID.PACKAGE_30DAYS_PACKAGE ? 0 : 1;
			}
		}

		[Answers(MSG_COMMAND.CS_DEFAULT_PACKAGE)]
		void DefaultPackage(Link link, CS_DefaultPackage req)
		{
			SC_DefaultPackage reply = new SC_DefaultPackage { package = new int[8], remain_time = new int[8], package_remain_buy_cnt = new int[8], bonus_package_first_buy = 1 };
			StoreFillPackages(reply.package, reply.remain_time, reply.package_remain_buy_cnt);
			Send(link, MSG_COMMAND.SC_DEFAULT_PACKAGE, reply);
		}

		// ---- gift box ----

		void SendGiftBox(Link link)
		{
			User user = link.User;
			SC_UpdateGiftBox box = new SC_UpdateGiftBox { remain_count = user.GiftBoxes, type = new byte[10], value = new int[10] };
			for (int i = 0; i < user.GiftBoxHistory.Count && i < 10; i++)
			{
				box.type[i] = (byte)user.GiftBoxHistory[i].Key;
				box.value[i] = user.GiftBoxHistory[i].Value;
			}
			Send(link, MSG_COMMAND.SC_UPDATE_GIFTBOX, box);
		}

		// A gift box bought is opened (none bought: result 1). Its content isn't in the shipped tables, so
		// there is nothing to open here: a box is only bought through billing, which never pays.
		[Answers(MSG_COMMAND.CS_USE_GIFTBOX)]
		void UseGiftBox(Link link, CS_UseGiftBox req)
		{
			Send(link, MSG_COMMAND.SC_USE_GIFTBOX, new SC_UseGiftBox { result = 1 });
			SendGiftBox(link);
		}

		// ---- VIP store ----

		/// <summary>A Vipstores row's buys left this period (the Propertys vipstore_buy_count a period).</summary>
		int VipLeft(User user, Vipstore row)
		{
			if (user.VipPeriod != StorePeriod())
			{
				user.VipPeriod = StorePeriod();
				user.VipBought.Clear();
			}
			return Math.Max(0, ShopProperty("vipstore_buy_count", 0) - (user.VipBought.TryGetValue(row.Vip_id, out int n) ? n : 0));
		}

		[Answers(MSG_COMMAND.CS_VIP_STORE_BUYABLE)]
		void VipStoreBuyable(Link link, CS_VipStoreBuyable req)
		{
			List<object> rows = Table<Vipstore>("Vipstores").Select(r => (object)new VipStoreBuyable { category_id = r.Vip_id, remain_buyable_count = VipLeft(link.User, r) }).ToList();
			Send(link, MSG_COMMAND.SC_VIP_STORE_BUYABLE, new SC_VipStoreBuyable { remain_reset_time = SecondsUntil(StorePeriodEnd()), count = rows.Count }, rows.ToArray());
		}

		// A select row of the Vipstores for its cost in dimension stones: the card of the Selects row picked (of
		// that row's category). NOT_ENOUGH_COUNT: too few stones; error 2 for anything else asked (no such row
		// or pick, none left, rows whose goods the shipped tables don't name, items: kept by no account here).
		[Answers(MSG_COMMAND.CS_BUY_VIP_STORE)]
		void BuyVipStore(Link link, CS_BuyVipStore req)
		{
			User user = link.User;
			Vipstore row = Table<Vipstore>("Vipstores").Find(r => r.Vip_id == req.vip_category_id);
			Select pick = row == null ? null : Table<Select>("Selects").Find(s => s.Sl_id == req.selection_id && s.Sl_category == row.Vip_id);
			SC_BuyVipStore reply = new SC_BuyVipStore { vip_category_id = req.vip_category_id, error_code = 2 };
			if (row == null || row.Vip_type != eVipType.select || pick == null || pick.Sl_category_type != eSlCategoryType.character || VipLeft(user, row) <= 0)
			{
				Send(link, MSG_COMMAND.SC_BUY_VIP_STORE, reply);
				return;
			}
			reply.remain_buyable_count = VipLeft(user, row);
			if (user.Account.iGachaSavedPoint < row.Vip_cost)
			{
				reply.error_code = (byte)eERR.NOT_ENOUGH_COUNT;
				Send(link, MSG_COMMAND.SC_BUY_VIP_STORE, reply);
				return;
			}
			user.Account.iGachaSavedPoint -= row.Vip_cost;
			user.VipBought[row.Vip_id] = (user.VipBought.TryGetValue(row.Vip_id, out int n) ? n : 0) + 1;
			BasicCard card = ShopAddCard(user, pick.Sl_goods_id);
			Send(link, MSG_COMMAND.SC_CARD, new SC_Card { type = 0, card = card });
			Send(link, MSG_COMMAND.SC_UPDATE_GACHA_SAVED_POINT, new SC_UpdateGachaSavedPoint { point = user.Account.iGachaSavedPoint });
			reply.error_code = (byte)eERR.NO_ERROR;
			reply.selection_goods_id = pick.Sl_goods_id;
			reply.selection_type = 0;
			reply.remain_buyable_count = VipLeft(user, row);
			Send(link, MSG_COMMAND.SC_BUY_VIP_STORE, reply);
		}
	}
}
