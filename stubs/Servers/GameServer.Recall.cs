// The servers' stand-in's recall (see GameServer.cs, GameServer.Shop.cs): the characters the recall
// setting names are recalled this week (the market's week, GameServer.Market.cs), recall id n the n-th;
// an account swaps all its cards of one of them, once, for a character it picks of the same rarity and
// type (the shipped Characters rows MsgBoxRecall offers), each card at its own evolution stage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Servers
{
	/// <summary>What recall keeps of an account.</summary>
	public partial class User
	{
		/// <summary>The recall ids the account has used, by the week of the recall.</summary>
		public readonly Dictionary<int, int> Recalled = new Dictionary<int, int>();
	}

	public partial class GameServer
	{
		// The recall setting's characters: recall id n is the n-th.
		int[] RecallCharacters()
		{
			return m_Settings.Recall.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
		}

		bool RecallUsed(User user, int id) { return user.Recalled.TryGetValue(id, out int week) && week == MarketWeek(); }

		// Pushed at login: this week's recalls, from the week's start to its end.
		void SendRecallInfo(Link link)
		{
			DateTime now = DateTime.Now, end = MarketSeasonEnd(1);
			int[] ids = RecallCharacters();
			BasicRecallInfo[] infos = ids.Select((ch, i) => new BasicRecallInfo
			{
				recall_id = i + 1, card_base_id = ch, is_recalled = (byte)(RecallUsed(link.User, i + 1) ? 1 : 0),
				start_date = Fixed(end.AddDays(-7).ToString("yyyy-MM-dd HH:mm:ss"), 20), end_date = Fixed(end.ToString("yyyy-MM-dd HH:mm:ss"), 20),
				remain_time = SecondsUntil(end)
			}).ToArray();
			Send(link, MSG_COMMAND.SC_RECALL_INFO, new SC_RecallInfo
			{
				year = (short)now.Year, month = (short)now.Month, day = (short)now.Day,
				hour = (short)now.Hour, minute = (short)now.Minute, second = (short)now.Second, count = infos.Length
			}, infos.Cast<object>().ToArray());
		}

		// A character's forms by evolution stage: its base, then each Evolutions row's result (Ch_Evolution1).
		List<Character> RecallStages(int number)
		{
			List<Character> stages = new List<Character>();
			for (Character ch = CardsCharacter(number); ch != null && stages.Count < 8; )
			{
				stages.Add(ch);
				Evolution row = ch.Ch_Evolution1 == 0 ? null : Table<Evolution>("Evolutions").Find(e => e.Key == ch.Ch_Evolution1);
				ch = row == null ? null : CardsCharacter(row.Evol_Result);
			}
			return stages;
		}

		// The recall asked for this week, not used yet; the target a base player character of the recalled
		// one's rarity and type (as MsgBoxRecall lists them); the account's cards of it, none in a team or
		// a manager's place. Each becomes the target's form at its stage (its last form when it has fewer).
		[Answers(MSG_COMMAND.CS_NEW_RECALL_UPDATE)]
		void RecallUpdate(Link link, CS_New_RecallUpdate req)
		{
			User user = link.User;
			int[] ids = RecallCharacters();
			Character recalled = req.recall_id >= 1 && req.recall_id <= ids.Length ? CardsCharacter(ids[req.recall_id - 1]) : null;
			Character target = CardsCharacter(req.target_base_id);
			List<BasicCard> cards = recalled == null ? new List<BasicCard>() : user.Cards.Where(c => CardsCharacter(c.iId)?.Ch_Number == recalled.Ch_Number).ToList();
			bool ok = recalled != null && target != null && !RecallUsed(user, req.recall_id) && cards.Count > 0
				&& cards.All(c => !CardsInTeam(user, c.iHandle))
				&& target.IsRecallRewardable && target.Ch_Sorttype_Enum == eChSortType.PLAYER && !target.IsEvolutioned && !target.IsSpecial
				&& target.Ch_Value == recalled.Ch_Value && target.Ch_Appear <= recalled.Ch_Appear && target.Ch_Type == recalled.Ch_Type && target.Key != recalled.Key;
			if (!ok)
			{
				Send(link, MSG_COMMAND.SC_NEW_RECALL_UPDATE, new SC_New_RecallUpdate { error_code = 1, recall_id = req.recall_id });
				return;
			}
			List<Character> from = RecallStages(recalled.Ch_Number), to = RecallStages(target.Ch_ID);
			long date = DateTimeOffset.Now.ToUnixTimeSeconds();
			List<ShortRecall_Info> changed = new List<ShortRecall_Info>();
			foreach (BasicCard kept in cards)
			{
				int at = user.Cards.FindIndex(c => c.iHandle == kept.iHandle), stage = Math.Max(0, from.FindIndex(ch => ch.Ch_ID == kept.iId));
				BasicCard card = user.Cards[at];
				card.iId = to[Math.Min(stage, to.Count - 1)].Ch_ID;
				card.iCreate_Date = date;
				user.Cards[at] = card;
				changed.Add(new ShortRecall_Info { inven_sid = card.iHandle, target_id = card.iId });
			}
			user.Recalled[req.recall_id] = MarketWeek();
			Send(link, MSG_COMMAND.SC_NEW_RECALL_UPDATE, new SC_New_RecallUpdate { error_code = 0, recall_id = req.recall_id, create_date = date, count = changed.Count },
				changed.Cast<object>().ToArray());
		}
	}
}
