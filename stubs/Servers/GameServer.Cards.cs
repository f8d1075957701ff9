// The servers' stand-in's card answers (see GameServer.cs): the account's cards, teams, spirit stones and
// managers, and what the card management screens ask of them (card list, formation, enchant, evolution,
// sell, lock, specialize, spirit stones, managers).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Servers
{
	public partial class GameServer
	{
		// What a new account holds besides its team: a reserve of two more cards of each of its team's
		// characters (materials to enchant, evolve or sell; a card's twin breaks its limit).
		void CardsNewAccount(User user)
		{
			foreach (int id in user.Teams[0].iCardHandle.Where(h => h != 0).Select(h => user.Cards.Find(c => c.iHandle == h).iId).ToList())
				for (int i = 0; i < 2; i++)
					user.Cards.Add(CardsNew(user, id));
		}

		List<Character> CardsCharacters() { return Table<Character>("Characters").Concat(Table<Character>("Character2s")).ToList(); }
		Character CardsCharacter(int id) { return CardsCharacters().Find(c => c.Ch_ID == id); }

		static BasicCard CardsNew(User user, int id)
		{
			long handle = user.NextCardHandle();
			return new BasicCard { iHandle = handle, iId = id, iLv = 1, iMaxExp = 100, iSkillLv = 1, iPassiveLv = new byte[] { 1, 0, 0, 0 }, iItemHandle = new long[5], iCreate_Date = handle };
		}

		static bool CardsInTeam(User user, long handle) { return user.Teams.Any(t => t.iCardHandle.Contains(handle)); }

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
	}
}
