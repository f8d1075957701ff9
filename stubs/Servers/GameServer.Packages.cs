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
		/// <summary>The skins, by character number: the special skins owned (bit n: its Ch_Skins place n) and the
		/// basic and special skins worn (place + 1, 0 none).</summary>
		public readonly Dictionary<int, BasicEquipedSkinInfo> Skins = new Dictionary<int, BasicEquipedSkinInfo>();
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

		// The beginner's package as the account has it (its Account's begin_package, as the login sent it).
		[Answers(MSG_COMMAND.CS_BEGINNER_INFO)]
		void BeginnerInfo(Link link, CS_Beginner_Info req)
		{
			Send(link, MSG_COMMAND.SC_BEGINNER_INFO, new SC_Beginner_Info { begin_package = link.User.Account.begin_package });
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

		// ---- skins ----

		// With no record, the first form the account holds worn (none when it holds none).
		BasicEquipedSkinInfo SkinsOf(User user, int number)
		{
			if (user.Skins.TryGetValue(number, out BasicEquipedSkinInfo skins))
				return skins;
			byte held = FormsHeld(user, number);
			return new BasicEquipedSkinInfo { card_base_id = number, basic_skin = (byte)(Enumerable.Range(0, 3).FirstOrDefault(s => (held & 1 << s) != 0, -1) + 1) };
		}

		/// <summary>The forms of a character the account holds: bit n its n-th form (the base 0, then its evolutions).</summary>
		byte FormsHeld(User user, int number)
		{
			byte held = 0;
			for (int step = 0, id = number; step < 3 && id != 0; step++)
			{
				if (user.Cards.Any(c => c.iId == id)) held |= (byte)(1 << step);
				int evolution = CardsCharacter(id)?.Ch_Evolution1 ?? 0;
				id = evolution == 0 ? 0 : Table<Evolution>("Evolutions").Find(e => e.Key == evolution)?.Evol_Result ?? 0;
			}
			return held;
		}

		/// <summary>A character's skins as the account has them: the basic ones of the forms it holds (its base, its
		/// evolved cards), the special ones of its row's Ch_Skins (on sale in their rows' days; owned 2, else 1).</summary>
		[Answers(MSG_COMMAND.CS_SKIN_INFO)]
		void SkinInfo(Link link, CS_SkinInfo req)
		{
			User user = link.User;
			Character ch = CardsCharacter(req.card_base_id);
			BasicEquipedSkinInfo skins = SkinsOf(user, req.card_base_id);
			SC_SkinInfo reply = new SC_SkinInfo { card_base_id = req.card_base_id, basic_skin_equip = skins.basic_skin, basic_skin_open = ch == null ? (byte)0 : FormsHeld(user, req.card_base_id), special_skin_info = new BasicSkinDetailInfo[7] };
			for (int i = 0; ch != null && i < 7; i++)
			{
				CharacterSkin skin = Table<CharacterSkin>("CharacterSkins").Find(k => k.skin_id == ch.Ch_Skins[i]);
				if (skin == null) continue;
				DateTime end = Util.GetDateTime(skin.package_end);
				reply.special_skin_info[i] = new BasicSkinDetailInfo
				{
					skin_id = skin.skin_id, is_open = (byte)((skins.special_open & 1 << i) != 0 ? 2 : 1), is_equip = (byte)(skins.special_skin == i + 1 ? 1 : 0),
					is_sale = (byte)(Util.GetDateTime(skin.package_start) <= DateTime.Now && DateTime.Now < end ? 1 : 0),
					// An end further than an int's seconds: -1, the client's "no end".
					remain_time = (end - DateTime.Now).TotalSeconds > int.MaxValue ? -1 : (int)Math.Max(0, (end - DateTime.Now).TotalSeconds),
				};
			}
			Send(link, MSG_COMMAND.SC_SKIN_INFO, reply);
		}

		// A special skin of a character the account holds, at its row's price (Eb_Value1 crystals and Eb_Value2
		// dimension stones; on discount Eb_Value3, Eb_Value4). Error 1: too few crystals, 2: too few dimension
		// stones, 3: not for sale, owned already, or no such skin.
		[Answers(MSG_COMMAND.CS_BUY_SKIN)]
		void BuySkin(Link link, CS_BuySkin req)
		{
			User user = link.User;
			Character ch = CardsCharacter(req.card_base_id);
			int place = ch == null ? -1 : Array.IndexOf(ch.Ch_Skins, req.skin_id);
			CharacterSkin skin = place < 0 ? null : Table<CharacterSkin>("CharacterSkins").Find(k => k.skin_id == req.skin_id);
			BasicEquipedSkinInfo skins = SkinsOf(user, req.card_base_id);
			bool sale = req.is_sale == 1 && skin != null && skin.package_end_dc != "0" && Util.GetDateTime(skin.package_end_dc) > DateTime.Now;
			int crystals = skin == null ? 0 : sale ? skin.Eb_Value3 : skin.Eb_Value1, stones = skin == null ? 0 : sale ? skin.Eb_Value4 : skin.Eb_Value2;
			byte error = skin == null || skin.skin_not_forsale == 1 || (skins.special_open & 1 << place) != 0 || !user.Cards.Any(c => CardsCharacter(c.iId)?.Ch_Number == req.card_base_id) ? (byte)3
				: user.Account.iStone < crystals ? (byte)1 : user.Account.iGachaSavedPoint < stones ? (byte)2 : (byte)0;
			SC_BuySkin reply = new SC_BuySkin { card_base_id = req.card_base_id, error_code = error };
			if (error == 0)
			{
				user.Account.iStone -= crystals;
				user.Account.iGachaSavedPoint -= stones;
				skins.special_open |= (byte)(1 << place);
				user.Skins[req.card_base_id] = skins;
				reply.new_skin_index = (byte)place;
				reply.cur_skin_info = new BasicSkinDetailInfo { skin_id = skin.skin_id, is_open = 2, is_sale = 1 };
				ShopSendMoney(link);
				Send(link, MSG_COMMAND.SC_UPDATE_GACHA_SAVED_POINT, new SC_UpdateGachaSavedPoint { point = user.Account.iGachaSavedPoint });
			}
			Send(link, MSG_COMMAND.SC_BUY_SKIN, reply);
		}

		// A skin worn (equip_type 1) or taken off (2): a basic one of a form the account holds, a special one it
		// owns; one worn takes the other kind's off (the list marks one; SC_OPEN_SKIN gives the client the
		// character's record, as SC_EQUIP_SKIN sets only the kind named). Error 1: not held.
		[Answers(MSG_COMMAND.CS_EQUIP_SKIN)]
		void EquipSkin(Link link, CS_EquipSkin req)
		{
			User user = link.User;
			BasicEquipedSkinInfo skins = SkinsOf(user, req.card_base_id);
			bool special = req.skin_type == (byte)eSkinType.SPECIAL;
			bool held = req.skin_index < 7 && (special ? (skins.special_open & 1 << req.skin_index) != 0 : req.skin_index < 3);
			byte worn = req.equip_type == 2 ? (byte)0 : (byte)(req.skin_index + 1);
			if (held)
			{
				if (special) skins.special_skin = worn; else skins.basic_skin = worn;
				if (worn != 0) { if (special) skins.basic_skin = 0; else skins.special_skin = 0; }
				user.Skins[req.card_base_id] = skins;
				Send(link, MSG_COMMAND.SC_OPEN_SKIN, new SC_OpenSkin { card_base_id = req.card_base_id, info = skins });
			}
			Send(link, MSG_COMMAND.SC_EQUIP_SKIN, new SC_EquipSkin { card_base_id = req.card_base_id, error_code = (byte)(held ? 0 : 1), skin_type = req.skin_type, equiped_skin_index = req.skin_index, equip_type = req.equip_type });
		}
	}
}
