/*
 * Maps each request command the client sends to the server responses that must arrive before that
 * request counts as answered, and tracks those responses as they come in. Create picks the
 * expected responses for a sent command in one switch and builds an instance through the private
 * constructor, which turns each argument into a set of commands. The instance keeps these sets as
 * alternatives: every command in a set must arrive, in any order, and emptying any one set
 * finishes the wait. OnRecv removes each received command from the sets and reports whether it was
 * expected and whether some set has now emptied. Because the sets shrink in place, one instance
 * tracks one send and has nothing left to match once a set has emptied.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class ResponseMsgInfo
{
	/// <summary>
	/// The request command this instance waits on. It is set once in the constructor and can only
	/// be read from outside the class.
	/// </summary>
	public MSG_COMMAND SendMsgCmd
	{
		get;
		private set;
	}
	
	/// <summary>
	/// Each HashSet is one group of responses that must all arrive, in any order. The list holds
	/// alternative groups, for example a success group and a failure group, and emptying any one of
	/// them completes the wait. OnRecv shrinks these sets, so this field is the instance's progress
	/// state. Duplicate commands within one group collapse into a single entry and only need to
	/// arrive once.
	/// </summary>
	List<HashSet<MSG_COMMAND>> m_ResponseMsgCmds = new List<HashSet<MSG_COMMAND>>();

	/// <summary>
	/// Private, so Create is the only way to build an instance. Each argument becomes one group in
	/// argument order: a bare MSG_COMMAND gives a group of one, and a MSG_COMMAND[] or other
	/// IEnumerable&lt;MSG_COMMAND&gt; gives a group of all its elements. Arguments of any other
	/// type are skipped without error. For example, (cmd, A, new[] { B, C }) yields the groups {A}
	/// and {B, C}.
	/// </summary>
	ResponseMsgInfo(MSG_COMMAND sendMsgCmd, params object[] args)
	{
		SendMsgCmd = sendMsgCmd;
		foreach (object o in args)
		{
			// A boxed enum value matches this test. An array does not, so arrays fall through to
			// the IEnumerable branch.
			if (o is MSG_COMMAND)
			{
				HashSet<MSG_COMMAND> oneResponseCmd = new HashSet<MSG_COMMAND>();
				// Unboxing a boxed enum to its underlying type is allowed, so this double cast
				// only works while MSG_COMMAND's underlying type is ushort. With any other
				// underlying type, the unboxing throws InvalidCastException.
				oneResponseCmd.Add((MSG_COMMAND)(ushort)o);
				m_ResponseMsgCmds.Add(oneResponseCmd);
			}
			else if (o is IEnumerable<MSG_COMMAND>)
			{
				// Copying the sequence into a new set means later removals in OnRecv never touch
				// the caller's array. Repeated elements are reduced to one.
				m_ResponseMsgCmds.Add(new HashSet<MSG_COMMAND>(o as IEnumerable<MSG_COMMAND>));
			}
		}
	}
	
	/// <summary>
	/// Builds the expected-response tracker for one sent command. The shape of the arguments in
	/// each case decides whether responses are all required together (one array) or are
	/// alternatives (separate arguments).
	/// </summary>
	public static ResponseMsgInfo Create(MSG_COMMAND sendMsgCmd)
	{
		// Stays null unless a case below matches.
		ResponseMsgInfo responseMsgInfo = null;

		// The switch has no default branch. Any command without a case returns null, so callers
		// must check the result before calling OnRecv on it.
		switch (sendMsgCmd)
		{
		// Both login requests share one expectation: a single group of eight responses. The wait
		// finishes only after all eight have arrived, in any order. None of them is an
		// alternative, so no single reply ends the wait early.
		case MSG_COMMAND.CS_XIGNCODE_LOGIN:
		case MSG_COMMAND.CS_LOGIN:
			responseMsgInfo = new ResponseMsgInfo(
					sendMsgCmd, new MSG_COMMAND[] { MSG_COMMAND.SC_LOGIN, MSG_COMMAND.SC_ALL_BASIC_DATA, MSG_COMMAND.SC_ALL_TEAM_DATA, MSG_COMMAND.SC_ALL_NORMAL_MATCH
						, MSG_COMMAND.SC_UPDATE_MANAGER, MSG_COMMAND.SC_CASH_LIST, MSG_COMMAND.SC_CHAIN_MISSION_LIST, MSG_COMMAND.SC_SERVERDATE }
					);
			break;
		// One group of two: both SC_BOX and SC_CARD must arrive. Receiving SC_CARD first leaves
		// {SC_BOX}, and the wait only completes when SC_BOX follows.
		case MSG_COMMAND.CS_BOX:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, new MSG_COMMAND[] { MSG_COMMAND.SC_BOX, MSG_COMMAND.SC_CARD });
			break;
		case MSG_COMMAND.CS_UPDATE_TEAM:
			// A bare command gives a single group of one, so the first SC_UPDATE_TEAM received
			// completes the wait.
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_UPDATE_TEAM);
			break;
		case MSG_COMMAND.CS_MATCH_COMPLETE:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_MATCH_COMPLETE);
			break;
		// Three groups: {SC_MATCH_START, SC_UPDATE_STSP}, {SC_MATCHSTART_FAIL} and
		// {SC_MATCH_START}. If SC_MATCH_START arrives first, OnRecv removes it from the first
		// group, leaving one entry, then empties the third group and reports completion. If
		// SC_UPDATE_STSP arrives first, the later SC_MATCH_START empties the first group and the
		// loop stops before the third. Either way, SC_MATCH_START completes the wait, and
		// SC_MATCHSTART_FAIL alone also does.
		case MSG_COMMAND.CS_MATCH_START:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, new MSG_COMMAND[] { MSG_COMMAND.SC_MATCH_START, MSG_COMMAND.SC_UPDATE_STSP }
			                                      , new MSG_COMMAND[] { MSG_COMMAND.SC_MATCHSTART_FAIL }
			                                      , new MSG_COMMAND[] { MSG_COMMAND.SC_MATCH_START });
			break;
		case MSG_COMMAND.CS_ENCHANT:
			// Mixing an array for the success reply with a bare command for the failure reply
			// still yields two one-element groups, {SC_ENCHANT} and {SC_ENCHANT_FAIL}. Whichever
			// arrives first completes the wait.
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, new MSG_COMMAND[] { MSG_COMMAND.SC_ENCHANT }, MSG_COMMAND.SC_ENCHANT_FAIL);
			break;
		case MSG_COMMAND.CS_UPDATE_MANAGER:
			// The same response also appears in the login group and in the CS_MANAGER_INFO case,
			// so it can satisfy more than one kind of pending request.
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_UPDATE_MANAGER);
			break;
		case MSG_COMMAND.CS_USE_SKILL:
			// Two bare commands form two alternative groups. The success reply or the failure
			// reply, whichever comes first, finishes the wait.
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_USE_SKILL, MSG_COMMAND.SC_USE_SKILL_FAIL);
			break;
		case MSG_COMMAND.CS_SELL_CARD:
			// A single group of three: the sale is answered only after the sale reply, the money
			// update and the card update have all arrived.
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, new MSG_COMMAND[] { MSG_COMMAND.SC_SELL_CARD, MSG_COMMAND.SC_UPDATE_MONEY, MSG_COMMAND.SC_CARD });
			break;
		case MSG_COMMAND.CS_EVOLUTION:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_EVOLUTION, MSG_COMMAND.SC_EVOLUTION_FAIL);
			break;
		case MSG_COMMAND.CS_DUMMY_LOGIN:
			// Like the full login case, but only two responses must both arrive.
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, new MSG_COMMAND[] { MSG_COMMAND.SC_DUMMY_LOGIN, MSG_COMMAND.SC_SERVERDATE });
			break;
		case MSG_COMMAND.CS_REQUEST_STSP:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_REQUEST_STSP);
			break;
		case MSG_COMMAND.CS_MISSION_REWARD:
			// One-element arrays behave the same as bare commands here, giving two alternative
			// groups: success or failure.
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, new MSG_COMMAND[] { MSG_COMMAND.SC_MISSION_REWARD }
			                                      , new MSG_COMMAND[] { MSG_COMMAND.SC_MISSION_REWARD_FAIL });
			break;
		case MSG_COMMAND.CS_MISSION_REWARD_ALL:
			// This case shares its failure group's command with CS_MISSION_REWARD, so
			// SC_MISSION_REWARD_FAIL completes either request.
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, new MSG_COMMAND[] { MSG_COMMAND.SC_MISSION_REWARD_ALL }
			                                      , new MSG_COMMAND[] { MSG_COMMAND.SC_MISSION_REWARD_FAIL });
			break;
		case MSG_COMMAND.CS_REFRESH_SPECIAL_MATCH:
			// The response name differs from the request name, so the pairing must come from this
			// table rather than from matching names.
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_ALL_SPECIAL_MATCH);
			break;
		case MSG_COMMAND.CS_CHAIN_MISSION_LIST:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_CHAIN_MISSION_LIST);
			break;
		case MSG_COMMAND.CS_SPONSOR_LIST:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_SPONSOR_LIST);
			break;
		case MSG_COMMAND.CS_SPONSOR_CHANGE:
			// The success group and the failure group are alternatives, so either reply completes
			// the wait.
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, new MSG_COMMAND[] { MSG_COMMAND.SC_SPONSOR_CHANGE }
			                                      , new MSG_COMMAND[] { MSG_COMMAND.SC_SPONSOR_CHANGE_FAIL });
			break;
		case MSG_COMMAND.CS_SPONSOR_ADD:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_SPONSOR_ADD);
			break;
		case MSG_COMMAND.CS_SPONSOR_MISSION_REWARD:
			// Both sponsor mission reward requests use the same failure command as their second
			// alternative.
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, new MSG_COMMAND[] { MSG_COMMAND.SC_SPONSOR_MISSION_REWARD }
			                                      , new MSG_COMMAND[] { MSG_COMMAND.SC_SPONSOR_MISSION_REWARD_FAIL });
			break;
		case MSG_COMMAND.CS_SPONSOR_MISSION_REWARD_ALL:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, new MSG_COMMAND[] { MSG_COMMAND.SC_SPONSOR_MISSION_REWARD_ALL }
			                                      , new MSG_COMMAND[] { MSG_COMMAND.SC_SPONSOR_MISSION_REWARD_FAIL });
			break;
		case MSG_COMMAND.CS_FRIEND_AND_RECOMMEND:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_FRIEND_AND_RECOMMEND);
			break;
		case MSG_COMMAND.CS_FRIEND:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_FRIEND);
			break;
		case MSG_COMMAND.CS_FRIEND_REQUEST:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_FRIEND_REQUEST);
			break;
		case MSG_COMMAND.CS_FRIEND_RESPONSE:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_FRIEND_RESPONSE);
			break;
		case MSG_COMMAND.CS_FRIEND_DELETE:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_FRIEND_DELETE);
			break;
		case MSG_COMMAND.CS_UPDATE_PASSIVE:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_UPDATE_PASSIVE);
			break;
		case MSG_COMMAND.CS_ALLSTAR_CREATE:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_ALLSTAR_CREATE);
			break;
		case MSG_COMMAND.CS_ALLSTAR_LIST:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_ALLSTAR_LIST);
			break;
		case MSG_COMMAND.CS_MY_ALLSTAR:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_MY_ALLSTAR);
			break;
		case MSG_COMMAND.CS_ALLSTAR_JOIN:
			// Success or a join failure completes the wait, with one group each.
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_ALLSTAR_JOIN, MSG_COMMAND.SC_ALLSTAR_JOIN_FAIL);
			break;
		case MSG_COMMAND.CS_ENTER_ROOM:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_ENTER_ROOM);
			break;
		case MSG_COMMAND.CS_ALLSTAR_MATCH_START:
			// Two alternative groups, exactly as in the other start-or-fail cases.
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_ALLSTAR_MATCH_START, MSG_COMMAND.SC_ALLSTAR_MATCH_START_FAIL);
			break;
		case MSG_COMMAND.CS_ALLSTAR_MATCH_COMPLETE:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_ALLSTAR_MATCH_COMPLETE);
			break;
		case MSG_COMMAND.CS_ALLSTAR_REWARD:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_ALLSTAR_REWARD);
			break;
		case MSG_COMMAND.CS_ALLSTAR_GET_REWARD:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_ALLSTAR_GET_REWARD);
			break;
		case MSG_COMMAND.CS_DEFAULT_CARD:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_DEFAULT_CARD);
			break;
		case MSG_COMMAND.CS_TRANSFER_MARKET:
			// Both the market reply and the transfer update must arrive before this request counts
			// as answered.
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, new MSG_COMMAND[] { MSG_COMMAND.SC_TRANSFER_MARKET, MSG_COMMAND.SC_TRANSFER_UPDATE });
			break;
		case MSG_COMMAND.CS_TRANSFER_RELOAD:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_TRANSFER_RELOAD);
			break;
		case MSG_COMMAND.CS_TRANSFER_SLOT_PLUS:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_TRANSFER_SLOT_PLUS);
			break;
		case MSG_COMMAND.CS_TRANSFER_BUY:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_TRANSFER_BUY);
			break;
		case MSG_COMMAND.CS_MAIL_LOAD:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_MAIL_LOAD);
			break;
		case MSG_COMMAND.CS_MAIL_OPEN:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_MAIL_OPEN);
			break;
		case MSG_COMMAND.CS_MAIL_DELETE:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_MAIL_DELETE);
			break;
		case MSG_COMMAND.CS_MAIL_ITEM_RECEIVE:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_MAIL_ITEM_RECEIVE);
			break;
		case MSG_COMMAND.CS_MAIL_ITEM_RECEIVE_ALL:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_MAIL_ITEM_RECEIVE_ALL);
			break;
		case MSG_COMMAND.CS_MAIL_DELETE_ALL:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_MAIL_DELETE_ALL);
			break;
		case MSG_COMMAND.CS_MAIL_WRITE:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_MAIL_WRITE);
			break;
		case MSG_COMMAND.CS_FRIEND_FIND:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_FRIEND_FIND);
			break;
		case MSG_COMMAND.CS_SHOP_ST:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_SHOP_ST);
			break;
		case MSG_COMMAND.CS_SHOP_LP:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_SHOP_LP);
			break;
		case MSG_COMMAND.CS_EXTEND_INVEN:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_EXTEND_INVEN);
			break;
		case MSG_COMMAND.CS_EXTEND_ITEM_INVEN:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_EXTEND_ITEM_INVEN);
			break;
		// Both purchase requests wait for the same single response. Once an instance exists, it
		// cannot tell which of the two sends it came from except through SendMsgCmd.
		case MSG_COMMAND.CS_PURCHASE_TRANSACTION:
		case MSG_COMMAND.CS_PURCHASE_TRANSACTION_LEBI:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_PURCHASE_TRANSACTION);
			break;
		// Both stone purchase requests share one single-response group.
		case MSG_COMMAND.CS_BUY_STONE:
		case MSG_COMMAND.CS_BUY_STONE_FOR_LEBI:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_BUY_STONE);
			break;
		case MSG_COMMAND.CS_SET_NICKNAME:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_SET_NICKNAME);
			break;
		case MSG_COMMAND.CS_REVIEW:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_REVIEW);
			break;
		case MSG_COMMAND.CS_PROFILE:
			// Profile requests finish on either the profile data or the profile failure reply.
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_PROFILE, MSG_COMMAND.SC_PROFILE_FAIL);
			break;
		case MSG_COMMAND.CS_RECOMMEND_COUNT:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_RECOMMEND_COUNT);
			break;
		case MSG_COMMAND.CS_GACHA:
			// Two alternative groups: gacha success or gacha failure.
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_GACHA, MSG_COMMAND.SC_GACHA_FAIL);
			break;
		case MSG_COMMAND.CS_COLLECTION_LIST:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_COLLECTION_LIST);
			break;
		case MSG_COMMAND.CS_COLLECTION_REWARD:
			// Two alternative groups: reward success or reward failure.
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_COLLECTION_REWARD, MSG_COMMAND.SC_COLLECTION_REWARD_FAIL);
			break;
		case MSG_COMMAND.CS_TUTORIAL:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_TUTORIAL);
			break;
		case MSG_COMMAND.CS_DISPLAY:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_DISPLAY);
			break;
		case MSG_COMMAND.CS_COLOSSEUM_INFO:
			// One group of two: the remaining-count reply and the info reply must both arrive, in
			// any order.
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, new MSG_COMMAND[] { MSG_COMMAND.SC_COLOSSEUM_REMAIN_COUNT, MSG_COMMAND.SC_COLOSSEUM_INFO });
			break;
		case MSG_COMMAND.CS_COLOSSEUM_START:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_COLOSSEUM_START);
			break;
		case MSG_COMMAND.CS_COLOSSEUM_COMPLETE:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_COLOSSEUM_COMPLETE);
			break;
		case MSG_COMMAND.CS_COLOSSEUM_RESET:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_COLOSSEUM_RESET);
			break;
		case MSG_COMMAND.CS_COLOSSEUM_REWARD:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_COLOSSEUM_REWARD);
			break;
		case MSG_COMMAND.CS_COLOSSEUM_CHANGE_RANK_PAGE:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_COLOSSEUM_CHANGE_RANK_PAGE);
			break;
		case MSG_COMMAND.CS_CARD_LOCK:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_CARD_LOCK);
			break;
		case MSG_COMMAND.CS_TUTORIAL_RESET:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_TUTORIAL_RESET);
			break;
		case MSG_COMMAND.CS_GACHA_PAGE:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_GACHA_PAGE);
			break;
		case MSG_COMMAND.CS_ITEM_LIST:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_ITEM_LIST);
			break;
		// Two different enchant requests are both answered by SC_ITEM_ENCHANT.
		case MSG_COMMAND.CS_JUST_ENCHANT:
		case MSG_COMMAND.CS_ITEM_ENCHANT:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_ITEM_ENCHANT);
			break;
		case MSG_COMMAND.CS_ITEM_SELL:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_ITEM_SELL);
			break;
		case MSG_COMMAND.CS_ITEM_EVOL:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_ITEM_EVOL);
			break;
		case MSG_COMMAND.CS_ITEM_EQUIP:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_ITEM_EQUIP);
			break;
		case MSG_COMMAND.CS_REGISTER_SUPPORT:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_REGISTER_SUPPORT);
			break;
		case MSG_COMMAND.CS_GALAXY_INFO:
			// Here the second alternative is an error reply rather than a failure reply, but it
			// completes the wait just the same.
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_GALAXY_INFO, MSG_COMMAND.SC_GALAXY_INFO_ERROR);
			break;
		case MSG_COMMAND.CS_GALAXY_MATCH_TARGET:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_GALAXY_MATCH_TARGET);
			break;
		case MSG_COMMAND.CS_GALAXY_MATCH_START:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_GALAXY_MATCH_START);
			break;
		case MSG_COMMAND.CS_GALAXY_MATCH_COMPLETE:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_GALAXY_MATCH_COMPLETE);
			break;
		case MSG_COMMAND.CS_GALAXY_LEAGUE_REWARD:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_GALAXY_LEAGUE_REWARD);
			break;
		case MSG_COMMAND.CS_GALAXY_LEAGUE_RESET:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_GALAXY_LEAGUE_RESET);
			break;
		case MSG_COMMAND.CS_GALAXY_RANK:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_GALAXY_RANK);
			break;
		case MSG_COMMAND.CS_SHOP_GLOBE:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_SHOP_GLOBE);
			break;
		case MSG_COMMAND.CS_USE_GIFTBOX:
			// One group: the giftbox update and the use reply must both be received.
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, new MSG_COMMAND[] { MSG_COMMAND.SC_UPDATE_GIFTBOX, MSG_COMMAND.SC_USE_GIFTBOX });
			break;
		case MSG_COMMAND.CS_LOVE_RESULT:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_LOVE_RESULT);
			break;
		case MSG_COMMAND.CS_REQUEST_BOSSMILEAGE:
			// The request is answered by an update-style command whose name differs from the
			// request name.
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_UPDATE_BOSSMILEAGE);
			break;
		case MSG_COMMAND.CS_EVENT_SCOUT_INFO:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_EVENT_SCOUT_INFO);
			break;
		case MSG_COMMAND.CS_BUY_EVENT_SCOUT:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_BUY_EVENT_SCOUT);
			break;
		case MSG_COMMAND.CS_REQUEST_EVENT_MILEAGE:
			// Same pattern as the boss mileage case: a request answered by an update command.
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_UPDATE_EVENT_MILEAGE);
			break;
		case MSG_COMMAND.CS_EVENT_SCOUT2_INFO:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_EVENT_SCOUT2_INFO);
			break;
		case MSG_COMMAND.CS_BUY_EVENT_SCOUT2:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_BUY_EVENT_SCOUT2);
			break;
		case MSG_COMMAND.CS_ARENA_INFO:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_ARENA_INFO);
			break;
		case MSG_COMMAND.CS_ARENA_TARGET_INFO:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_ARENA_TARGET_INFO);
			break;
		case MSG_COMMAND.CS_ARENA_MATCH_START:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_ARENA_MATCH_START);
			break;
		case MSG_COMMAND.CS_ARENA_MATCH_COMPLETE:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_ARENA_MATCH_COMPLETE);
			break;
		case MSG_COMMAND.CS_ARENA_REFRESH:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_ARENA_REFRESH);
			break;
		case MSG_COMMAND.CS_ARENA_DUMMY_LOAD:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_ARENA_DUMMY_LOAD);
			break;
		case MSG_COMMAND.CS_GC_COMPLETE:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_GC_COMPLETE);
			break;
		case MSG_COMMAND.CS_CARD_LIST:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_CARD_LIST);
			break;
		case MSG_COMMAND.CS_SPECIAL_ENCHANT:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_SPECIAL_ENCHANT);
			break;
		case MSG_COMMAND.CS_MANAGER_INFO:
			// This manager-info request waits for the same response that CS_UPDATE_MANAGER waits
			// for.
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_UPDATE_MANAGER);
			break;
		case MSG_COMMAND.CS_MATCH_PACKAGE:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_MATCH_PACKAGE);
			break;
		case MSG_COMMAND.CS_DEFAULT_PACKAGE:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_DEFAULT_PACKAGE);
			break;
		case MSG_COMMAND.CS_SERVERDATE:
			// The same response is also one of the members the login groups require.
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_SERVERDATE);
			break;
		case MSG_COMMAND.CS_SHOP_MATCH:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_SHOP_MATCH);
			break;
		case MSG_COMMAND.CS_SHOP_MATCH_LIST:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_SHOP_MATCH_LIST);
			break;
		case MSG_COMMAND.CS_QUIE_REWARD:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_QUIE_REWARD);
			break;
		case MSG_COMMAND.CS_BBS_LIST_BEST:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_BBS_LIST_BEST);
			break;
		case MSG_COMMAND.CS_BBS_LIST:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_BBS_LIST);
			break;
		case MSG_COMMAND.CS_BBS_DEL:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_BBS_DEL);
			break;
		case MSG_COMMAND.CS_BBS_ADD:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_BBS_ADD);
			break;
		case MSG_COMMAND.CS_BBS_RECOMMEND:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_BBS_RECOMMEND);
			break;
		case MSG_COMMAND.CS_FIRST_INFO:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_FIRST_INFO);
			break;
		case MSG_COMMAND.CS_HOPE_START:
			// The start and complete hope requests share SC_HOPE_FAIL as their failure
			// alternative.
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, new MSG_COMMAND[] { MSG_COMMAND.SC_HOPE_START }
			                                      , new MSG_COMMAND[] { MSG_COMMAND.SC_HOPE_FAIL }); 
			break;
		case MSG_COMMAND.CS_HOPE_COMPLETE:
			// A separate instance is created for each send, so a pending start and a pending
			// complete each have their own failure group to empty.
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, new MSG_COMMAND[] { MSG_COMMAND.SC_HOPE_COMPLETE }
			                                      , new MSG_COMMAND[] { MSG_COMMAND.SC_HOPE_FAIL }); 
			break;
		case MSG_COMMAND.CS_HOPE_INFO:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_HOPE_INFO);
			break;
		case MSG_COMMAND.CS_BUY_VIP_STORE:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_BUY_VIP_STORE);
			break;
		case MSG_COMMAND.CS_ITEM_COMBINE:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_ITEM_COMBINE);
			break;
		case MSG_COMMAND.CS_CHARACTER_CHAIN:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_CHARACTER_CHAIN);
			break;
		case MSG_COMMAND.CS_MINI_COLLECTION:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_MINI_COLLECTION);
			break;
		case MSG_COMMAND.CS_CHANNEL_JOIN:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_CHANNEL_JOIN);
			break;
		case MSG_COMMAND.CS_CHANNEL_DISCONNECT:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_CHANNEL_DISCONNECT);
			break;
		case MSG_COMMAND.CS_SET_PLAYER:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_SET_PLAYER);
			break;
		case MSG_COMMAND.CS_TALK_SWITCH:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_TALK_SWITCH);
			break;
		case MSG_COMMAND.CS_VIP_STORE_BUYABLE:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_VIP_STORE_BUYABLE);
			break;
		case MSG_COMMAND.CS_MAIN_TEAM:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_MAIN_TEAM);
			break;
		case MSG_COMMAND.CS_PING:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_PING);
			break;
		case MSG_COMMAND.CS_WALL_JUNG_EK:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_WALL_JUNG_EK);
			break;
		case MSG_COMMAND.CS_GALAXY_MATCH_REWARD_INFO:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_GALAXY_MATCH_REWARD_INFO);
			break;
		case MSG_COMMAND.CS_GALAXY_EARN_MATCH_REWARD:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_GALAXY_EARN_MATCH_REWARD);
			break;
		case MSG_COMMAND.CS_ITEM_OPTION_REGRANT:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_ITEM_OPTION_REGRANT);
			break;
		case MSG_COMMAND.CS_ITEM_OPTION_REGRANT_COMMIT:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_ITEM_OPTION_REGRANT_COMMIT);
			break;
		case MSG_COMMAND.CS_MATCH_BBS_LIST_BEST:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_MATCH_BBS_LIST_BEST);
			break;
		case MSG_COMMAND.CS_MATCH_BBS_LIST:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_MATCH_BBS_LIST);
			break;
		case MSG_COMMAND.CS_MATCH_BBS_DEL:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_MATCH_BBS_DEL);
			break;
		case MSG_COMMAND.CS_MATCH_BBS_ADD:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_MATCH_BBS_ADD);
			break;
		case MSG_COMMAND.CS_MATCH_BBS_RECOMMEND:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_MATCH_BBS_RECOMMEND);
			break;
		case MSG_COMMAND.CS_MATCH_BBS_DECK_VIEW:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_MATCH_BBS_DECK_VIEW);
			break;
		case MSG_COMMAND.CS_TRANSFER_HOLD:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_TRANSFER_HOLD);
			break;
		case MSG_COMMAND.CS_SKIN_INFO:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_SKIN_INFO);
			break;
		case MSG_COMMAND.CS_BUY_SKIN:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_BUY_SKIN);
			break;
		case MSG_COMMAND.CS_BUY_SKIN_PACKAGE:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_BUY_SKIN_PACKAGE);
			break;
		case MSG_COMMAND.CS_EQUIP_SKIN:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_EQUIP_SKIN);
			break;
		// From here through the end of the switch, each request maps to exactly one response in a
		// group of one. The first matching reply therefore completes the wait.
		case MSG_COMMAND.CS_CLUB_CREATE :
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd, MSG_COMMAND.SC_CLUB_CREATE );
			break;
		case MSG_COMMAND.CS_CLUB_DELETE :
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,  MSG_COMMAND.SC_CLUB_DELETE );
			break;
		case MSG_COMMAND.CS_CLUB_JOIN :
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,   MSG_COMMAND.SC_CLUB_JOIN );
			break;
		case MSG_COMMAND.CS_CLUB_JOIN_CANCEL :
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,  MSG_COMMAND.SC_CLUB_JOIN_CANCEL );
			break;
		case MSG_COMMAND.CS_CLUB_JOIN_LIST :
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,  MSG_COMMAND.SC_CLUB_JOIN_LIST );
			break;
		case MSG_COMMAND.CS_CLUB_SEARCH_LIST :
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,  MSG_COMMAND.SC_CLUB_SEARCH_LIST );
			break;
		case MSG_COMMAND.CS_CLUB_RECOMMEND_LIST :
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,  MSG_COMMAND.SC_CLUB_RECOMMEND_LIST );
			break;
		case MSG_COMMAND.CS_CLUB_MST_JOINTYPE_UPDATE :
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,   MSG_COMMAND.SC_CLUB_MST_JOINTYPE_UPDATE );
			break;
		case MSG_COMMAND.CS_CLUB_MST_JOIN_LIST :
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,  MSG_COMMAND.SC_CLUB_MST_JOIN_LIST );
			break;
		case MSG_COMMAND.CS_CLUB_MST_JOIN_ACCEPT :
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,  MSG_COMMAND.SC_CLUB_MST_JOIN_ACCEPT );
			break;
		case MSG_COMMAND.CS_CLUB_MST_JOIN_REFUSAL :
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,  MSG_COMMAND.SC_CLUB_MST_JOIN_REFUSAL );
			break;
		case MSG_COMMAND.CS_CLUB_MST_MEMBER_DEPORT :
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,  MSG_COMMAND.SC_CLUB_MST_MEMBER_DEPORT );
			break;
		case MSG_COMMAND.CS_CLUB_MST_AUTHORIZE :
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,  MSG_COMMAND.SC_CLUB_MST_AUTHORIZE );
			break;
		case MSG_COMMAND.CS_CLUB_MST_INTRODUCE_UPDATE :
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,   MSG_COMMAND.SC_CLUB_MST_INTRODUCE_UPDATE );
			break;
		case MSG_COMMAND.CS_CLUB_MST_NOTICE_UPDATE :
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,   MSG_COMMAND.SC_CLUB_MST_NOTICE_UPDATE );
			break;
		case MSG_COMMAND.CS_CLUB_MEM_LIST :
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,  MSG_COMMAND.SC_CLUB_MEM_LIST );
			break;
		case MSG_COMMAND.CS_CLUB_MEM_INTRODUCE_UPDATE :
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,   MSG_COMMAND.SC_CLUB_MEM_INTRODUCE_UPDATE );
			break;
		case MSG_COMMAND.CS_CLUB_MEM_CHECKIN :
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,  MSG_COMMAND.SC_CLUB_MEM_CHECKIN );
			break;
		case MSG_COMMAND.CS_CLUB_MEM_LEAVE :
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,  MSG_COMMAND.SC_CLUB_MEM_LEAVE );
			break;
		case MSG_COMMAND.CS_CLUB_HISTORY_LIST :
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,   MSG_COMMAND.SC_CLUB_HISTORY_LIST );
			break;
		case MSG_COMMAND.CS_CLUB_BBS_LIST :
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,   MSG_COMMAND.SC_CLUB_BBS_LIST );
			break;
		case MSG_COMMAND.CS_CLUB_BBS_DEL :
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,   MSG_COMMAND.SC_CLUB_BBS_DEL );
			break;
		case MSG_COMMAND.CS_CLUB_BBS_ADD :
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,   MSG_COMMAND.SC_CLUB_BBS_ADD );
			break;
		case MSG_COMMAND.CS_CLUB_MEM_CLUBINFO :
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,  MSG_COMMAND.SC_CLUB_MEM_CLUBINFO );
			break;
		case MSG_COMMAND.CS_CLUB_MST_INVEST_UPDATE :
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,  MSG_COMMAND.SC_CLUB_MST_INVEST_UPDATE );
			break;
		case MSG_COMMAND.CS_CLUB_MST_INVEST_RESET :
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,   MSG_COMMAND.SC_CLUB_MST_INVEST_RESET );
			break;
		case MSG_COMMAND.CS_RECALL_UPDATE :
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,   MSG_COMMAND.SC_RECALL_UPDATE );
			break;
		case MSG_COMMAND.CS_CHANGE_NICKNAME :
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,    MSG_COMMAND.SC_CHANGE_NICKNAME );
			break;
		case MSG_COMMAND.CS_CLUB_WEATHER :
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,    MSG_COMMAND.SC_CLUB_WEATHER );
			break;
		case MSG_COMMAND.CS_CLUB_PVP_INFO :
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,    MSG_COMMAND.SC_CLUB_PVP_INFO );
			break;
		case MSG_COMMAND.CS_CLUB_PVP_WEATHER :
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,    MSG_COMMAND.SC_CLUB_PVP_WEATHER );
			break;
		case MSG_COMMAND.CS_CLUB_PVP_MATCH_START :
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,    MSG_COMMAND.SC_CLUB_PVP_MATCH_START );
			break;
		case MSG_COMMAND.CS_CLUB_PVP_MATCH_COMPLETE :
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,    MSG_COMMAND.SC_CLUB_PVP_MATCH_COMPLETE );
			break;
		case MSG_COMMAND.CS_CLUB_PVP_SETTING :
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,    MSG_COMMAND.SC_CLUB_PVP_SETTING );
			break;
		case MSG_COMMAND.CS_CLUB_PVP_USERINFO :
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,    MSG_COMMAND.SC_CLUB_PVP_USERINFO );
			break;
		case MSG_COMMAND.CS_CLUB_PVP_MATCH_START_INFO :
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,    MSG_COMMAND.SC_CLUB_PVP_MATCH_START_INFO );
			break;
		case MSG_COMMAND.CS_UPDATE_CLUBBALL :
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,    MSG_COMMAND.SC_UPDATE_CLUBBALL );
			break;
		case MSG_COMMAND.CS_CLUB_ITEM_LIST :
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,    MSG_COMMAND.SC_CLUB_ITEM_LIST );
			break;
		case MSG_COMMAND.CS_CLUB_ITEM_USE :
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,    MSG_COMMAND.SC_CLUB_ITEM_USE );
			break;
		case MSG_COMMAND.CS_CLUB_ITEM_USE_MEGAPHONE:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,    MSG_COMMAND.SC_CLUB_ITEM_USE_MEGAPHONE );
			break;
		case MSG_COMMAND.CS_CLUB_PVP_BEFORE_RANK :
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,    MSG_COMMAND.SC_CLUB_PVP_BEFORE_RANK );
			break;
		case MSG_COMMAND.CS_SHOP_CLUB_BALL :
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,    MSG_COMMAND.SC_SHOP_CLUB_BALL );
			break;
		case MSG_COMMAND.CS_CLUB_PVP_GETPOINT :
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,    MSG_COMMAND.SC_CLUB_PVP_GETPOINT );
			break;
		case MSG_COMMAND.CS_SUIT_EQUIP :
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,    MSG_COMMAND.SC_SUIT_EQUIP );
			break;
		case MSG_COMMAND.CS_SUIT_ENCHANT :
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,    MSG_COMMAND.SC_SUIT_ENCHANT );
			break;
		case MSG_COMMAND.CS_CLUB_SCOUT_INFO :
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,    MSG_COMMAND.SC_CLUB_SCOUT_INFO );
			break;
		case MSG_COMMAND.CS_CLUB_SCOUT_BUY :
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,    MSG_COMMAND.SC_CLUB_SCOUT_BUY );
			break;
		case MSG_COMMAND.CS_CLUB_PVP_RANK :
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,    MSG_COMMAND.SC_CLUB_PVP_RANK );
			break;
		case MSG_COMMAND.CS_CLUB_PVP_REWARD :
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,    MSG_COMMAND.SC_CLUB_PVP_REWARD );
			break;
		case MSG_COMMAND.CS_CLUB_PVP_MEM_RANK :
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,    MSG_COMMAND.SC_CLUB_PVP_MEM_RANK );
			break;
		case MSG_COMMAND.CS_CHANGE_CLUBNAME:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,    MSG_COMMAND.SC_CHANGE_CLUBNAME );
			break;
		case MSG_COMMAND.CS_XIGNCODE_SEED:
			// A one-group case like the surrounding ones. The response has its own name and does
			// not share the login group.
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,	MSG_COMMAND.SC_XIGNCODE_SEED );
			break;
		case MSG_COMMAND.CS_BEGINNER_INFO:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,    MSG_COMMAND.SC_BEGINNER_INFO );
			break;
		case MSG_COMMAND.CS_NEW_RECALL_UPDATE:
			responseMsgInfo = new ResponseMsgInfo(sendMsgCmd,    MSG_COMMAND.SC_NEW_RECALL_UPDATE );
			break;
		} 

		// Null when no case matched; otherwise a fresh instance whose groups are untouched.
		return responseMsgInfo;
	}

	/// <summary>
	/// Feeds one received command into the pending groups. outHasThisCmd becomes true if any
	/// scanned group still held the command. outNeedClear becomes true once a group empties,
	/// meaning the request counts as answered. For CS_BOX, receiving SC_CARD gives (true, false);
	/// then receiving SC_BOX gives (true, true); and a second SC_CARD after that gives (false,
	/// false).
	/// </summary>
	public void OnRecv(MSG_COMMAND recvMsgCmd, out bool outHasThisCmd, out bool outNeedClear)
	{
		// Both outputs start false, so a command found in no group reports (false, false).
		outHasThisCmd = false;
		outNeedClear = false;
		
		// Groups are visited in the order Create passed them. That order decides which groups lose
		// the command before the loop stops.
		foreach (var v in m_ResponseMsgCmds)
		{
			// Remove returns true only when the command was still present. A command that arrives
			// a second time, or was never expected, changes nothing and does not set the flags.
			if (v.Remove(recvMsgCmd))
			{
				outHasThisCmd = true;
				// An emptied group means one complete alternative has arrived. The break leaves
				// later groups untouched, so in the CS_MATCH_START case the first group empties
				// while the third still holds SC_MATCH_START.
				if (v.Count() == 0)
				{
					outNeedClear = true;
					break;
				}
			}
		}
    }
}
