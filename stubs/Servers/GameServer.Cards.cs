// The servers' stand-in's card answers (see GameServer.cs): the account's cards, teams, spirit stones and
// managers, and what the card management screens ask of them (card list, formation, enchant, evolution,
// sell, lock, specialize, spirit stones, managers).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Servers
{
	public partial class User
	{
		/// <summary>The account's spirit stones (shipped Items rows), each as the client gets it.</summary>
		public readonly List<BasicItem> Stones = new List<BasicItem>();
		/// <summary>A stone's re-rolled options waiting for the player's choice (Option_Regrant), by stone.</summary>
		public readonly Dictionary<long, BasicItem> StoneRegrants = new Dictionary<long, BasicItem>();

		/// <summary>The last stone handle given (handles aren't given twice).</summary>
		public long LastStoneHandle;

		public long NextStoneHandle() { return ++LastStoneHandle; }

		/// <summary>The managers' places as CS_UpdateManager lists them: sponsor, trainer, scout (main), then the
		/// same three (sub); a card's handle, 0 for none.</summary>
		public readonly long[] Managers = new long[6];
		/// <summary>When each place's manager may use its skill again.</summary>
		public readonly DateTime[] ManagersReady = new DateTime[6];
	}

	public partial class GameServer
	{
		// What a new account holds besides its team: a reserve of two more cards of each of its team's
		// characters (materials to enchant, evolve or sell; a card's twin breaks its limit).
		void CardsNewAccount(User user)
		{
			foreach (int id in user.Teams[0].iCardHandle.Where(h => h != 0).Select(h => user.Cards.Find(c => c.iHandle == h).iId).ToList())
				for (int i = 0; i < 2; i++)
					user.Cards.Add(CardsNew(user, id));
			// Two of each shipped common and rare stone, level 1, an option of the shipped ItemAddOpts each.
			foreach (Item item in Table<Item>("Items").Where(it => !it.IsUnique))
				for (int i = 0; i < 2; i++)
					user.Stones.Add(CardsNewStone(user, item.It_ID));
			user.Account.iGachaSavedPoint = m_Settings.DimensionStones;
			// One card of each shipped manager character (sponsors, trainers, scouts), in no place yet.
			foreach (Character manager in Table<Character>("Characters").Where(c => c.Ch_Position.IsManager()))
				user.Cards.Add(CardsNew(user, manager.Ch_ID));
		}

		static readonly Random s_CardsRandom = new Random();

		// The option skills a stone can have: the shipped ItemAddOpts rows that name a skill.
		List<int> CardsStoneOptions()
		{
			return Table<ItemAddOpt>("ItemAddOpts").Select(o => o.Io_id).Where(id => Table<Skill>("Skills").Any(k => k.Sk_ID == id)).ToList();
		}

		BasicItem CardsNewStone(User user, int id)
		{
			List<int> options = CardsStoneOptions();
			BasicItem stone = new BasicItem { sid = user.NextStoneHandle(), id = id, level = 1, option_id = new int[5], option_value = new int[5] };
			stone.option_id[0] = options[s_CardsRandom.Next(options.Count)];
			stone.option_value[0] = 1;
			return stone;
		}

		Item CardsItem(int id) { return Table<Item>("Items").Find(it => it.It_ID == id); }

		// The shipped Enchants row of a stone: its value's, the unique row (7) for a unique stone.
		Enchant CardsEnchantRow(Item item) { return Table<Enchant>("Enchants").Find(e => e.Sp_id == (item.IsUnique ? 7 : item.It_Value)); }

		List<Character> CardsCharacters() { return Table<Character>("Characters").Concat(Table<Character>("Character2s")).ToList(); }
		Character CardsCharacter(int id) { return CardsCharacters().Find(c => c.Ch_ID == id); }

		static BasicCard CardsNew(User user, int id)
		{
			long handle = user.NextCardHandle();
			return new BasicCard { iHandle = handle, iId = id, iLv = 1, iMaxExp = 100, iSkillLv = 1, iPassiveLv = new byte[] { 1, 0, 0, 0 }, iItemHandle = new long[5], iCreate_Date = handle };
		}

		// A card the account uses: in a team or a manager's place.
		static bool CardsInTeam(User user, long handle) { return user.Teams.Any(t => t.iCardHandle.Contains(handle)) || user.Managers.Contains(handle); }

		void CardsSendMoney(Link link)
		{
			Send(link, MSG_COMMAND.SC_UPDATE_MONEY, new SC_UpdateMoney { gold = link.User.Account.iGold, stone = link.User.Account.iStone });
		}

		// A card changed (1), added (0) or gone (2), as SC_Card tells the client.
		void CardsSend(Link link, int type, BasicCard card)
		{
			Send(link, MSG_COMMAND.SC_CARD, new SC_Card { type = type, card = card });
		}

		// The card management screen asks for the whole list once (call_client: the client then loads it).
		[Answers(MSG_COMMAND.CS_CARD_LIST)]
		void CardList(Link link, CS_CardList req)
		{
			User user = link.User;
			Send(link, MSG_COMMAND.SC_CARD_LIST, new SC_CardList { call_client = true, card_count = user.Cards.Count }, user.Cards.Cast<object>().ToArray());
		}
	
		// A team as the client edited it: kept when every card in it is the account's (an empty slot is 0),
		// with the strength it reports; the reply carries the team as the account now holds it.
		[Answers(MSG_COMMAND.CS_UPDATE_TEAM)]
		void UpdateTeam(Link link, CS_UpdateTeam req)
		{
			User user = link.User;
			Team team = req.updated_team;
			bool valid = team.iTeamId >= 0 && team.iTeamId < user.TeamAbility.Length
				&& team.iCardHandle.All(h => h == 0 || user.Cards.Any(c => c.iHandle == h));
			if (valid)
			{
				user.Teams.RemoveAll(t => t.iTeamId == team.iTeamId);
				user.Teams.Add(team);
				user.TeamAbility[team.iTeamId] = req.ability;
			}
			Team kept = user.Teams.Find(t => t.iTeamId == team.iTeamId);
			Send(link, MSG_COMMAND.SC_UPDATE_TEAM, new SC_UpdateTeam { updated_team = kept.iCardHandle != null ? kept : new Team { iTeamId = team.iTeamId, iCardHandle = new long[11] } });
		}

		// The main team must be one the account holds with a card in it (error 1 else).
		[Answers(MSG_COMMAND.CS_MAIN_TEAM)]
		void MainTeam(Link link, CS_MainTeam req)
		{
			User user = link.User;
			bool held = user.Teams.Any(t => t.iTeamId == req.team_id && t.iCardHandle.Any(h => h != 0));
			if (held)
				user.MainTeam = req.team_id;
			Send(link, MSG_COMMAND.SC_MAIN_TEAM, new SC_MainTeam { main_team_id = (byte)user.MainTeam, error_code = (byte)(held ? 0 : 1) });
		}
	
		// Enchant: the materials (the account's, not the base, in no team, not locked) go into the base. Its
		// exp grows by each material's enchant exp as the shipped Characters table gives it (base exp and
		// level, a third of its exp, half again for the base's element), its level follows the exp, a card
		// of the same character adds its limit breaks and one; the gold is the base's level times 100 for
		// each material. Wrong materials or too little gold fail (SC_EnchantFail).
		[Answers(MSG_COMMAND.CS_ENCHANT)]
		void Enchant(Link link, CS_Enchant req)
		{
			User user = link.User;
			int at = user.Cards.FindIndex(c => c.iHandle == req.enchant_card);
			List<long> handles = req.resource_card.Where(h => h != 0).ToList();
			List<BasicCard> mats = user.Cards.Where(c => handles.Contains(c.iHandle)).ToList();
			bool valid = at >= 0 && handles.Count > 0 && handles.Distinct().Count() == handles.Count && mats.Count == handles.Count
				&& !handles.Contains(req.enchant_card) && mats.All(m => m.iFavorite == 0 && !CardsInTeam(user, m.iHandle));
			BasicCard card = valid ? user.Cards[at] : default(BasicCard);
			Character ch = valid ? CardsCharacter(card.iId) : null;
			int gold = valid ? mats.Sum(m => card.iLv * 100 + (CardsCharacter(m.iId).IsBonusMedium ? 5000 : 0)) : 0;
			if (!valid || user.Account.iGold < gold)
			{
				Send(link, MSG_COMMAND.SC_ENCHANT_FAIL, new SC_EnchantFail { what_the_fuck = (byte)(valid ? 1 : 2) });
				return;
			}
			foreach (BasicCard mat in mats)
			{
				Character mch = CardsCharacter(mat.iId);
				bool same = !mch.IsNoneElemental && mch.Ch_Element == ch.Ch_Element;
				if (!mch.IsBonusMedium)
					card.iExp += (int)(((mch.Ch_Base_Exp + mat.iLv * 10) * mat.iLv + mat.iExp / 3.0f) * (same ? 1.5f : 1f));
				if (mch.Ch_Number == ch.Ch_Number)
					card.iSkillLv = (ushort)Math.Min(card.iSkillLv + mat.iSkillLv, NumValCalculator.MaxLimitBreakCnt + 1);
				user.Cards.Remove(mat);
				CardsSend(link, 2, mat);
			}
			int maxLv = NumValCalculator.CalcMaxLv(ch.Ch_Value + card.iSpecialEnchantLv, ch.IsRecallReward, ch.Ch_Sorttype_Enum);
			card.iLv = (ushort)NumValCalculator.CalcLv(card.iExp, ch, card.iSpecialEnchantLv, maxLv, card.iLv);
			card.iMaxExp = NumValCalculator.CalcReqExp(card.iLv, ch, card.iSpecialEnchantLv);
			user.Cards[user.Cards.FindIndex(c => c.iHandle == card.iHandle)] = card;
			user.Account.iGold -= gold;
			CardsSend(link, 1, card);
			CardsSendMoney(link);
			Send(link, MSG_COMMAND.SC_ENCHANT, new SC_Enchant { enchanted_card = card.iHandle, iPOWplusCnt = card.iPOWplusCnt, iTECplusCnt = card.iTECplusCnt, iPHYplusCnt = card.iPHYplusCnt, iSPDplusCnt = card.iSPDplusCnt });
		}
	
		// Sell: each card (the account's, in no team, not locked) goes for its shipped price in gold and its
		// GP; a request naming any other card sells nothing.
		[Answers(MSG_COMMAND.CS_SELL_CARD)]
		void SellCard(Link link, CS_SellCard req)
		{
			User user = link.User;
			List<long> handles = req.sell_card_handle.Where(h => h != 0).Distinct().ToList();
			List<BasicCard> sold = user.Cards.Where(c => handles.Contains(c.iHandle) && c.iFavorite == 0 && !CardsInTeam(user, c.iHandle)).ToList();
			if (sold.Count == handles.Count)
				foreach (BasicCard card in sold)
				{
					Character ch = CardsCharacter(card.iId);
					user.Account.iGold += ch.Ch_Price;
					user.Account.iGP += ch.Ch_Base_Gp;
					user.Cards.Remove(card);
					CardsSend(link, 2, card);
				}
			Send(link, MSG_COMMAND.SC_UPDATE_GP, new SC_UpdateGP { GP = user.Account.iGP });
			CardsSendMoney(link);
			Send(link, MSG_COMMAND.SC_SELL_CARD, new SC_SellCard());
		}
	
		// Lock (favourite) or unlock one of the account's cards; asking for the state it has is refused.
		[Answers(MSG_COMMAND.CS_CARD_LOCK)]
		void CardLock(Link link, CS_CardLock req)
		{
			User user = link.User;
			int at = user.Cards.FindIndex(c => c.iHandle == req.card_sid);
			byte favorite = (byte)(req.iFavorite ? 1 : 0);
			bool ok = at >= 0 && user.Cards[at].iFavorite != favorite;
			if (ok)
			{
				BasicCard card = user.Cards[at];
				card.iFavorite = favorite;
				user.Cards[at] = card;
			}
			Send(link, MSG_COMMAND.SC_CARD_LOCK, new SC_CardLock { result = ok ? 0 : 1 });
		}

		// Specialize: the card's skill levels grow by the points it has (one, a point each five levels and
		// each limit break), each skill (the character's in the shipped tables) up to its max level, the
		// first never below 1 (error 1 else). Reset: back to the first skill at level 1, refused for a
		// card in a team (error 2).
		[Answers(MSG_COMMAND.CS_UPDATE_PASSIVE)]
		void UpdatePassive(Link link, CS_UpdatePassive req)
		{
			User user = link.User;
			int at = user.Cards.FindIndex(c => c.iHandle == req.card_sid);
			byte error = 1;
			if (at >= 0)
			{
				BasicCard card = user.Cards[at];
				byte[] levels = card.iPassiveLv ?? new byte[4];
				if (req.type == (int)CS_UpdatePassive.PacketType.RESET)
				{
					error = (byte)(CardsInTeam(user, card.iHandle) ? 2 : 0);
					if (error == 0)
						card.iPassiveLv = new byte[] { 1, 0, 0, 0 };
				}
				else
				{
					int[] skills = CardsCharacter(card.iId).Skill_IDs;
					bool fits = req.passive_lv[0] >= 1 && req.passive_lv.Sum(l => l) <= 1 + card.iLv / 5 + (card.iSkillLv - 1);
					for (int i = 0; i < 4 && fits; i++)
					{
						Skill skill = Table<Skill>("Skills").Find(k => k.Sk_ID == skills[i]);
						fits = req.passive_lv[i] >= levels[i] && (req.passive_lv[i] == 0 || skill != null && req.passive_lv[i] <= skill.Sk_Max_Level);
					}
					if (fits)
					{
						card.iPassiveLv = (byte[])req.passive_lv.Clone();
						error = 0;
					}
				}
				if (error == 0)
				{
					user.Cards[at] = card;
					CardsSend(link, 1, card);
				}
			}
			Send(link, MSG_COMMAND.SC_UPDATE_PASSIVE, new SC_UpdatePassive { error_code = error });
		}
	
		// Evolution: the card becomes its character's Evolutions row's result (Ch_Evolution1), for the
		// row's gold and materials (the account's cards of those characters, as many as the row names, in
		// no team, not locked); the card keeps its handle, level and growth. A card in the PvP team (team
		// 5) can't evolve (7); anything else wrong fails too (1).
		[Answers(MSG_COMMAND.CS_EVOLUTION)]
		void Evolution(Link link, CS_Evolution req)
		{
			User user = link.User;
			int at = user.Cards.FindIndex(c => c.iHandle == req.original_card_handle);
			Character ch = at >= 0 ? CardsCharacter(user.Cards[at].iId) : null;
			Evolution row = ch == null ? null : Table<Evolution>("Evolutions").Find(e => e.Key == ch.Ch_Evolution1 && ch.Ch_Evolution1 != 0);
			List<long> handles = req.material_card_handle.Where(h => h != 0).ToList();
			List<BasicCard> mats = user.Cards.Where(c => handles.Contains(c.iHandle)).ToList();
			bool valid = row != null && mats.Count == handles.Count && handles.Distinct().Count() == handles.Count && !handles.Contains(req.original_card_handle)
				&& mats.All(m => m.iFavorite == 0 && !CardsInTeam(user, m.iHandle)) && user.Account.iGold >= row.Evol_Cost
				&& Enumerable.Range(0, 4).All(i => row.Evol_Materials[i] == 0 || mats.Count(m => m.iId == row.Evol_Materials[i]) == row.Evol_Material_counts[i])
				&& mats.All(m => row.Evol_Materials.Contains(m.iId));
			if (at >= 0 && user.Teams.Any(t => t.iTeamId == 4 && t.iCardHandle.Contains(req.original_card_handle)))
				valid = false;
			if (!valid)
			{
				bool pvp = at >= 0 && user.Teams.Any(t => t.iTeamId == 4 && t.iCardHandle.Contains(req.original_card_handle));
				Send(link, MSG_COMMAND.SC_EVOLUTION_FAIL, new SC_EvolutionFail { fail_reason = (byte)(pvp ? 7 : 1) });
				return;
			}
			bool isNew = !user.Cards.Any(c => c.iId == row.Evol_Result);
			foreach (BasicCard mat in mats)
			{
				user.Cards.Remove(mat);
				CardsSend(link, 2, mat);
			}
			at = user.Cards.FindIndex(c => c.iHandle == req.original_card_handle);
			BasicCard card = user.Cards[at];
			card.iId = row.Evol_Result;
			user.Cards[at] = card;
			user.Account.iGold -= row.Evol_Cost;
			CardsSend(link, 1, card);
			CardsSendMoney(link);
			Send(link, MSG_COMMAND.SC_EVOLUTION, new SC_Evolution { isnewcard = (byte)(isNew ? 1 : 0), replaced_card = card });
		}
	
		// ---- spirit stones ----

		[Answers(MSG_COMMAND.CS_ITEM_LIST)]
		void ItemList(Link link, CS_Item_List req)
		{
			User user = link.User;
			Send(link, MSG_COMMAND.SC_ITEM_LIST, new SC_Item_List { login_send = false, count = user.Stones.Count }, user.Stones.Cast<object>().ToArray());
		}

		[Answers(MSG_COMMAND.CS_ITEM_LOCK)]
		void ItemLock(Link link, CS_ItemLock req)
		{
			User user = link.User;
			int at = user.Stones.FindIndex(st => st.sid == req.item_sid);
			byte favorite = (byte)(req.iFavorite ? 1 : 0);
			bool ok = at >= 0 && user.Stones[at].favorite != favorite;
			if (ok)
			{
				BasicItem stone = user.Stones[at];
				stone.favorite = favorite;
				user.Stones[at] = stone;
				Send(link, MSG_COMMAND.SC_ITEM_UPDATE, new SC_Item_Update { item = stone });
			}
			Send(link, MSG_COMMAND.SC_ITEM_LOCK, new SC_ItemLock { result = ok ? 0 : 1 });
		}

		// A stone one level up: a new option (ItemAddOpts) at every third level while a place is free, else
		// one option a level higher (up to its skill's max level); a stone that can evolve (It_Evolution)
		// becomes that stone when it passes a third level. Returns the option changed.
		KeyValuePair<int, int> CardsStoneLevelUp(ref BasicItem stone, out bool evolved)
		{
			Item item = CardsItem(stone.id);
			evolved = (stone.level - 1) % 3 == 2 && item.It_Evolution != 0;
			if (evolved)
				stone.id = item.It_Evolution;
			stone.level++;
			stone.fail_count = 0;
			int[] ids = stone.option_id;
			int free = Array.IndexOf(ids, 0);
			List<int> options = CardsStoneOptions().Where(o => !ids.Contains(o)).ToList();
			if ((stone.level - 1) % 3 == 0 && free >= 0 && options.Count > 0)
			{
				stone.option_id[free] = options[s_CardsRandom.Next(options.Count)];
				stone.option_value[free] = 1;
				return new KeyValuePair<int, int>(stone.option_id[free], 1);
			}
			int[] values = stone.option_value;
			List<int> raisable = Enumerable.Range(0, 5).Where(i => ids[i] != 0 && values[i] < Table<Skill>("Skills").Find(k => k.Sk_ID == ids[i]).Sk_Max_Level).ToList();
			if (raisable.Count == 0)
				return new KeyValuePair<int, int>(0, 0);
			int at = raisable[s_CardsRandom.Next(raisable.Count)];
			stone.option_value[at]++;
			return new KeyValuePair<int, int>(stone.option_id[at], stone.option_value[at]);
		}

		// Enchant: the Enchants row's gold (40% more each level), a chance of its Sp_Fail_revision percent
		// that grows by as much again for each failure before (result 1: it evolved; 2: failed; 4: too little
		// gold).
		[Answers(MSG_COMMAND.CS_ITEM_ENCHANT)]
		void ItemEnchant(Link link, CS_Item_Enchant req)
		{
			User user = link.User;
			int at = user.Stones.FindIndex(st => st.sid == req.item_sid);
			if (at < 0 || user.Stones[at].level >= 16)
			{
				Send(link, MSG_COMMAND.SC_ITEM_ENCHANT, new SC_Item_Enchant { result = 3 });
				return;
			}
			BasicItem stone = user.Stones[at];
			Enchant row = CardsEnchantRow(CardsItem(stone.id));
			int gold = row.Sp_Cost_Gold + (int)(row.Sp_Cost_Gold * (stone.level - 1) * 0.4f);
			if (user.Account.iGold < gold)
			{
				Send(link, MSG_COMMAND.SC_ITEM_ENCHANT, new SC_Item_Enchant { result = 4 });
				return;
			}
			user.Account.iGold -= gold;
			double chance = row.Sp_Fail_revision / 100.0 * (1 + row.Sp_Fail_revision * stone.fail_count / 100.0);
			SC_Item_Enchant reply = new SC_Item_Enchant { result = 2 };
			if (s_CardsRandom.NextDouble() < chance)
			{
				KeyValuePair<int, int> option = CardsStoneLevelUp(ref stone, out bool evolved);
				reply = new SC_Item_Enchant { result = evolved ? 1 : 0, id = option.Key, value = option.Value };
			}
			else
				stone.fail_count++;
			user.Stones[at] = stone;
			Send(link, MSG_COMMAND.SC_ITEM_UPDATE, new SC_Item_Update { item = stone });
			CardsSendMoney(link);
			Send(link, MSG_COMMAND.SC_ITEM_ENCHANT, reply);
		}

		// Definite enchant: the Justencs row of the stone's level names the cards it takes (their character
		// and count: the account's, in no team, not locked); it always succeeds (1001: cards missing).
		[Answers(MSG_COMMAND.CS_JUST_ENCHANT)]
		void JustEnchant(Link link, CS_Just_Enchant req)
		{
			User user = link.User;
			int at = user.Stones.FindIndex(st => st.sid == req.item_sid);
			Justenc row = at < 0 ? null : Table<Justenc>("Justencs").Find(j => j.Je_level == user.Stones[at].level - 1);
			List<long> handles = req.resource_card.Where(h => h != 0).ToList();
			List<BasicCard> cards = user.Cards.Where(c => handles.Contains(c.iHandle) && c.iFavorite == 0 && !CardsInTeam(user, c.iHandle)).ToList();
			if (row == null || user.Stones[at].level >= 16 || cards.Count != handles.Count || cards.Count != row.Je_material_number || cards.Any(c => c.iId != row.Je_element_id))
			{
				Send(link, MSG_COMMAND.SC_ITEM_ENCHANT, new SC_Item_Enchant { result = 1001 });
				return;
			}
			foreach (BasicCard card in cards)
			{
				user.Cards.Remove(card);
				CardsSend(link, 2, card);
			}
			BasicItem stone = user.Stones[at];
			KeyValuePair<int, int> option = CardsStoneLevelUp(ref stone, out bool evolved);
			user.Stones[at] = stone;
			Send(link, MSG_COMMAND.SC_ITEM_UPDATE, new SC_Item_Update { item = stone });
			Send(link, MSG_COMMAND.SC_ITEM_ENCHANT, new SC_Item_Enchant { result = evolved ? 1 : 0, id = option.Key, value = option.Value });
		}

		// A stone the player may give up: the account's, not locked, on no card.
		static bool CardsStoneFree(User user, long sid)
		{
			return user.Stones.Any(st => st.sid == sid && st.favorite == 0) && !user.Cards.Any(c => c.iItemHandle != null && c.iItemHandle.Contains(sid));
		}

		// Sell: each stone (free) for its Items row's price and half that for each level.
		[Answers(MSG_COMMAND.CS_ITEM_SELL)]
		void ItemSell(Link link, CS_Item_Sell req)
		{
			User user = link.User;
			List<long> sids = req.sell_item_sid.Where(h => h != 0).Distinct().ToList();
			if (sids.Count == 0 || !sids.All(sid => CardsStoneFree(user, sid)))
			{
				Send(link, MSG_COMMAND.SC_ITEM_SELL, new SC_Item_Sell { result = 1, sell_item_sid = new long[12] });
				return;
			}
			int gold = 0;
			foreach (long sid in sids)
			{
				BasicItem stone = user.Stones.Find(st => st.sid == sid);
				Item item = CardsItem(stone.id);
				gold += item.It_Selling_Price + item.It_Selling_Price * stone.level / 2;
				user.Stones.Remove(stone);
				Send(link, MSG_COMMAND.SC_ITEM_REMOVE, new SC_Item_Remove { sid = sid });
			}
			user.Account.iGold += gold;
			CardsSendMoney(link);
			long[] sold = new long[12];
			sids.CopyTo(sold);
			Send(link, MSG_COMMAND.SC_ITEM_SELL, new SC_Item_Sell { result = 0, get_gold = gold, sell_item_sid = sold });
		}

		// Combine: the stones (free, of one value) make one new stone of that value (a shipped common or rare
		// stone), for the main stone's Enchants row's gold (1: too little gold; 2: wrong stones).
		[Answers(MSG_COMMAND.CS_ITEM_COMBINE)]
		void ItemCombine(Link link, CS_Item_Combine req)
		{
			User user = link.User;
			List<long> sids = new[] { req.main_item_sid }.Concat(req.resource_item_sid.Where(h => h != 0)).ToList();
			List<BasicItem> stones = user.Stones.Where(st => sids.Contains(st.sid)).ToList();
			bool valid = sids.Count >= 2 && sids.Distinct().Count() == sids.Count && stones.Count == sids.Count && sids.All(sid => CardsStoneFree(user, sid))
				&& stones.Select(st => CardsItem(st.id).It_Value).Distinct().Count() == 1;
			Enchant row = valid ? CardsEnchantRow(CardsItem(stones[0].id)) : null;
			if (!valid || user.Account.iGold < row.Sp_Cost_Gold)
			{
				Send(link, MSG_COMMAND.SC_ITEM_COMBINE, new SC_Item_Combine { result = valid ? (int)eSpiritStoneError.SS_ERR_NOT_ENOUGH_CG : 2 });
				return;
			}
			int value = CardsItem(stones[0].id).It_Value;
			foreach (BasicItem stone in stones)
			{
				user.Stones.Remove(stone);
				Send(link, MSG_COMMAND.SC_ITEM_REMOVE, new SC_Item_Remove { sid = stone.sid });
			}
			List<Item> kinds = Table<Item>("Items").Where(it => !it.IsUnique && it.It_Value == value).ToList();
			BasicItem made = CardsNewStone(user, kinds[s_CardsRandom.Next(kinds.Count)].It_ID);
			user.Stones.Add(made);
			user.Account.iGold -= row.Sp_Cost_Gold;
			Send(link, MSG_COMMAND.SC_ITEM_ADD, new SC_Item_Add { item = made });
			CardsSendMoney(link);
			Send(link, MSG_COMMAND.SC_ITEM_COMBINE, new SC_Item_Combine { result = 0, new_sid = made.sid });
		}

		// Option re-roll of a max level stone: its options drawn anew from ItemAddOpts (the values kept), for
		// its Enchants row's Sp_Option_refresh_cost in dimension stones (4: too few); the player then keeps
		// the old or the new (commit).
		[Answers(MSG_COMMAND.CS_ITEM_OPTION_REGRANT)]
		void ItemOptionRegrant(Link link, CS_Item_Option_Regrant req)
		{
			User user = link.User;
			int at = user.Stones.FindIndex(st => st.sid == req.item_sid);
			Enchant row = at < 0 ? null : CardsEnchantRow(CardsItem(user.Stones[at].id));
			if (row == null || user.Stones[at].level < 16 || user.Account.iGachaSavedPoint < row.Sp_Option_refresh_cost)
			{
				Send(link, MSG_COMMAND.SC_ITEM_OPTION_REGRANT, new SC_Item_Option_Regrant { result = (byte)(row == null || user.Stones[at].level < 16 ? 1 : (int)eSpiritStoneError.SS_ERR_OPTREFRESH_NOT_ENOUGH_VIP), remain_cost = user.Account.iGachaSavedPoint });
				return;
			}
			user.Account.iGachaSavedPoint -= row.Sp_Option_refresh_cost;
			BasicItem rolled = user.Stones[at];
			rolled.option_id = (int[])rolled.option_id.Clone();
			rolled.option_value = (int[])rolled.option_value.Clone();
			List<int> options = CardsStoneOptions();
			for (int i = 0; i < 5; i++)
				if (rolled.option_id[i] != 0)
				{
					List<int> left = options.Where(o => !rolled.option_id.Take(i).Contains(o)).ToList();
					rolled.option_id[i] = left[s_CardsRandom.Next(left.Count)];
				}
			user.StoneRegrants[rolled.sid] = rolled;
			Send(link, MSG_COMMAND.SC_ITEM_OPTION_REGRANT, new SC_Item_Option_Regrant { result = 0, remain_cost = user.Account.iGachaSavedPoint }, rolled);
		}

		[Answers(MSG_COMMAND.CS_ITEM_OPTION_REGRANT_COMMIT)]
		void ItemOptionRegrantCommit(Link link, CS_Item_Option_Regrant_Commit req)
		{
			User user = link.User;
			int at = user.Stones.FindIndex(st => st.sid == req.item_sid);
			if (at < 0 || !user.StoneRegrants.TryGetValue(req.item_sid, out BasicItem rolled))
			{
				Send(link, MSG_COMMAND.SC_ITEM_OPTION_REGRANT_COMMIT, new SC_Item_Option_Regrant_Commit { result = 1 });
				return;
			}
			user.StoneRegrants.Remove(req.item_sid);
			if (req.select == 1)
				user.Stones[at] = rolled;
			Send(link, MSG_COMMAND.SC_ITEM_OPTION_REGRANT_COMMIT, new SC_Item_Option_Regrant_Commit { result = 0 }, user.Stones[at]);
		}

		// Equip a free stone in a card's slot (0 empties the slot, for its Items row's price ten times in gold;
		// 4: too little); the card's stones follow (SC_Card).
		[Answers(MSG_COMMAND.CS_ITEM_EQUIP)]
		void ItemEquip(Link link, CS_Item_Equip req)
		{
			User user = link.User;
			int at = user.Cards.FindIndex(c => c.iHandle == req.card_sid);
			bool valid = at >= 0 && req.slot < 5 && (req.item_sid == 0 || user.Stones.Any(st => st.sid == req.item_sid) && !user.Cards.Any(c => c.iItemHandle != null && c.iItemHandle.Contains(req.item_sid)));
			BasicCard card = valid ? user.Cards[at] : default(BasicCard);
			long[] slots = valid ? (long[])(card.iItemHandle ?? new long[5]).Clone() : null;
			int gold = 0;
			if (valid && slots[req.slot] != 0)
				gold = CardsItem(user.Stones.Find(st => st.sid == slots[req.slot]).id).It_Selling_Price * 10;
			if (!valid || user.Account.iGold < gold)
			{
				Send(link, MSG_COMMAND.SC_ITEM_EQUIP, new SC_Item_Equip { result = valid ? 4 : 1 });
				return;
			}
			slots[req.slot] = req.item_sid;
			card.iItemHandle = slots;
			user.Cards[at] = card;
			user.Account.iGold -= gold;
			CardsSend(link, 1, card);
			if (gold > 0)
				CardsSendMoney(link);
			Send(link, MSG_COMMAND.SC_ITEM_EQUIP, new SC_Item_Equip { result = 0 });
		}

		// The managers' places, each with the seconds left before its skill can be used again.
		SC_UpdateManager CardsManagers(User user)
		{
			Manager[] places = new Manager[6];
			for (int i = 0; i < 6; i++)
				places[i] = new Manager { manager_card_handle = user.Managers[i], remain_cooltime = user.Managers[i] == 0 ? 0 : (int)Math.Max(0, Math.Ceiling((user.ManagersReady[i] - DateTime.Now).TotalSeconds)) };
			return new SC_UpdateManager { updated_manager = places };
		}

		[Answers(MSG_COMMAND.CS_MANAGER_INFO)]
		void ManagerInfo(Link link, CS_ManagerInfo req)
		{
			Send(link, MSG_COMMAND.SC_UPDATE_MANAGER, CardsManagers(link.User));
		}

		// The managers' places as the client now wants them: kept when each card is the account's, a manager
		// of that place's position (sponsor, trainer, scout), in no team, in one place only, and a sub place
		// only at the account level that opens it (40, 70, 100); a card new to its place may use its skill at
		// once. The reply lists the places as the account holds them.
		[Answers(MSG_COMMAND.CS_UPDATE_MANAGER)]
		void UpdateManager(Link link, CS_UpdateManager req)
		{
			User user = link.User;
			eChPosition[] positions = { eChPosition.SP, eChPosition.TR, eChPosition.CT };
			int[] subLevels = { 40, 70, 100 };
			long[] wanted = req.manager_card ?? new long[6];
			bool valid = wanted.Where(h => h != 0).Distinct().Count() == wanted.Count(h => h != 0);
			for (int i = 0; i < 6 && valid; i++)
			{
				if (wanted[i] == 0)
					continue;
				BasicCard card = user.Cards.Find(c => c.iHandle == wanted[i]);
				Character character = card.iHandle == 0 ? null : CardsCharacter(card.iId);
				valid = character != null && character.Ch_Position == positions[i % 3] && !user.Teams.Any(t => t.iCardHandle.Contains(card.iHandle))
					&& (i < 3 || user.Account.iHomeLv >= subLevels[i % 3]);
			}
			if (valid)
				for (int i = 0; i < 6; i++)
				{
					if (user.Managers[i] != wanted[i])
						user.ManagersReady[i] = DateTime.Now;
					user.Managers[i] = wanted[i];
				}
			Send(link, MSG_COMMAND.SC_UPDATE_MANAGER, CardsManagers(user));
		}

		// A manager's skill (its Characters row's Skill_Main_ID, the shipped Skills row): gold, BP or stamina
		// as its effects give them at the card's level and skill level (NumValCalculator, as the client shows
		// them), then its cool time (the row's, shortened by the card's limit breaks). Fails: 4 the card
		// isn't in a manager's place, 6 the skill is missing, 7 it is cooling down.
		[Answers(MSG_COMMAND.CS_USE_SKILL)]
		void UseSkill(Link link, CS_UseSkill req)
		{
			User user = link.User;
			int place = req.card_handle == 0 ? -1 : Array.IndexOf(user.Managers, req.card_handle);
			BasicCard card = place < 0 ? default(BasicCard) : user.Cards.Find(c => c.iHandle == req.card_handle);
			Character character = place < 0 ? null : CardsCharacter(card.iId);
			Skill skill = character == null ? null : Table<Skill>("Skills").Find(k => k.Sk_ID == character.Skill_Main_ID);
			int fail = place < 0 ? 4 : skill == null ? 6 : user.ManagersReady[place] > DateTime.Now ? 7 : -1;
			if (fail >= 0)
			{
				Send(link, MSG_COMMAND.SC_USE_SKILL_FAIL, new SC_UseSkillFail { fail_reason = (byte)fail });
				return;
			}
			Account a = user.Account;
			// As InvenCard has them for a manager: the main skill level 1 (2 when it can't evolve), the
			// passive level its limit breaks and one (iSkillLv).
			int skillLevel = character.IsEvolutionable ? 1 : 2;
			int passiveLevel = card.iSkillLv;
			bool money = false, stsp = false;
			for (int i = 0; i < skill.SkEffectInfoList.Length; i++)
			{
				int value = (int)NumValCalculator.CalcSkillEffectValue(skill, i, card.iLv, skillLevel);
				switch ((eSKEFFECT)skill.SkEffectInfoList[i].Sk_Effect)
				{
					case eSKEFFECT.SK_Eff_GainGold: a.iGold += value; money = true; break;
					case eSKEFFECT.SK_Eff_GainBP: a.iSpirit = Math.Min(a.iMaxSpirit, a.iSpirit + value); stsp = true; break;
					case eSKEFFECT.SK_Eff_GainST: a.iStamina = Math.Min(a.iMaxStamina, a.iStamina + value); stsp = true; break;
				}
			}
			user.Account = a;
			int cool = NumValCalculator.CalcSkillCoolTime(skill, passiveLevel);
			user.ManagersReady[place] = DateTime.Now.AddSeconds(cool);
			if (money)
				CardsSendMoney(link);
			if (stsp)
				SendStaminaSpirit(link);
			Send(link, MSG_COMMAND.SC_USE_SKILL, new SC_UseSkill { card_handle = card.iHandle, remain_cooltime = cool });
		}
	}
}
