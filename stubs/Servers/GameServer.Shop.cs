// The servers' stand-in's shop answers (see GameServer.cs): getting cards (gacha, transfer market,
// event scouts, recall, collection) and the shop (store, refills, purchases, packages, VIP and skin
// stores, gift boxes). The account's money is its Account record; cards drawn or bought join
// User.Cards; prices and contents come from the shipped tables each request names.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Servers
{
	/// <summary>What the shop keeps of an account besides its Account record.</summary>
	public partial class User
	{
		/// <summary>Gacha mileage: one a card drawn with crystals; the mileage draws spend it.</summary>
		public int GachaMileage;
		/// <summary>When the free premium and the free friend draw come back.</summary>
		public DateTime FreeGachaTime, FreeFriendGachaTime;
		/// <summary>The in-app purchase transactions asked for, by id: true while open, false once cancelled.</summary>
		public readonly Dictionary<string, bool> Purchases = new Dictionary<string, bool>();
		/// <summary>The collections whose reward was taken; the character chains done (bit n-1: position n), by character number.</summary>
		public readonly HashSet<int> CollectionRewards = new HashSet<int>();
		public readonly Dictionary<int, byte> ChainsDone = new Dictionary<int, byte>();
	}

	public partial class GameServer
	{
		static readonly Random s_ShopRandom = new Random();

		/// <summary>A shipped Propertys value, or def when the table has none.</summary>
		int ShopProperty(string tag, int def)
		{
			Property p = Table<Property>("Propertys").Find(r => r.Property_tag_id == tag);
			return p != null && int.TryParse(p.Property_value, out int v) ? v : def;
		}

		/// <summary>A new card of that character for the account, as the login's first team is made.</summary>
		BasicCard ShopAddCard(User user, int id)
		{
			BasicCard card = new BasicCard { iHandle = user.NextCardHandle(), iId = id, iLv = 1, iMaxExp = 100, iSkillLv = 1, iPassiveLv = new byte[] { 1, 0, 0, 0 }, iCreate_Date = DateTimeOffset.Now.ToUnixTimeSeconds() };
			user.Cards.Add(card);
			return card;
		}

		void ShopSendMoney(Link link)
		{
			Send(link, MSG_COMMAND.SC_UPDATE_MONEY, new SC_UpdateMoney { gold = link.User.Account.iGold, stone = link.User.Account.iStone });
		}

		static int SecondsUntil(DateTime t) { return Math.Max(0, (int)Math.Ceiling((t - DateTime.Now).TotalSeconds)); }

		// ---- gacha ----

		/// <summary>The DrawLists row of today (its start and end days as yyyyMMdd, 0 for none), else the first.</summary>
		DrawList ShopDrawList()
		{
			int today = int.Parse(DateTime.Now.ToString("yyyyMMdd"));
			List<DrawList> rows = Table<DrawList>("DrawLists");
			return rows.Find(r => (r.Draw_Start_Day == 0 || r.Draw_Start_Day <= today) && (r.Draw_End_Day == 0 || today <= r.Draw_End_Day)) ?? rows[0];
		}

		/// <summary>The characters of a draw box's drops (DrawBoxs, DrawDrops), each drop a list of character ids.</summary>
		List<int[]> ShopDrawDrops(DrawList list, int boxIndex)
		{
			List<int[]> drops = new List<int[]>();
			if (boxIndex < 0 || boxIndex >= list.Draw_Box_IDs.Length) return drops;
			DrawBox box = Table<DrawBox>("DrawBoxs").Find(b => b.Draw_Box_id == list.Draw_Box_IDs[boxIndex]);
			if (box == null) return drops;
			foreach (int dropId in box.Draw_Box_Drop_IDs.TakeWhile(d => d != 0))
			{
				DrawDrop drop = Table<DrawDrop>("DrawDrops").Find(d => d.Draw_Drop_id == dropId);
				if (drop != null && drop.Draw_Drop_Card_IDs[0] != 0) drops.Add(drop.Draw_Drop_Card_IDs.TakeWhile(c => c != 0).ToArray());
			}
			return drops;
		}

		/// <summary>The share of a box's drops whose first card has that rarity, in the page's thousandths of a percent.</summary>
		int ShopDrawRate(DrawList list, int boxIndex, int rarity)
		{
			List<int[]> drops = ShopDrawDrops(list, boxIndex);
			if (drops.Count == 0) return 0;
			List<Character> characters = Table<Character>("Characters");
			int n = drops.Count(d => characters.Find(c => c.Ch_ID == d[0])?.Ch_Value == rarity);
			return n * 100000 / drops.Count;
		}

		// The page: today's draw list, the weekday or weekend box on the event tab (until the day or the
		// weekend ends), the day's attribute box (2-6 in turn) on the colour tab, the free draws' waits.
		[Answers(MSG_COMMAND.CS_GACHA_PAGE)]
		void GachaPage(Link link, CS_Gacha_Page req)
		{
			DateTime now = DateTime.Now;
			DrawList list = ShopDrawList();
			bool weekend = now.DayOfWeek == DayOfWeek.Saturday || now.DayOfWeek == DayOfWeek.Sunday;
			int eventTab = weekend ? 10 : 0, colorTab = 2 + now.DayOfYear % 5;
			DateTime dayEnd = now.Date.AddDays(1);
			DateTime eventEnd = weekend ? now.Date.AddDays(now.DayOfWeek == DayOfWeek.Saturday ? 2 : 1) : dayEnd;
			Send(link, MSG_COMMAND.SC_GACHA_PAGE, new SC_Gacha_Page
			{
				index = list.Draw_index,
				event_tab_type = eventTab,
				color_tab_type = colorTab,
				event_tab_remain_second = SecondsUntil(eventEnd),
				color_tab_remain_second = SecondsUntil(dayEnd),
				event_tab_remain_second_max = weekend ? 2 * 86400 : 86400,
				color_tab_remain_second_max = 86400,
				premium_free_remain_second = SecondsUntil(link.User.FreeGachaTime),
				buddypoint_free_remain_second = SecondsUntil(link.User.FreeFriendGachaTime),
				mile = link.User.GachaMileage,
				event_tab_lv5 = ShopDrawRate(list, eventTab, 5),
				event_tab_lv4 = ShopDrawRate(list, eventTab, 4),
				color_tab_lv5 = ShopDrawRate(list, colorTab, 5),
				color_tab_lv4 = ShopDrawRate(list, colorTab, 4),
			});
		}

		// A draw of req.count cards from the box req.type of today's draw list, paid as req.cost_type says
		// (0 crystals, 1 a ticket, 2 the free draw, 3 friend points, 4 mileage) at the client's prices
		// (GachaSceneTab) and the mileage steps of the shipped Propertys (gacha_mileage1-3 for the boxes
		// 7-9). Not enough: SC_GachaFail 2 (crystals), 3 (friend points), 1 (anything else).
		[Answers(MSG_COMMAND.CS_GACHA)]
		void Gacha(Link link, CS_Gacha req)
		{
			User user = link.User;
			Account a = user.Account;
			DrawList list = ShopDrawList();
			List<int[]> drops = ShopDrawDrops(list, req.type);
			int count = req.count == 10 ? 10 : 1;
			int fail = 0;
			int crystals = 0, points = 0, mileage = 0;
			switch (req.cost_type)
			{
			case 0: crystals = GachaSceneTab.GachaCashCost * count; if (a.iStone < crystals) fail = 2; break;
			case 1: if (count != 1 || a.iGachaTicket < 1) fail = 1; break;
			case 2: if (count != 1 || DateTime.Now < (req.type == 1 ? user.FreeFriendGachaTime : user.FreeGachaTime)) fail = 1; break;
			case 3: points = GachaSceneTab.GachaFPCost * count; if (a.iBuddyPoint < points) fail = 3; break;
			case 4:
				mileage = req.type >= 7 && req.type <= 9 ? ShopProperty("gacha_mileage" + (req.type - 6), 0) : 0;
				if (count != 1 || mileage <= 0 || user.GachaMileage < mileage) fail = 1;
				break;
			default: fail = 1; break;
			}
			if (drops.Count == 0) fail = 1;
			if (fail != 0)
			{
				Send(link, MSG_COMMAND.SC_GACHA_FAIL, new SC_GachaFail { result = fail });
				return;
			}

			a.iStone -= crystals;
			a.iBuddyPoint -= points;
			user.GachaMileage += req.cost_type == 0 ? count : -mileage;
			if (req.cost_type == 1) a.iGachaTicket--;
			if (req.cost_type == 2 && req.type == 1) user.FreeFriendGachaTime = DateTime.Now.AddDays(1);
			else if (req.cost_type == 2) user.FreeGachaTime = DateTime.Now.AddDays(1);
			user.Account = a;

			SC_Gacha reply = new SC_Gacha { gacha_type = 0, count = count, info = new BasicGacha[11] };
			for (int i = 0; i < count; i++)
			{
				int[] drop = drops[s_ShopRandom.Next(drops.Count)];
				int id = drop[s_ShopRandom.Next(drop.Length)];
				bool isNew = !user.Cards.Any(c => c.iId == id);
				BasicCard card = ShopAddCard(user, id);
				Send(link, MSG_COMMAND.SC_CARD, new SC_Card { type = 0, card = card });
				reply.info[i] = new BasicGacha { card_id = id, card_sid = card.iHandle, isnewcard = (byte)(isNew ? 1 : 0) };
			}
			reply.mile = user.GachaMileage;
			ShopSendMoney(link);
			if (points > 0) Send(link, MSG_COMMAND.SC_UPDATE_BUDDY_POINT, new SC_UpdateBuddyPoint { buddy_point = a.iBuddyPoint });
			if (req.cost_type == 1) Send(link, MSG_COMMAND.SC_UPDATE_GACHA_TICKET, new SC_UpdateGachaTicket { ticket = a.iGachaTicket });
			if (req.cost_type == 2) Send(link, MSG_COMMAND.SC_GACHA_COOLTIME_UPDATE, new SC_Gacha_Cooltime_Update { premium_free_remain_second = SecondsUntil(user.FreeGachaTime), buddypoint_free_remain_second = SecondsUntil(user.FreeFriendGachaTime) });
			Send(link, MSG_COMMAND.SC_GACHA, reply);
		}

		// ---- store, refills, soft-currency buys ----

		// Gold for crystals at the shipped Golds row's price. 1: no such row, 2: not enough crystals.
		[Answers(MSG_COMMAND.CS_BUY_GOLD)]
		void BuyGold(Link link, CS_BuyGold req)
		{
			Gold row = Table<Gold>("Golds").Find(g => g.Gold_id == req.id);
			Account a = link.User.Account;
			int result = row == null ? 1 : a.iStone < row.Gold_price ? 2 : 0;
			if (result == 0)
			{
				a.iStone -= row.Gold_price;
				a.iGold += row.Gold_number;
				link.User.Account = a;
				ShopSendMoney(link);
			}
			Send(link, MSG_COMMAND.SC_BUY_GOLD, new SC_BuyGold { result = result, id = req.id });
		}

		// A full stamina (spirit) gauge for the shipped Propertys shop_st_price (shop_lp_price) crystals.
		// 1: the gauge is full already, 2: not enough crystals.
		[Answers(MSG_COMMAND.CS_SHOP_ST)]
		void ShopST(Link link, CS_ShopST req)
		{
			Send(link, MSG_COMMAND.SC_SHOP_ST, new SC_ShopST { result = ShopRefill(link, true) });
		}

		[Answers(MSG_COMMAND.CS_SHOP_LP)]
		void ShopLP(Link link, CS_ShopLP req)
		{
			Send(link, MSG_COMMAND.SC_SHOP_LP, new SC_ShopLP { result = ShopRefill(link, false) });
		}

		byte ShopRefill(Link link, bool stamina)
		{
			Account a = link.User.Account;
			int price = ShopProperty(stamina ? "shop_st_price" : "shop_lp_price", 0);
			if (stamina ? a.iStamina >= a.iMaxStamina : a.iSpirit >= a.iMaxSpirit) return 1;
			if (price <= 0 || a.iStone < price) return 2;
			a.iStone -= price;
			if (stamina) a.iStamina = a.iMaxStamina; else a.iSpirit = a.iMaxSpirit;
			link.User.Account = a;
			ShopSendMoney(link);
			SendStaminaSpirit(link);
			return 0;
		}

		// Card (item) slots: count times three for count times five crystals, as the store's row says
		// (FunctionListItem_ExtendInven: Cost, ExtCntOnce). 2: not enough crystals.
		[Answers(MSG_COMMAND.CS_EXTEND_INVEN)]
		void ShopExtendInven(Link link, CS_ShopExtendInven req)
		{
			Account a = link.User.Account;
			byte result = ShopExtend(ref a, req.count, ref a.iMaxInven);
			if (result == 0) a.iExtendInven += (ushort)(req.count * 3);
			link.User.Account = a;
			Send(link, MSG_COMMAND.SC_EXTEND_INVEN, new SC_ShopExtendInven { result = result, limit = a.iMaxInven, remain_cost = a.iStone });
		}

		[Answers(MSG_COMMAND.CS_EXTEND_ITEM_INVEN)]
		void ShopExtendItemInven(Link link, CS_ShopExtendItemInven req)
		{
			Account a = link.User.Account;
			byte result = ShopExtend(ref a, req.count, ref a.iMaxItemInven);
			link.User.Account = a;
			Send(link, MSG_COMMAND.SC_EXTEND_ITEM_INVEN, new SC_ShopExtendItemInven { result = result, limit = a.iMaxItemInven, remain_cost = a.iStone });
		}

		static byte ShopExtend(ref Account a, ushort count, ref ushort limit)
		{
			if (count == 0) return 1;
			if (a.iStone < count * 5) return 2;
			a.iStone -= count * 5;
			limit += (ushort)(count * 3);
			return 0;
		}

		// ---- collection and character chains ----

		/// <summary>The character numbers the account holds a card of.</summary>
		HashSet<int> ShopOwnedNumbers(User user)
		{
			return new HashSet<int>(user.Cards.Select(c => CardsCharacter(c.iId)).Where(ch => ch != null).Select(ch => ch.Ch_Number));
		}

		/// <summary>A shipped Collections row as the account has it: each place 1 with a card of its character,
		/// 2 with its evolved card (its E character), 0 without.</summary>
		BasicCollection ShopCollection(User user, Collection row)
		{
			HashSet<int> owned = ShopOwnedNumbers(user);
			byte[] card = new byte[28];
			for (int i = 0; i < card.Length; i++)
			{
				ColPlayerInfo p = row.ColPlayerInfoList[i];
				card[i] = (byte)(p.Col_Player_N == 0 ? 0 : p.Col_Player_E != 0 && user.Cards.Any(c => c.iId == p.Col_Player_E) ? 2 : owned.Contains(p.Col_Player_N) ? 1 : 0);
			}
			return new BasicCollection { id = row.Col_ID, card = card, reward = (byte)(user.CollectionRewards.Contains(row.Col_ID) ? 1 : 0) };
		}

		[Answers(MSG_COMMAND.CS_COLLECTION_LIST)]
		void CollectionList(Link link, CS_CollectionList req)
		{
			List<BasicCollection> list = Table<Collection>("Collections").Select(row => ShopCollection(link.User, row)).ToList();
			Send(link, MSG_COMMAND.SC_COLLECTION_LIST, new SC_CollectionList { count = list.Count }, list.Cast<object>().ToArray());
		}

		// A whole collection's reward (its row's Col_Reword, Col_Rewordrate), once. 1: no such collection or
		// not whole, 2: taken already.
		[Answers(MSG_COMMAND.CS_COLLECTION_REWARD)]
		void CollectionReward(Link link, CS_CollectionReward req)
		{
			User user = link.User;
			Collection row = Table<Collection>("Collections").Find(c => c.Col_ID == req.id);
			BasicCollection state = row == null ? null : ShopCollection(user, row);
			int result = state == null || row.Col_Rewordrate <= 0 || Enumerable.Range(0, 28).Any(i => row.ColPlayerInfoList[i].Col_Player_N != 0 && state.card[i] == 0) ? 1
				: user.CollectionRewards.Contains(req.id) ? 2 : 0;
			if (result != 0)
			{
				Send(link, MSG_COMMAND.SC_COLLECTION_REWARD_FAIL, new SC_CollectionReward_Fail { result = result });
				return;
			}
			user.CollectionRewards.Add(req.id);
			Grant(link, row.Col_Reword, row.Col_Rewordrate);
			Send(link, MSG_COMMAND.SC_COLLECTION_REWARD, new SC_CollectionReward { id = req.id, reward = (int)row.Col_Reword, value = row.Col_Rewordrate });
		}

		/// <summary>The chain mission at a position (1-4) of a character's shipped CharacterChs row, if it has one.</summary>
		CnMissionInfo ShopChainMission(int number, int position)
		{
			Character ch = CardsCharacters().Find(c => c.Ch_Number == number);
			CharacterCh row = ch == null ? null : Table<CharacterCh>("CharacterChs").Find(r => r.Cn_ID == ch.Ch_Chain_Id);
			CnMissionInfo mission = row == null || position < 1 || position > 4 ? null : row.GetMissionInfo(position - 1);
			return mission == null || mission.Effect == eCnEffect.NONE || mission.Characters[0] == 0 ? null : mission;
		}

		/// <summary>The chains the account has done (sent at login).</summary>
		void SendCharacterChains(Link link)
		{
			Send(link, MSG_COMMAND.SC_CHARACTER_CHAIN_LIST, new SC_CharacterChainList { complete_mission_cnt = link.User.ChainsDone.Count },
				link.User.ChainsDone.Select(d => (object)new BasicCompletedCharChain { card_id = d.Key, position = d.Value }).ToArray());
		}

		// A chain mission's partners (by their chain ids, the characters' numbers) the account holds.
		[Answers(MSG_COMMAND.CS_MINI_COLLECTION)]
		void MiniCollection(Link link, CS_MiniCollection req)
		{
			CnMissionInfo mission = ShopChainMission(req.card_base_id, req.chain_position);
			HashSet<int> owned = new HashSet<int>(link.User.Cards.Select(c => CardsCharacter(c.iId)).Where(ch => ch != null).Select(ch => ch.Ch_Chain_Id));
			byte[] history = new byte[5];
			for (int i = 0; mission != null && i < history.Length; i++)
				history[i] = (byte)(mission.Characters[i] != 0 && owned.Contains(mission.Characters[i]) ? 1 : 0);
			Send(link, MSG_COMMAND.SC_MINI_COLLECTION, new SC_MiniCollection
			{
				card_base_id = req.card_base_id, collection_history = history, chain_position = req.chain_position,
				error_code = (byte)(mission == null ? eERR.NOT_ENOUGH_COUNT : eERR.NO_ERROR),
			});
		}

		// STAGE_START makes a chain mission (all its partners held) the account's one running (its Account's
		// iCharChain fields, replacing any other); USE counts one for the running one, which is done at its
		// MissionTarget (STAGE_COMPLETE, else STAGE_INFO with the count).
		[Answers(MSG_COMMAND.CS_CHARACTER_CHAIN)]
		void CharacterChain(Link link, CS_CharacterChain req)
		{
			User user = link.User;
			CnMissionInfo mission = ShopChainMission(req.card_base_id, req.chain_position);
			HashSet<int> owned = new HashSet<int>(user.Cards.Select(c => CardsCharacter(c.iId)).Where(ch => ch != null).Select(ch => ch.Ch_Chain_Id));
			SC_CharacterChain reply = new SC_CharacterChain { chain_command = req.chain_command, chain_position = req.chain_position, card_base_id = req.card_base_id };
			bool running = user.Account.iCharChainBaseID == req.card_base_id && user.Account.iCharChainPosition == req.chain_position;
			if (mission == null || !ShopOwnedNumbers(user).Contains(req.card_base_id) || mission.Characters.Any(c => c != 0 && !owned.Contains(c)))
				reply.error_code = (byte)eERR.NOT_ENOUGH_COUNT;
			else if (req.chain_command == (byte)eCHAINCOMMAND.STAGE_START)
			{
				user.Account.iCharChainBaseID = req.card_base_id;
				user.Account.iCharChainPosition = req.chain_position;
				user.Account.iCharChainValue = 0;
			}
			else if (req.chain_command == (byte)eCHAINCOMMAND.USE && running)
			{
				reply.mission_value = ++user.Account.iCharChainValue;
				if (reply.mission_value < mission.MissionTarget)
					reply.chain_command = (byte)eCHAINCOMMAND.STAGE_INFO;
				else
				{
					reply.chain_command = (byte)eCHAINCOMMAND.STAGE_COMPLETE;
					user.ChainsDone[req.card_base_id] = (byte)((user.ChainsDone.TryGetValue(req.card_base_id, out byte done) ? done : 0) | 1 << (req.chain_position - 1));
					user.Account.iCharChainBaseID = 0;
					user.Account.iCharChainPosition = 0;
					user.Account.iCharChainValue = 0;
				}
			}
			else
				reply.error_code = (byte)eERR.NOT_ENOUGH_COUNT;
			Send(link, MSG_COMMAND.SC_CHARACTER_CHAIN, reply);
		}

		// ---- in-app purchase ----

		// The products sold for money: the shipped crystals rows but the unsold (crystal_type 0) and the gift
		// box, each with the crystals the Propertys row crystal_stone_<id> gives (crystal_bonus_<id>: a day, the
		// 30-day pass's); the packages on sale; then the gift boxes. Sent at login.
		void ShopSendCashList(Link link)
		{
			List<BasicCash> cash = Table<crystal>("crystals").Where(c => c.crystal_type != 0 && !c.IsGiftBox)
				.Select(c => new BasicCash { id = (ushort)c.crystal_id, stone = (uint)ShopProperty("crystal_stone_" + c.crystal_id, 0), bonus = (uint)ShopProperty("crystal_bonus_" + c.crystal_id, 0), card_id = new uint[10], card_cnt = new byte[10], card_box = new uint[3], card_box_count = new byte[3] }).ToList();
			SC_CashList list = new SC_CashList { package = new int[8], remain_time = new int[8], package_remain_buy_cnt = new int[8], bonus_package_first_buy = 1, count = cash.Count };
			StoreFillPackages(list.package, list.remain_time, list.package_remain_buy_cnt);
			Send(link, MSG_COMMAND.SC_CASH_LIST, list, cash.Cast<object>().ToArray());
			SendGiftBox(link);
		}

		// A purchase's transaction: asked for (a new id, open) before the store is asked, cancelled when
		// the store doesn't pay. Nothing is credited here; an unknown or closed transaction: error 1.
		[Answers(MSG_COMMAND.CS_PURCHASE_TRANSACTION)]
		void PurchaseTransaction(Link link, CS_PurchaseTransaction req)
		{
			User user = link.User;
			string id = Text(req.transaction_id);
			byte error = 0;
			if (req.type == PURCHASE_TRANSACTION_TYPE.TRANSACTION_BUY)
			{
				id = "T" + user.Handle + "-" + (user.Purchases.Count + 1);
				user.Purchases[id] = true;
			}
			else if (req.type == PURCHASE_TRANSACTION_TYPE.TRANSACTION_CANCEL && user.Purchases.TryGetValue(id, out bool open) && open)
				user.Purchases[id] = false;
			else
				error = 1;
			Send(link, MSG_COMMAND.SC_PURCHASE_TRANSACTION, new SC_PurchaseTransaction { transaction_id = Fixed(id, 30), error_code = error, type = req.type });
		}
	}
}
