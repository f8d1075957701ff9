/*
 * Builds two lookup tables when a NetworkManager instance is constructed: one from eServer values
 * to host strings, and a larger one from numeric command codes to the message class registered for
 * each code. Field initializers create every collection empty before the constructor body runs,
 * and the constructor only adds to the two tables. The other collections, the ping and login
 * queues and the two byte arrays are declared here but never read or written by the code shown.
 * Because every insertion uses Dictionary.Add, a key that appears twice in either table throws
 * ArgumentException while the instance is being built.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Net.Sockets;
 
public partial class NetworkManager : SingletonBehaviour<NetworkManager> 
{
	/// <summary>
	/// Values are System.Type objects, not message instances, so a code resolves to a class and an
	/// object still has to be created from that type. With the entries below, looking up
	/// (MSG_COMMAND)2 gives typeof(SC_Login). A code with no Add call is simply absent: TryGetValue
	/// returns false, and the indexer throws KeyNotFoundException.
	/// </summary>
	Dictionary<MSG_COMMAND, Type> m_MsgTypeDic = new Dictionary<MSG_COMMAND, Type>();

	/// <summary>
	/// Starts empty. A LinkedList keeps insertion order and can unlink a node it already holds
	/// without shifting the other entries.
	/// </summary>
	LinkedList<ResponseMsgInfo> m_WaitResponseMsgList						= new LinkedList<ResponseMsgInfo>();
	/// <summary>
	/// A HashSet holds each eWaitID at most once. Adding an id that is already present leaves the
	/// set unchanged and Add returns false, so the field can record membership but not a count.
	/// </summary>
	HashSet<eWaitID> m_WaitIDList											= new HashSet<eWaitID>();

    /// <summary>
    /// For each command code, this holds a set of int values. Because the inner container is a
    /// HashSet, an int is stored only once per code however often it is added. The outer dictionary
    /// starts empty, so a code needs its own inner set created before any value can be added under
    /// it.
    /// </summary>
    Dictionary<MSG_COMMAND, HashSet<int> > m_MsgReciverDic					= new Dictionary<MSG_COMMAND, HashSet<int>>();
    /// <summary>
    /// Has the same shape as the map above but is a separate instance with its own inner sets, so a
    /// change to one map never shows up in the other.
    /// </summary>
    Dictionary<MSG_COMMAND, HashSet<int> > m_MsgReciverDeregDic				= new Dictionary<MSG_COMMAND, HashSet<int>>();

    /// <summary>
    /// Maps int keys to Unity objects. A stored object can be destroyed while its entry stays in
    /// the map; Unity's overloaded equality then makes the value compare equal to null, so a reader
    /// has to test the value before using it.
    /// </summary>
    Dictionary<int, UnityEngine.Object>    m_ObjDic							= new Dictionary<int, UnityEngine.Object>();

    /// <summary>
    /// Filled only in the constructor, with one entry for each eServer member listed there. Any
    /// eServer value that is not listed has no host string in this map.
    /// </summary>
    Dictionary<eServer, string>            m_ServiceIps						= new Dictionary<eServer, string>();

	/// <summary>
	/// Array length is fixed at creation, so whatever is stored here must fit in 40 bytes. Anything
	/// longer needs a new array rather than a resize.
	/// </summary>
	byte[]		m_UserID													= new byte[40];
	/// <summary>
	/// Allocated once per instance, at 65536 bytes, and reused rather than created for each read.
	/// Any single copy into it is limited to that length.
	/// </summary>
	byte[]		m_RecvBuf													= new byte[65536]; 


	// p_key => ping_one time, value => ResponseMsgInfo
	Dictionary<long, object> m_WaitPingMsgs									= new Dictionary<long, object>();

	// avoid unity exception, use SC_Login with listener
	// login complete << player info is initialized after receive SC_Login.
	// DummyLogin / AcceptNewInvited / GuestBindDataSelect
	List<object> m_WaitLoginMsgs											= new List<object>();


	/// <summary>
	/// Has no access modifier, so it is private and only code inside NetworkManager can construct
	/// it. Field initializers run before this body, so every collection used below already exists
	/// when Add is called. Each instance builds its own copy of both tables.
	/// </summary>
	NetworkManager()
    {
		//---------------------------------------------------------

		m_ServiceIps.Add( eServer.live_ko,						"jp-spirits.example" );
        // Dictionary allows repeated values and rejects only repeated keys. Here live_ko,
        // live_global and live_ja hold an identical string, as do review and qa_ja.
        m_ServiceIps.Add( eServer.dev_ko,						"sprit-staging.example" );
        m_ServiceIps.Add( eServer.live_global,					"jp-spirits.example" );
        m_ServiceIps.Add( eServer.dev_global,					"spirits-gb-staging.example" );
        m_ServiceIps.Add( eServer.review,						"qa-jp-spirits.example" );
        m_ServiceIps.Add( eServer.qa_ko,						"spirits-qa.example" );
        m_ServiceIps.Add( eServer.qa_global,					"spirits-gb-qa.example" );
        m_ServiceIps.Add( eServer.cn_renbeza,						"staging2-gb-spirits.example" );
		
        // These three entries come after the others, but insertion order has no effect on lookup
        // by eServer.
        m_ServiceIps.Add( eServer.live_ja,						"jp-spirits.example" );
        m_ServiceIps.Add( eServer.dev_ja,						"staging-jp-spirits.example" );
        m_ServiceIps.Add( eServer.qa_ja,						"qa-jp-spirits.example" );
		
		
		//---------------------------------------------------------
		
		m_MsgTypeDic.Add((MSG_COMMAND)1				, typeof(CS_Login) 						);
		// Each integer is cast to MSG_COMMAND. C# allows that cast whether or not the enum
		// declares a member with that value, so a number can be registered without a named
		// constant.
		m_MsgTypeDic.Add((MSG_COMMAND)2				, typeof(SC_Login) 						);
		
		// Codes 3 and 4 have no CS_ class next to them. Each code maps to exactly one type, so no
		// second class can share 3 or 4.
		m_MsgTypeDic.Add((MSG_COMMAND)3				, typeof(SC_AllBasicData) 				);
		m_MsgTypeDic.Add((MSG_COMMAND)4				, typeof(SC_AllTeamData) 				);
					
		m_MsgTypeDic.Add((MSG_COMMAND)5				, typeof(SC_Flag)						); 	// recv only
						
		// The CS_ and SC_ classes of a pair get separate codes, 6 and 7 here, so the table tells
		// CS_Box from SC_Box by number alone.
		m_MsgTypeDic.Add((MSG_COMMAND)6				, typeof(CS_Box)						); 	// send
		m_MsgTypeDic.Add((MSG_COMMAND)7				, typeof(SC_Box) 						); 	// recv
		m_MsgTypeDic.Add((MSG_COMMAND)8				, typeof(SC_Card) 						); 	// recv
						
		m_MsgTypeDic.Add((MSG_COMMAND)9				, typeof(CS_UpdateTeam) 				); 	// send
		m_MsgTypeDic.Add((MSG_COMMAND)10			, typeof(SC_UpdateTeam) 				); 	// recv
						
		m_MsgTypeDic.Add((MSG_COMMAND)11			, typeof(SC_AllNormalMatch) 			);
		m_MsgTypeDic.Add((MSG_COMMAND)12			, typeof(SC_UpdateMatch) 				);
						
		m_MsgTypeDic.Add((MSG_COMMAND)13			, typeof(CS_MatchComplete)				); 	// send
		m_MsgTypeDic.Add((MSG_COMMAND)14			, typeof(SC_MatchComplete) 				); 	// recv
		m_MsgTypeDic.Add((MSG_COMMAND)15			, typeof(SC_UpdateUserExp) 				);
		m_MsgTypeDic.Add((MSG_COMMAND)16			, typeof(SC_UserLevelUp) 				);
						
		m_MsgTypeDic.Add((MSG_COMMAND)17			, typeof(CS_MatchStart) 				);	// send
		m_MsgTypeDic.Add((MSG_COMMAND)18			, typeof(SC_MatchStart) 				); 	// recv
						
		m_MsgTypeDic.Add((MSG_COMMAND)19			, typeof(CS_Enchant) 					); 	// send
		m_MsgTypeDic.Add((MSG_COMMAND)20			, typeof(SC_Enchant) 					); 	// recv
		m_MsgTypeDic.Add((MSG_COMMAND)21			, typeof(SC_EnchantFail) 				); 	// recv
					
		m_MsgTypeDic.Add((MSG_COMMAND)22			, typeof(SC_UpdateCardExp) 				);
																		
		// No entry uses 23, so the table jumps from 22 to 24.
		m_MsgTypeDic.Add((MSG_COMMAND)24			, typeof(SC_UpdateMoney) 				);
		
		m_MsgTypeDic.Add((MSG_COMMAND)25			, typeof(CS_UpdateManager) 				);	// send
		m_MsgTypeDic.Add((MSG_COMMAND)26			, typeof(SC_UpdateManager) 				);	// recv
						
		m_MsgTypeDic.Add((MSG_COMMAND)27			, typeof(CS_UseSkill) 					);	// send
		m_MsgTypeDic.Add((MSG_COMMAND)28			, typeof(SC_UseSkill) 					); 	// recv
		m_MsgTypeDic.Add((MSG_COMMAND)29			, typeof(SC_UseSkillFail) 				); 	// recv
						
		m_MsgTypeDic.Add((MSG_COMMAND)30			, typeof(SC_UpdateSTSP) 				); 	// recv

		m_MsgTypeDic.Add((MSG_COMMAND)31			, typeof(SC_MissionReward) 				);
						
		m_MsgTypeDic.Add((MSG_COMMAND)32			, typeof(CS_SellCard) 					);	// send
		m_MsgTypeDic.Add((MSG_COMMAND)33			, typeof(SC_SellCard)					); 	// recv
																
		m_MsgTypeDic.Add((MSG_COMMAND)34			, typeof(CS_Evolution) 					);	// send
		m_MsgTypeDic.Add((MSG_COMMAND)35			, typeof(SC_Evolution) 					); 	// recv
		m_MsgTypeDic.Add((MSG_COMMAND)36			, typeof(SC_EvolutionFail)				); 	// recv
						
		// CS_DummyLogin at 37 and SC_DummyLogin at 40 are not adjacent, because 38 and 39 sit
		// between them. Pairs are matched by class name, not by consecutive codes.
		m_MsgTypeDic.Add((MSG_COMMAND)37			, typeof(CS_DummyLogin) 				);	// send
		
		m_MsgTypeDic.Add((MSG_COMMAND)38			, typeof(CS_RequestSTSP) 				);	// send
		m_MsgTypeDic.Add((MSG_COMMAND)39 			, typeof(SC_RequestSTSP) 				); 	// recv
		
		m_MsgTypeDic.Add((MSG_COMMAND)40 			, typeof(SC_DummyLogin) 				);
		m_MsgTypeDic.Add((MSG_COMMAND)41 			, typeof(SC_MatchStartFail) 			);
		// 41 is followed directly by 44, so 42 and 43 have no type.
		m_MsgTypeDic.Add((MSG_COMMAND)44 			, typeof(SC_MissionRewardFail) 			);
										
		m_MsgTypeDic.Add((MSG_COMMAND)45 			, typeof(SC_SpecialMatch) 				);
		m_MsgTypeDic.Add((MSG_COMMAND)46 			, typeof(SC_AllSpecialMatch) 			);
		m_MsgTypeDic.Add((MSG_COMMAND)47 			, typeof(CS_RefreshSpecialMatch)		);
        m_MsgTypeDic.Add((MSG_COMMAND)48 			, typeof(CS_SponsorList) 				);
		m_MsgTypeDic.Add((MSG_COMMAND)49 			, typeof(SC_SponsorList) 				);
						
		m_MsgTypeDic.Add((MSG_COMMAND)50			, typeof(CS_SponsorChange) 				);	// send
		m_MsgTypeDic.Add((MSG_COMMAND)51 			, typeof(SC_SponsorChange) 				);	// recv
		
		// 64 is added out of sequence, between 51 and 52. Where the Add call sits makes no
		// difference to lookups, but no later entry may reuse 64; the nearby 63 and 65 entries do
		// not.
		m_MsgTypeDic.Add((MSG_COMMAND)64 			, typeof(SC_SponsorChangeFail) 			);
						
		m_MsgTypeDic.Add((MSG_COMMAND)52			, typeof(CS_SponsorAdd) 				);	// send
		m_MsgTypeDic.Add((MSG_COMMAND)53 			, typeof(SC_SponsorAdd) 				);	// recv
						
		m_MsgTypeDic.Add((MSG_COMMAND)54			, typeof(CS_SponsorMissionReward) 		);	// send
		m_MsgTypeDic.Add((MSG_COMMAND)55 			, typeof(SC_SponsorMissionReward) 		); 	// recv
		m_MsgTypeDic.Add((MSG_COMMAND)56 			, typeof(SC_SponsorMissionRewardFail) 	);
						
		m_MsgTypeDic.Add((MSG_COMMAND)57 			, typeof(CS_ChainMissionList) 			);
		m_MsgTypeDic.Add((MSG_COMMAND)58 			, typeof(SC_ChainMissionList) 			);
		m_MsgTypeDic.Add((MSG_COMMAND)59 			, typeof(SC_AddChainMission) 			);
		m_MsgTypeDic.Add((MSG_COMMAND)60 			, typeof(SC_ClearChainMission) 			);
						
		m_MsgTypeDic.Add((MSG_COMMAND)61			, typeof(CS_ChainMissionReward) 		);	// send
		m_MsgTypeDic.Add((MSG_COMMAND)62 			, typeof(SC_ChainMissionReward) 		); 	// recv
		m_MsgTypeDic.Add((MSG_COMMAND)63 			, typeof(SC_ChainMissionRewardFail) 	);											
						
		// The friend codes 65 to 74 alternate strictly: each CS_ class takes the odd code and its
		// SC_ partner the next even one, for example 73 with 74.
		m_MsgTypeDic.Add((MSG_COMMAND)65			, typeof(CS_FriendAndRecommend) 		);	// send
		m_MsgTypeDic.Add((MSG_COMMAND)66 			, typeof(SC_FriendAndRecommend) 		); 	// recv
		m_MsgTypeDic.Add((MSG_COMMAND)67			, typeof(CS_Friend) 					);	// send
		m_MsgTypeDic.Add((MSG_COMMAND)68 			, typeof(SC_Friend) 					);	// recv
		m_MsgTypeDic.Add((MSG_COMMAND)69			, typeof(CS_FriendRequest) 				);	// send
		m_MsgTypeDic.Add((MSG_COMMAND)70 			, typeof(SC_FriendRequest) 				); 	// recv
		m_MsgTypeDic.Add((MSG_COMMAND)71			, typeof(CS_FriendResponse) 			);	// send
		m_MsgTypeDic.Add((MSG_COMMAND)72 			, typeof(SC_FriendResponse) 			); 	// recv
		m_MsgTypeDic.Add((MSG_COMMAND)73			, typeof(CS_FriendDelete) 				);	// send
		m_MsgTypeDic.Add((MSG_COMMAND)74 			, typeof(SC_FriendDelete) 				);	// recv
											
		m_MsgTypeDic.Add((MSG_COMMAND)75			, typeof(CS_UpdatePassive)				);	// send
		m_MsgTypeDic.Add((MSG_COMMAND)76 			, typeof(SC_UpdatePassive) 				);
				
		// The all-star codes run from 77 to 97. CS_EnterRoom and SC_EnterRoom at 85 and 86 sit
		// inside this run, between SC_AllStarJoin at 84 and SC_AllStarJoinFail at 87.
		m_MsgTypeDic.Add((MSG_COMMAND)77			, typeof(CS_AllStarCreate) 				);
		m_MsgTypeDic.Add((MSG_COMMAND)78 			, typeof(SC_AllStarCreate) 				);
		m_MsgTypeDic.Add((MSG_COMMAND)79			, typeof(CS_AllStarList) 				);
		m_MsgTypeDic.Add((MSG_COMMAND)80 			, typeof(SC_AllStarList) 				);
		m_MsgTypeDic.Add((MSG_COMMAND)81			, typeof(CS_MyAllStar) 					);
		m_MsgTypeDic.Add((MSG_COMMAND)82 			, typeof(SC_MyAllStar) 					);
		m_MsgTypeDic.Add((MSG_COMMAND)83			, typeof(CS_AllStarJoin) 				);
		m_MsgTypeDic.Add((MSG_COMMAND)84 			, typeof(SC_AllStarJoin) 				);
		m_MsgTypeDic.Add((MSG_COMMAND)85 			, typeof(CS_EnterRoom) 					);
		m_MsgTypeDic.Add((MSG_COMMAND)86 			, typeof(SC_EnterRoom) 					);
		m_MsgTypeDic.Add((MSG_COMMAND)87 			, typeof(SC_AllStarJoinFail) 			);
		m_MsgTypeDic.Add((MSG_COMMAND)88 			, typeof(CS_AllStarMatchStart) 			);
		m_MsgTypeDic.Add((MSG_COMMAND)89 			, typeof(SC_AllStarMatchStart) 			);	
		m_MsgTypeDic.Add((MSG_COMMAND)90 			, typeof(SC_AllStarMatchStartFail) 		);
		m_MsgTypeDic.Add((MSG_COMMAND)91			, typeof(CS_AllStarMatchComplete) 		);
		m_MsgTypeDic.Add((MSG_COMMAND)92 			, typeof(SC_AllStarMatchComplete) 		);
		m_MsgTypeDic.Add((MSG_COMMAND)93			, typeof(CS_AllStarReward) 				);
		m_MsgTypeDic.Add((MSG_COMMAND)94 			, typeof(SC_AllStarReward) 				);
		m_MsgTypeDic.Add((MSG_COMMAND)95			, typeof(CS_AllStarGetReward) 			);
		m_MsgTypeDic.Add((MSG_COMMAND)96 			, typeof(SC_AllStarGetReward) 			);
		// Code 97 is registered for CS_AllStarJoinCancel, and no SC_ class of that name appears
		// anywhere in the table.
		m_MsgTypeDic.Add((MSG_COMMAND)97			, typeof(CS_AllStarJoinCancel) 			);
		
		
		// CS_Flag takes 98 while SC_Flag took 5 much earlier, so two classes that share a name can
		// be far apart in code.
		m_MsgTypeDic.Add((MSG_COMMAND)98			, typeof(CS_Flag) 						);
		m_MsgTypeDic.Add((MSG_COMMAND)99			, typeof(CS_DefaultCard) 				);
		m_MsgTypeDic.Add((MSG_COMMAND)100 			, typeof(SC_DefaultCard) 				);
		
		// TRANSFER
		m_MsgTypeDic.Add((MSG_COMMAND)101 			, typeof(SC_TransferMarket) 			);
		// In this block the SC_ class takes the lower code and the CS_ class the higher one
		// (101/102, 104/105, 106/107, 108/109). Across the table, whether a code is odd or even
		// says nothing about which prefix it carries.
		m_MsgTypeDic.Add((MSG_COMMAND)102			, typeof(CS_TransferMarket) 			);
		m_MsgTypeDic.Add((MSG_COMMAND)103 			, typeof(SC_UpdateGP) 					);
		m_MsgTypeDic.Add((MSG_COMMAND)104 			, typeof(SC_TransferReload) 			);
		m_MsgTypeDic.Add((MSG_COMMAND)105			, typeof(CS_TransferReload)				);
		m_MsgTypeDic.Add((MSG_COMMAND)106 			, typeof(SC_TransferSlotPlus) 			);
		m_MsgTypeDic.Add((MSG_COMMAND)107			, typeof(CS_TransferSlotPlus) 			);
		m_MsgTypeDic.Add((MSG_COMMAND)108 			, typeof(SC_TransferBuy) 				);
		m_MsgTypeDic.Add((MSG_COMMAND)109			, typeof(CS_TransferBuy) 				);
		m_MsgTypeDic.Add((MSG_COMMAND)110			, typeof(SC_TransferUpdate) 			);
		m_MsgTypeDic.Add((MSG_COMMAND)111			, typeof(SC_UpdateCost) 				);

		// 112 to 115 are four CS_ mail classes, and 116 to 119 are their SC_ counterparts in the
		// same order. 112 pairs with 116, 113 with 117, and so on, always 4 apart.
		m_MsgTypeDic.Add((MSG_COMMAND)112			, typeof(CS_MailLoad) 					);
		m_MsgTypeDic.Add((MSG_COMMAND)113			, typeof(CS_MailOpen) 					);
		m_MsgTypeDic.Add((MSG_COMMAND)114			, typeof(CS_MailDelete) 				);
		m_MsgTypeDic.Add((MSG_COMMAND)115 			, typeof(CS_MailItemReceive) 			);
															   		   							
		m_MsgTypeDic.Add((MSG_COMMAND)116 			, typeof(SC_MailLoad) 					);
		m_MsgTypeDic.Add((MSG_COMMAND)117			, typeof(SC_MailOpen)					);
		m_MsgTypeDic.Add((MSG_COMMAND)118 			, typeof(SC_MailDelete) 				);
		m_MsgTypeDic.Add((MSG_COMMAND)119			, typeof(SC_MailItemReceive) 			);
																								
		// The same layout is repeated with a gap of 2: 120 pairs with 122, and 121 with 123.
		m_MsgTypeDic.Add((MSG_COMMAND)120 			, typeof(CS_MailItemReceiveAll) 		);
		m_MsgTypeDic.Add((MSG_COMMAND)121 			, typeof(CS_MailDeleteAll) 				);
																							
		m_MsgTypeDic.Add((MSG_COMMAND)122 			, typeof(SC_MailItemReceiveAll) 		);
		m_MsgTypeDic.Add((MSG_COMMAND)123 			, typeof(SC_MailDeleteAll) 				);
		
		
		m_MsgTypeDic.Add((MSG_COMMAND)124 			, typeof(CS_MailWrite) 					);
		m_MsgTypeDic.Add((MSG_COMMAND)125 			, typeof(SC_MailWrite) 					);
		// 128 is added before 126 and 127. SC_MailCount has no CS_ partner in the table.
		m_MsgTypeDic.Add((MSG_COMMAND)128 			, typeof(SC_MailCount) 					);
		
		
		m_MsgTypeDic.Add((MSG_COMMAND)126 			, typeof(CS_FriendFind) 				);
		m_MsgTypeDic.Add((MSG_COMMAND)127 			, typeof(SC_FriendFind) 				);
									
		m_MsgTypeDic.Add((MSG_COMMAND)129			, typeof(CS_ShopST)						);
		m_MsgTypeDic.Add((MSG_COMMAND)130			, typeof(CS_ShopLP)						);
		m_MsgTypeDic.Add((MSG_COMMAND)131 			, typeof(SC_ShopST) 					);
		m_MsgTypeDic.Add((MSG_COMMAND)132 			, typeof(SC_ShopLP) 					);
		m_MsgTypeDic.Add((MSG_COMMAND)133			, typeof(CS_ShopExtendInven)			);
		m_MsgTypeDic.Add((MSG_COMMAND)134 			, typeof(SC_ShopExtendInven) 			);
		m_MsgTypeDic.Add((MSG_COMMAND)135			, typeof(CS_ShopExtendItemInven)		);
		m_MsgTypeDic.Add((MSG_COMMAND)136 			, typeof(SC_ShopExtendItemInven) 		);
		m_MsgTypeDic.Add((MSG_COMMAND)137			, typeof(CS_ShopBuyStone)				);
		m_MsgTypeDic.Add((MSG_COMMAND)138 			, typeof(SC_ShopBuyStone) 				);
		// 235 is registered among the shop codes in the 130s. No entry uses 139, so SC_CashList at
		// 140 follows SC_ShopBuyStone at 138 in value.
		m_MsgTypeDic.Add((MSG_COMMAND)235 			, typeof(CS_ShopBuyStoneForLebi) 		);
		m_MsgTypeDic.Add((MSG_COMMAND)140			, typeof(SC_CashList)					);
		m_MsgTypeDic.Add((MSG_COMMAND)141			, typeof(SC_UpdateBuddyPoint) 			);
		m_MsgTypeDic.Add((MSG_COMMAND)142			, typeof(SC_Dup_Login)					);

		m_MsgTypeDic.Add((MSG_COMMAND)143			, typeof(CS_SetNickName)				);
		m_MsgTypeDic.Add((MSG_COMMAND)144			, typeof(SC_SetNickName)				);
		m_MsgTypeDic.Add((MSG_COMMAND)145			, typeof(CS_SponsorMissionRewardAll)	);
		m_MsgTypeDic.Add((MSG_COMMAND)146			, typeof(SC_SponsorMissionRewardAll)	);
		m_MsgTypeDic.Add((MSG_COMMAND)147			, typeof(CS_MissionRewardAll)			);
		m_MsgTypeDic.Add((MSG_COMMAND)148			, typeof(SC_MissionRewardAll)			);
		m_MsgTypeDic.Add((MSG_COMMAND)149			, typeof(CS_Review)						);
		m_MsgTypeDic.Add((MSG_COMMAND)150			, typeof(SC_Review)						);

		m_MsgTypeDic.Add((MSG_COMMAND)153			, typeof(CS_MemoUpdate)					);
		m_MsgTypeDic.Add((MSG_COMMAND)154			, typeof(SC_MemoUpdate)					);
		// 40001 to 40003 are added between 154 and 155. Codes need not ascend or be contiguous,
		// and 151 and 152 are never used.
		m_MsgTypeDic.Add((MSG_COMMAND)40001			, typeof(CS_Profile)					);
		m_MsgTypeDic.Add((MSG_COMMAND)40002			, typeof(SC_Profile)					);
		m_MsgTypeDic.Add((MSG_COMMAND)40003			, typeof(SC_Profile_Fail)				);

		m_MsgTypeDic.Add((MSG_COMMAND)155			, typeof(CS_Gacha)						);
		m_MsgTypeDic.Add((MSG_COMMAND)156			, typeof(SC_Gacha)						);
		// Failure classes such as SC_GachaFail, SC_Profile_Fail and SC_CollectionReward_Fail each
		// get their own code. Within the table, nothing links a failure code to its request except
		// the neighbouring numbers.
		m_MsgTypeDic.Add((MSG_COMMAND)157			, typeof(SC_GachaFail)					);
		m_MsgTypeDic.Add((MSG_COMMAND)158			, typeof(SC_InviteCount)				);
		m_MsgTypeDic.Add((MSG_COMMAND)159			, typeof(CS_RecommendCount)				);
		m_MsgTypeDic.Add((MSG_COMMAND)160			, typeof(SC_RecommendCount)				);
		m_MsgTypeDic.Add((MSG_COMMAND)161			, typeof(SC_UpdateGachaTicket)			);
		m_MsgTypeDic.Add((MSG_COMMAND)162			, typeof(SC_FriendRequestCount)			);

		m_MsgTypeDic.Add((MSG_COMMAND)163			, typeof(CS_CollectionList)				);
		m_MsgTypeDic.Add((MSG_COMMAND)164			, typeof(SC_CollectionList)				);
		m_MsgTypeDic.Add((MSG_COMMAND)165			, typeof(CS_CollectionReward)			);
		m_MsgTypeDic.Add((MSG_COMMAND)166			, typeof(SC_CollectionReward)			);
		m_MsgTypeDic.Add((MSG_COMMAND)167			, typeof(SC_CollectionReward_Fail)		);
		
		m_MsgTypeDic.Add((MSG_COMMAND)168			, typeof(CS_Tutorial)					);
		m_MsgTypeDic.Add((MSG_COMMAND)169			, typeof(SC_Tutorial)					);
		
		m_MsgTypeDic.Add((MSG_COMMAND)170			, typeof(CS_Display)					);
		m_MsgTypeDic.Add((MSG_COMMAND)171			, typeof(SC_Display)					);
		
		// The five CS_ colosseum classes take 172 to 176, and their SC_ counterparts take 177 to
		// 181 in the same order, always 5 apart. SC_ColosseumEndSession at 182 has no CS_ partner.
		m_MsgTypeDic.Add((MSG_COMMAND)172			, typeof(CS_ColosseumInfo)				);
		m_MsgTypeDic.Add((MSG_COMMAND)173			, typeof(CS_ColosseumStart)				);
		m_MsgTypeDic.Add((MSG_COMMAND)174			, typeof(CS_ColosseumComplete)			);
		m_MsgTypeDic.Add((MSG_COMMAND)175			, typeof(CS_ColosseumReset)				);
		m_MsgTypeDic.Add((MSG_COMMAND)176			, typeof(CS_ColosseumReward)			);
		m_MsgTypeDic.Add((MSG_COMMAND)177			, typeof(SC_ColosseumInfo)				);
		m_MsgTypeDic.Add((MSG_COMMAND)178			, typeof(SC_ColosseumStart)				);
		m_MsgTypeDic.Add((MSG_COMMAND)179			, typeof(SC_ColosseumComplete)			);
		m_MsgTypeDic.Add((MSG_COMMAND)180			, typeof(SC_ColosseumReset)				);
		m_MsgTypeDic.Add((MSG_COMMAND)181			, typeof(SC_ColosseumReward)			);
		m_MsgTypeDic.Add((MSG_COMMAND)182			, typeof(SC_ColosseumEndSession)		);
		m_MsgTypeDic.Add((MSG_COMMAND)183			, typeof(CS_ColosseumChangeRankPage)	);
		m_MsgTypeDic.Add((MSG_COMMAND)184			, typeof(SC_ColosseumChangeRankPage)	);
		
		m_MsgTypeDic.Add((MSG_COMMAND)185			, typeof(CS_BuyGold)					);
		m_MsgTypeDic.Add((MSG_COMMAND)186			, typeof(SC_BuyGold)					);
		
		m_MsgTypeDic.Add((MSG_COMMAND)187			, typeof(CS_CardLock)					);
		m_MsgTypeDic.Add((MSG_COMMAND)188			, typeof(SC_CardLock)					);
		
		m_MsgTypeDic.Add((MSG_COMMAND)189			, typeof(SC_UpdateInvenCount)			);

		m_MsgTypeDic.Add((MSG_COMMAND)190			, typeof(SC_UpdateChainMission)			);
		
		m_MsgTypeDic.Add((MSG_COMMAND)191			, typeof(SC_UpdateSponsorMission)		);
		
		m_MsgTypeDic.Add((MSG_COMMAND)192			, typeof(SC_UpdateGachaSavedPoint)		);
		
		// CS_Tutorial_Reset at 193 is a separate code from CS_Tutorial at 168. The two classes are
		// looked up independently.
		m_MsgTypeDic.Add((MSG_COMMAND)193			, typeof(CS_Tutorial_Reset)				);
		m_MsgTypeDic.Add((MSG_COMMAND)194			, typeof(SC_Tutorial_Reset)				);
		
		// SC_Disconnect at 195 stands alone, and no CS_ class in the table shares its name.
		m_MsgTypeDic.Add((MSG_COMMAND)195			, typeof(SC_Disconnect)					);
		
		m_MsgTypeDic.Add((MSG_COMMAND)196			, typeof(SC_UpdateFriendCount)			);
	
		// The similarly named CS_ShopBuyStone, CS_ShopBuyStoneForLebi and CS_ShopBuyStoneForIOS
		// sit at 137, 235 and 197, so each resolves to its own type.
		m_MsgTypeDic.Add((MSG_COMMAND)197			, typeof(CS_ShopBuyStoneForIOS)			);
		
		m_MsgTypeDic.Add((MSG_COMMAND)198			, typeof(CS_PurchaseTransaction)		);
		m_MsgTypeDic.Add((MSG_COMMAND)199			, typeof(SC_PurchaseTransaction)		);
		m_MsgTypeDic.Add((MSG_COMMAND)200			, typeof(SC_PurchaseUnknown)			);
		
		// The guest codes 201 to 204 alternate CS_ then SC_, so 201 pairs with 202 and 203 with
		// 204.
		m_MsgTypeDic.Add((MSG_COMMAND)201			, typeof(CS_GuestBind)					);
		m_MsgTypeDic.Add((MSG_COMMAND)202			, typeof(SC_GuestBind)					);
		m_MsgTypeDic.Add((MSG_COMMAND)203			, typeof(CS_GuestExistData)				);
		m_MsgTypeDic.Add((MSG_COMMAND)204			, typeof(SC_GuestExistData)				);
		
		m_MsgTypeDic.Add((MSG_COMMAND)205			, typeof(CS_Gacha_Page)					);
		m_MsgTypeDic.Add((MSG_COMMAND)206			, typeof(SC_Gacha_Page)					);
		// 315 is registered here rather than with the item entries below. The item run 301 to 314
		// therefore ends just before it without overlapping.
		m_MsgTypeDic.Add((MSG_COMMAND)315			, typeof(SC_Gacha_Cooltime_Update)		);
		
		// item 
		m_MsgTypeDic.Add((MSG_COMMAND)301			, typeof(SC_Item_Add)					);
		// SC_Item_Add, SC_Item_Update and SC_Item_Remove take 301 to 303 without CS_ partners.
		// From 304 on, the item codes pair up, for example 306 with 307.
		m_MsgTypeDic.Add((MSG_COMMAND)302			, typeof(SC_Item_Update)				);
		m_MsgTypeDic.Add((MSG_COMMAND)303			, typeof(SC_Item_Remove)				);

		m_MsgTypeDic.Add((MSG_COMMAND)304			, typeof(CS_Item_List)					);
		m_MsgTypeDic.Add((MSG_COMMAND)305			, typeof(SC_Item_List)					);

		m_MsgTypeDic.Add((MSG_COMMAND)306			, typeof(CS_Item_Enchant)				);
		m_MsgTypeDic.Add((MSG_COMMAND)307			, typeof(SC_Item_Enchant)				);

		m_MsgTypeDic.Add((MSG_COMMAND)308			, typeof(CS_Item_Sell)					);
		m_MsgTypeDic.Add((MSG_COMMAND)309			, typeof(SC_Item_Sell)					);

		m_MsgTypeDic.Add((MSG_COMMAND)310			, typeof(CS_Item_Evol)					);
		m_MsgTypeDic.Add((MSG_COMMAND)311			, typeof(SC_Item_Evol)					);

		m_MsgTypeDic.Add((MSG_COMMAND)312			, typeof(CS_Item_Equip)					);
		m_MsgTypeDic.Add((MSG_COMMAND)313			, typeof(SC_Item_Equip)					);
		
		m_MsgTypeDic.Add((MSG_COMMAND)314			, typeof(SC_Item_Count)					);

		
		// GLOBAL
		m_MsgTypeDic.Add((MSG_COMMAND)207			, typeof(CS_RegisterSupport)			);
		m_MsgTypeDic.Add((MSG_COMMAND)208			, typeof(SC_RegisterSupport)			);

		m_MsgTypeDic.Add((MSG_COMMAND)209			, typeof(CS_GalaxyInfo)					);
		m_MsgTypeDic.Add((MSG_COMMAND)210			, typeof(SC_GalaxyInfo)					);
		m_MsgTypeDic.Add((MSG_COMMAND)211			, typeof(SC_GalaxyInfoError)			);


		// SC_GalaxyInfoError at 211 follows the 209/210 pair. Later galaxy codes run in pairs up
		// to 225, with single SC_ entries at 218 and 223.
		m_MsgTypeDic.Add((MSG_COMMAND)212			, typeof(CS_GalaxyMatchTarget)			);
		m_MsgTypeDic.Add((MSG_COMMAND)213			, typeof(SC_GalaxyMatchTarget)			);

		m_MsgTypeDic.Add((MSG_COMMAND)214			, typeof(CS_GalaxyMatchStart)			);
		m_MsgTypeDic.Add((MSG_COMMAND)215			, typeof(SC_GalaxyMatchStart)			);

		m_MsgTypeDic.Add((MSG_COMMAND)216			, typeof(CS_GalaxyMatchComplete)		);
		m_MsgTypeDic.Add((MSG_COMMAND)217			, typeof(SC_GalaxyMatchComplete)		);

		m_MsgTypeDic.Add((MSG_COMMAND)218			, typeof(SC_GalaxyLeagueComplete)		);

		m_MsgTypeDic.Add((MSG_COMMAND)219			, typeof(CS_GalaxyLeagueReward)			);
		m_MsgTypeDic.Add((MSG_COMMAND)220			, typeof(SC_GalaxyLeagueReward)			);

		m_MsgTypeDic.Add((MSG_COMMAND)221			, typeof(CS_GalaxyLeagueReset)			);
		m_MsgTypeDic.Add((MSG_COMMAND)222			, typeof(SC_GalaxyLeagueReset)			);

		m_MsgTypeDic.Add((MSG_COMMAND)223			, typeof(SC_GalaxyAwayReward)			);

		m_MsgTypeDic.Add((MSG_COMMAND)224			, typeof(CS_GalaxyRank)					);
		m_MsgTypeDic.Add((MSG_COMMAND)225			, typeof(SC_GalaxyRank)					);

		m_MsgTypeDic.Add((MSG_COMMAND)226			, typeof(SC_PrepareDailyEvent)			);

		// 235 is skipped because CS_ShopBuyStoneForLebi already holds it, so SC_BuffList at 234 is
		// followed by SC_LoveList at 236.
		m_MsgTypeDic.Add((MSG_COMMAND)227			, typeof(SC_UpdateGlobe)				);
		m_MsgTypeDic.Add((MSG_COMMAND)228			, typeof(CS_ShopGlobe)					);
		m_MsgTypeDic.Add((MSG_COMMAND)229			, typeof(SC_ShopGlobe)					);

		m_MsgTypeDic.Add((MSG_COMMAND)230			, typeof(SC_UseGiftBox)					);
		m_MsgTypeDic.Add((MSG_COMMAND)231			, typeof(SC_UpdateGiftBox)				);

		m_MsgTypeDic.Add((MSG_COMMAND)232			, typeof(CS_UseGiftBox)					);

		m_MsgTypeDic.Add((MSG_COMMAND)233			, typeof(SC_Buff)						);
		m_MsgTypeDic.Add((MSG_COMMAND)234			, typeof(SC_BuffList)					);

		m_MsgTypeDic.Add((MSG_COMMAND)236			, typeof(SC_LoveList)					);
		m_MsgTypeDic.Add((MSG_COMMAND)237			, typeof(SC_LoveEvent)					);
		m_MsgTypeDic.Add((MSG_COMMAND)238			, typeof(CS_LoveResult)					);
		m_MsgTypeDic.Add((MSG_COMMAND)239			, typeof(SC_LoveResult)					);

		// 316 to 321 interleave with 372/373 and 393 to 396 in call order. Lookups do not depend
		// on that order.
		m_MsgTypeDic.Add((MSG_COMMAND)316			, typeof(SC_UpdateBossMileage)			);
		m_MsgTypeDic.Add((MSG_COMMAND)317			, typeof(CS_RequestBossMileage)			);
		
		m_MsgTypeDic.Add((MSG_COMMAND)318			, typeof(SC_EventScoutInfo)				);
		m_MsgTypeDic.Add((MSG_COMMAND)319			, typeof(CS_EventScoutInfo)				);
		m_MsgTypeDic.Add((MSG_COMMAND)320			, typeof(CS_BuyEventScout)				);
		m_MsgTypeDic.Add((MSG_COMMAND)321			, typeof(SC_BuyEventScout)				);

		m_MsgTypeDic.Add((MSG_COMMAND)372			, typeof(SC_UpdateEventMileage)			);
		m_MsgTypeDic.Add((MSG_COMMAND)373			, typeof(CS_RequestEventMileage)		);

		m_MsgTypeDic.Add((MSG_COMMAND)393			, typeof(SC_EventScout2Info)			);
		m_MsgTypeDic.Add((MSG_COMMAND)394			, typeof(CS_EventScout2Info)			);
		m_MsgTypeDic.Add((MSG_COMMAND)395			, typeof(CS_BuyEventScout2)				);
		m_MsgTypeDic.Add((MSG_COMMAND)396			, typeof(SC_BuyEventScout2)				);

		// 322 is registered only after the 393 to 396 entries. 323 appears much further down, with
		// CS_SpeedCheck.
		m_MsgTypeDic.Add((MSG_COMMAND)322			, typeof(SC_SkillUse_ItemGacha)			);


		// The arena codes 240 to 251 alternate CS_ then SC_, each pair starting on an even number:
		// 240 with 241, up to 250 with 251.
		m_MsgTypeDic.Add((MSG_COMMAND)240			, typeof(CS_ArenaInfo)					);
		m_MsgTypeDic.Add((MSG_COMMAND)241			, typeof(SC_ArenaInfo)					);
		m_MsgTypeDic.Add((MSG_COMMAND)242			, typeof(CS_ArenaTargetInfo)			);
		m_MsgTypeDic.Add((MSG_COMMAND)243			, typeof(SC_ArenaTargetInfo)			);

		// start
		m_MsgTypeDic.Add((MSG_COMMAND)244			, typeof(CS_ArenaMatchStart)			);
		m_MsgTypeDic.Add((MSG_COMMAND)245			, typeof(SC_ArenaMatchStart)			);
		
		// match complete
		m_MsgTypeDic.Add((MSG_COMMAND)246			, typeof(CS_ArenaMatchComplete)			);
		m_MsgTypeDic.Add((MSG_COMMAND)247			, typeof(SC_ArenaMatchComplete)			);
		
		m_MsgTypeDic.Add((MSG_COMMAND)248			, typeof(CS_ArenaRefresh)				);
		m_MsgTypeDic.Add((MSG_COMMAND)249			, typeof(SC_ArenaRefresh)				);
		
		m_MsgTypeDic.Add((MSG_COMMAND)250			, typeof(CS_ArenaDummyLoad)				);
		m_MsgTypeDic.Add((MSG_COMMAND)251			, typeof(SC_ArenaDummyLoad)				);

		m_MsgTypeDic.Add((MSG_COMMAND)252			, typeof(CS_GalaxySeasonReward)			);
		m_MsgTypeDic.Add((MSG_COMMAND)253			, typeof(SC_GalaxySeasonReward)			);

		// 254 closes the run that started at 240. 255 to 257 are added much later in the
		// constructor.
		m_MsgTypeDic.Add((MSG_COMMAND)254			, typeof(SC_Maintenance)				);
		
		
		
		// REFACTORING ----------------------------------------------------------------
		
		m_MsgTypeDic.Add((MSG_COMMAND)401			, typeof(SC_Colosseum_RemainCount)		);
		// 401 and 402 are placed well before 403 to 408, which appear further down. Adding them
		// early or late changes nothing.
		m_MsgTypeDic.Add((MSG_COMMAND)402			, typeof(SC_Profile_LeaderBoard)		);


		//----------------------------------------------------
		// game center		-GAMECENTER
		//----------------------------------------------------
		
		m_MsgTypeDic.Add((MSG_COMMAND)1001			, typeof(SC_GC_Change_Value)			);
		// 1001 to 1003 form a separate range. The single SC_ entry at 1001 precedes a CS_/SC_ pair
		// at 1002 and 1003.
		m_MsgTypeDic.Add((MSG_COMMAND)1002			, typeof(CS_GC_Complete)				);
		m_MsgTypeDic.Add((MSG_COMMAND)1003			, typeof(SC_GC_Complete)				);


		//----------------------------------------------------
		
		
		m_MsgTypeDic.Add((MSG_COMMAND)323			, typeof(CS_SpeedCheck)					);
		
		// 323, added just above, has no SC_ partner. 324 and 325 form the next pair.
		m_MsgTypeDic.Add((MSG_COMMAND)324			, typeof(CS_ItemLock)					);
		m_MsgTypeDic.Add((MSG_COMMAND)325			, typeof(SC_ItemLock)					);


		// 255 to 257 fill the numbers right after SC_Maintenance at 254, though they are added far
		// from it.
		m_MsgTypeDic.Add((MSG_COMMAND)255			, typeof(CS_CardList)					);
		m_MsgTypeDic.Add((MSG_COMMAND)256			, typeof(SC_CardList)					);
		
		m_MsgTypeDic.Add((MSG_COMMAND)257			, typeof(SC_Card_Count)					);
		
		m_MsgTypeDic.Add((MSG_COMMAND)258			, typeof(CS_ManagerInfo)				);
		
		m_MsgTypeDic.Add((MSG_COMMAND)259			, typeof(CS_SpecialEnchant)				);
		m_MsgTypeDic.Add((MSG_COMMAND)260			, typeof(SC_SpecialEnchant)				);
		
		m_MsgTypeDic.Add((MSG_COMMAND)261			, typeof(CS_MatchPackage)				);
		m_MsgTypeDic.Add((MSG_COMMAND)262			, typeof(SC_MatchPackage)				);
		
		m_MsgTypeDic.Add((MSG_COMMAND)263			, typeof(CS_DefaultPackage)				);
		m_MsgTypeDic.Add((MSG_COMMAND)264			, typeof(SC_DefaultPackage)				);
		
		// CS_LoadingComplete at 265 has no SC_ class, and neither does CS_Just_Enchant at 268
		// below. Their codes still must not be reused.
		m_MsgTypeDic.Add((MSG_COMMAND)265			, typeof(CS_LoadingComplete)			);
		
		
		m_MsgTypeDic.Add((MSG_COMMAND)266			, typeof(CS_ServerDate)					);
		m_MsgTypeDic.Add((MSG_COMMAND)267			, typeof(SC_ServerDate)					);
		
		
		m_MsgTypeDic.Add((MSG_COMMAND)268			, typeof(CS_Just_Enchant)				);
		
		m_MsgTypeDic.Add((MSG_COMMAND)269			, typeof(CS_ShopMatch)					);
		m_MsgTypeDic.Add((MSG_COMMAND)270			, typeof(SC_ShopMatch)					);
		
		m_MsgTypeDic.Add((MSG_COMMAND)271			, typeof(CS_ShopMatch_List)				);
		m_MsgTypeDic.Add((MSG_COMMAND)272			, typeof(SC_ShopMatch_List)				);
		

		m_MsgTypeDic.Add((MSG_COMMAND)273			, typeof(CS_QuietReward)				);
		m_MsgTypeDic.Add((MSG_COMMAND)274			, typeof(SC_QuietReward)				);
		
		
		// The board codes 277 to 286 pair CS_ then SC_. 275/276 and 287/288 are added further
		// down, and no entry uses 289 or 290.
		m_MsgTypeDic.Add((MSG_COMMAND)277			, typeof(CS_BBS_List_Best)				);
		m_MsgTypeDic.Add((MSG_COMMAND)278			, typeof(SC_BBS_List_Best)				);
		
		m_MsgTypeDic.Add((MSG_COMMAND)279			, typeof(CS_BBS_List)					);
		m_MsgTypeDic.Add((MSG_COMMAND)280			, typeof(SC_BBS_List)					);
		
		m_MsgTypeDic.Add((MSG_COMMAND)281			, typeof(CS_BBS_Del)					);
		m_MsgTypeDic.Add((MSG_COMMAND)282			, typeof(SC_BBS_Del)					);
		
		m_MsgTypeDic.Add((MSG_COMMAND)283			, typeof(CS_BBS_Add)					);
		m_MsgTypeDic.Add((MSG_COMMAND)284			, typeof(SC_BBS_Add)					);
		
		m_MsgTypeDic.Add((MSG_COMMAND)285			, typeof(CS_BBS_Recommend)				);
		m_MsgTypeDic.Add((MSG_COMMAND)286			, typeof(SC_BBS_Recommend)				);
		
		m_MsgTypeDic.Add((MSG_COMMAND)291			, typeof(CS_Hope_Start)					);
		// SC_Hope_Fail takes 293 right after the start pair 291/292, which pushes the later hope
		// pairs to 294/295 and 296/297.
		m_MsgTypeDic.Add((MSG_COMMAND)292			, typeof(SC_Hope_Start)					);
		m_MsgTypeDic.Add((MSG_COMMAND)293			, typeof(SC_Hope_Fail)					);
		
		m_MsgTypeDic.Add((MSG_COMMAND)294			, typeof(CS_Hope_Complete)				);
		m_MsgTypeDic.Add((MSG_COMMAND)295			, typeof(SC_Hope_Complete)				);
		
		m_MsgTypeDic.Add((MSG_COMMAND)296			, typeof(CS_Hope_Info)					);
		m_MsgTypeDic.Add((MSG_COMMAND)297			, typeof(SC_Hope_Info)					);
		
		m_MsgTypeDic.Add((MSG_COMMAND)287			, typeof(CS_FirstInfo)					);
		m_MsgTypeDic.Add((MSG_COMMAND)288			, typeof(SC_FirstInfo)					);
		
		// The VIP store entries are spread apart: 326/327 here and 333/334 further down.
		m_MsgTypeDic.Add((MSG_COMMAND)326			, typeof(CS_BuyVipStore)				);
		m_MsgTypeDic.Add((MSG_COMMAND)327			, typeof(SC_BuyVipStore)				);
		
		m_MsgTypeDic.Add((MSG_COMMAND)275			, typeof(CS_Item_Combine)				);
		m_MsgTypeDic.Add((MSG_COMMAND)276			, typeof(SC_Item_Combine)				);

		
		m_MsgTypeDic.Add((MSG_COMMAND)328			, typeof(CS_CharacterChain)				);
		// SC_CharacterChainList at 330 follows the 328/329 pair without a CS_ partner. The
		// collection pair then takes 331/332.
		m_MsgTypeDic.Add((MSG_COMMAND)329			, typeof(SC_CharacterChain)				);
		m_MsgTypeDic.Add((MSG_COMMAND)330			, typeof(SC_CharacterChainList)			);
		
		m_MsgTypeDic.Add((MSG_COMMAND)331			, typeof(CS_MiniCollection)				);
		m_MsgTypeDic.Add((MSG_COMMAND)332			, typeof(SC_MiniCollection)				);


		// TALK & CLUB CHAT
		//------------------------------------------------------------
		
		m_MsgTypeDic.Add((MSG_COMMAND)10001			, typeof(CS_Channel_Join)				);
		// The chat codes 10001 to 10013 form their own range. C2C_Talk at 10005 carries neither
		// the CS_ nor the SC_ prefix, yet it is registered exactly like the others.
		m_MsgTypeDic.Add((MSG_COMMAND)10002			, typeof(SC_Channel_Join)				);

		m_MsgTypeDic.Add((MSG_COMMAND)10003			, typeof(CS_Channel_Disconnect)			);
		m_MsgTypeDic.Add((MSG_COMMAND)10004			, typeof(SC_Channel_Disconnect)			);
		
		m_MsgTypeDic.Add((MSG_COMMAND)10005			, typeof(C2C_Talk)						);
		
		m_MsgTypeDic.Add((MSG_COMMAND)10006			, typeof(CS_Talk_Switch)				);
		m_MsgTypeDic.Add((MSG_COMMAND)10007			, typeof(CS_Set_Player)					);
		
		m_MsgTypeDic.Add((MSG_COMMAND)10008			, typeof(SC_Talk_Ignore)				);
		
		m_MsgTypeDic.Add((MSG_COMMAND)10009			, typeof(SC_System_Message)				);
		m_MsgTypeDic.Add((MSG_COMMAND)10010			, typeof(SC_Talk_Switch)				);
		m_MsgTypeDic.Add((MSG_COMMAND)10011			, typeof(SC_Set_Player)					);
		m_MsgTypeDic.Add((MSG_COMMAND)10012			, typeof(SC_Change_ClubInfo)			);
		m_MsgTypeDic.Add((MSG_COMMAND)10013			, typeof(SC_Club_System_Message)		);
		
		// 9000 is added after 10013 and sits below the whole chat range in value.
		m_MsgTypeDic.Add((MSG_COMMAND)9000			, typeof(SC_System_Channel_Message)		);
		
		m_MsgTypeDic.Add((MSG_COMMAND)333			, typeof(CS_VipStoreBuyable)			);
		m_MsgTypeDic.Add((MSG_COMMAND)334			, typeof(SC_VipStoreBuyable)			);
		
		m_MsgTypeDic.Add((MSG_COMMAND)335			, typeof(CS_MainTeam)					);
		m_MsgTypeDic.Add((MSG_COMMAND)336			, typeof(SC_MainTeam)					);

		// The ping codes 50001 and 50002 lie far above most other ranges. A key can be any value
		// the MSG_COMMAND cast accepts.
		m_MsgTypeDic.Add((MSG_COMMAND)50001			, typeof(CS_Ping)						);
		m_MsgTypeDic.Add((MSG_COMMAND)50002			, typeof(SC_Ping)						);
		
		m_MsgTypeDic.Add((MSG_COMMAND)337			, typeof(CS_WallJungEk)					);
		// 337 to 342 pair CS_ then SC_. SC_GalaxyPromoteReward at 343 stands alone.
		m_MsgTypeDic.Add((MSG_COMMAND)338			, typeof(SC_WallJungEk)					);
		
		m_MsgTypeDic.Add((MSG_COMMAND)339			, typeof(CS_GalaxyMatchRewardInfo)		);
		m_MsgTypeDic.Add((MSG_COMMAND)340			, typeof(SC_GalaxyMatchRewardInfo)		);
		
		m_MsgTypeDic.Add((MSG_COMMAND)341			, typeof(CS_GalaxyEarnMatchReward)		);
		m_MsgTypeDic.Add((MSG_COMMAND)342			, typeof(SC_GalaxyEarnMatchReward)		);
	
		m_MsgTypeDic.Add((MSG_COMMAND)343			, typeof(SC_GalaxyPromoteReward)		);
		
		
		m_MsgTypeDic.Add((MSG_COMMAND)403			, typeof(CS_Transfer_Hold)				);
		// 403 to 408 pair CS_ then SC_ in three consecutive pairs: hold, regrant, and regrant
		// commit.
		m_MsgTypeDic.Add((MSG_COMMAND)404			, typeof(SC_Transfer_Hold)				);
		
		m_MsgTypeDic.Add((MSG_COMMAND)405			, typeof(CS_Item_Option_Regrant)		);
		m_MsgTypeDic.Add((MSG_COMMAND)406			, typeof(SC_Item_Option_Regrant)		);
		
		m_MsgTypeDic.Add((MSG_COMMAND)407			, typeof(CS_Item_Option_Regrant_Commit)	);
		m_MsgTypeDic.Add((MSG_COMMAND)408			, typeof(SC_Item_Option_Regrant_Commit)	);
		
		
		
		//상대팀보기 BBS
		//--------------------------------------------------------------------
		m_MsgTypeDic.Add((MSG_COMMAND)410			, typeof(CS_Match_BBS_List_Best)		);
		// The match board codes 410 to 421 follow the same CS_/SC_ pattern as 277 to 286, plus a
		// deck-view pair at 420/421. No entry uses 409.
		m_MsgTypeDic.Add((MSG_COMMAND)411			, typeof(SC_Match_BBS_List_Best)		);
		
		m_MsgTypeDic.Add((MSG_COMMAND)412			, typeof(CS_Match_BBS_List)				);
		m_MsgTypeDic.Add((MSG_COMMAND)413			, typeof(SC_Match_BBS_List)				);
		
		m_MsgTypeDic.Add((MSG_COMMAND)414			, typeof(CS_Match_BBS_Del)				);
		m_MsgTypeDic.Add((MSG_COMMAND)415			, typeof(SC_Match_BBS_Del)				);
		
		m_MsgTypeDic.Add((MSG_COMMAND)416			, typeof(CS_Match_BBS_Add)				);
		m_MsgTypeDic.Add((MSG_COMMAND)417			, typeof(SC_Match_BBS_Add)				);
		
		m_MsgTypeDic.Add((MSG_COMMAND)418			, typeof(CS_Match_BBS_Recommend)		);
		m_MsgTypeDic.Add((MSG_COMMAND)419			, typeof(SC_Match_BBS_Recommend)		);
		
		m_MsgTypeDic.Add((MSG_COMMAND)420			, typeof(CS_Match_BBS_Deck_View)		);
		m_MsgTypeDic.Add((MSG_COMMAND)421			, typeof(SC_Match_BBS_Deck_View)		);
		
		

		// SKIN
		// ---------------------------------------------------------------
		
		m_MsgTypeDic.Add((MSG_COMMAND)344			, typeof(SC_AllEquipedSkinData)			);
		
		// Info
		m_MsgTypeDic.Add((MSG_COMMAND)355			, typeof(CS_SkinInfo)					);
		// CS_SkinInfo at 355 and SC_SkinInfo at 366 are 11 apart, while the buy pair 367/368 and
		// the equip pair 369/370 are adjacent. The package pair 391/392 is registered between them
		// in call order.
		m_MsgTypeDic.Add((MSG_COMMAND)366			, typeof(SC_SkinInfo)					);
																
		// Buy
		m_MsgTypeDic.Add((MSG_COMMAND)367			, typeof(CS_BuySkin)					);
		m_MsgTypeDic.Add((MSG_COMMAND)368			, typeof(SC_BuySkin)					);
		
		// Buy Package
		m_MsgTypeDic.Add((MSG_COMMAND)391			, typeof(CS_BuySkin_Package)			);
		m_MsgTypeDic.Add((MSG_COMMAND)392			, typeof(SC_BuySkin_Package)			);
		
		// Equip
		m_MsgTypeDic.Add((MSG_COMMAND)369			, typeof(CS_EquipSkin)					);
		m_MsgTypeDic.Add((MSG_COMMAND)370			, typeof(SC_EquipSkin)					);
		
		// Refresh
		m_MsgTypeDic.Add((MSG_COMMAND)371			, typeof(SC_OpenSkin)					);


		// RECALL
		// ---------------------------------------------------------------
		m_MsgTypeDic.Add((MSG_COMMAND)380			, typeof(SC_RecallInfo)					);
		// The recall codes 380 to 382 start with a single SC_ entry. The later pair 431/432 is
		// listed right after them even though its numbers are far higher.
		m_MsgTypeDic.Add((MSG_COMMAND)381			, typeof(CS_RecallUpdate)				);
		m_MsgTypeDic.Add((MSG_COMMAND)382			, typeof(SC_RecallUpdate)				);
		
		m_MsgTypeDic.Add((MSG_COMMAND)431			, typeof(CS_New_RecallUpdate)				);
		m_MsgTypeDic.Add((MSG_COMMAND)432			, typeof(SC_New_RecallUpdate)				);



		// CLUB
		// ---------------------------------------------------------------
		
		// Create
		m_MsgTypeDic.Add((MSG_COMMAND)501			, typeof(CS_Club_Create)				);
		// The club codes run from 501 upward in CS_/SC_ pairs. 537 and 538 are not used, so 536 is
		// followed by 539.
		m_MsgTypeDic.Add((MSG_COMMAND)502			, typeof(SC_Club_Create)				);
		
		// Delete
		m_MsgTypeDic.Add((MSG_COMMAND)503			, typeof(CS_Club_Delete)				);
		m_MsgTypeDic.Add((MSG_COMMAND)504			, typeof(SC_Club_Delete)				);
		
		// Join
		m_MsgTypeDic.Add((MSG_COMMAND)505			, typeof(CS_Club_Join)					);
		m_MsgTypeDic.Add((MSG_COMMAND)506			, typeof(SC_Club_Join)					);
		
		m_MsgTypeDic.Add((MSG_COMMAND)507			, typeof(CS_Club_Join_Cancel)			);
		m_MsgTypeDic.Add((MSG_COMMAND)508			, typeof(SC_Club_Join_Cancel)			);
		
		m_MsgTypeDic.Add((MSG_COMMAND)509			, typeof(CS_Club_Join_List)				);
		m_MsgTypeDic.Add((MSG_COMMAND)510			, typeof(SC_Club_Join_List)				);
		
		m_MsgTypeDic.Add((MSG_COMMAND)511			, typeof(CS_Club_Search_List)			);
		m_MsgTypeDic.Add((MSG_COMMAND)512			, typeof(SC_Club_Search_List)			);
		
		m_MsgTypeDic.Add((MSG_COMMAND)513			, typeof(CS_Club_Recommend_List)		);
		m_MsgTypeDic.Add((MSG_COMMAND)514			, typeof(SC_Club_Recommend_List)		);
		
		// Master
		m_MsgTypeDic.Add((MSG_COMMAND)515			, typeof(CS_Club_Mst_JoinType_Update)	);
		m_MsgTypeDic.Add((MSG_COMMAND)516			, typeof(SC_Club_Mst_JoinType_Update)	);
		
		m_MsgTypeDic.Add((MSG_COMMAND)517			, typeof(CS_Club_Mst_Join_List)			);
		m_MsgTypeDic.Add((MSG_COMMAND)518			, typeof(SC_Club_Mst_Join_List)			);
		
		m_MsgTypeDic.Add((MSG_COMMAND)519			, typeof(CS_Club_Mst_Join_Accept)		);
		m_MsgTypeDic.Add((MSG_COMMAND)520			, typeof(SC_Club_Mst_Join_Accept)		);
		
		m_MsgTypeDic.Add((MSG_COMMAND)521			, typeof(CS_Club_Mst_Join_Refusal)		);
		m_MsgTypeDic.Add((MSG_COMMAND)522			, typeof(SC_Club_Mst_Join_Refusal)		);
		
		m_MsgTypeDic.Add((MSG_COMMAND)523			, typeof(CS_Club_Mst_Member_Deport)		);
		m_MsgTypeDic.Add((MSG_COMMAND)524			, typeof(SC_Club_Mst_Member_Deport)		);
		
		m_MsgTypeDic.Add((MSG_COMMAND)525			, typeof(CS_Club_Mst_Authorize)			);
		m_MsgTypeDic.Add((MSG_COMMAND)526			, typeof(SC_Club_Mst_Authorize)			);
		
		m_MsgTypeDic.Add((MSG_COMMAND)527			, typeof(CS_Club_Mst_Introduce_Update)	);
		m_MsgTypeDic.Add((MSG_COMMAND)528			, typeof(SC_Club_Mst_Introduce_Update)	);
		
		m_MsgTypeDic.Add((MSG_COMMAND)529			, typeof(CS_Club_Mst_Notice_Update)		);
		m_MsgTypeDic.Add((MSG_COMMAND)530			, typeof(SC_Club_Mst_Notice_Update)		);
		
		// Member
		m_MsgTypeDic.Add((MSG_COMMAND)531			, typeof(CS_Club_Mem_List)				);
		m_MsgTypeDic.Add((MSG_COMMAND)532			, typeof(SC_Club_Mem_List)				);
		
		m_MsgTypeDic.Add((MSG_COMMAND)533			, typeof(CS_Club_Mem_Introduce_Update)	);
		m_MsgTypeDic.Add((MSG_COMMAND)534			, typeof(SC_Club_Mem_Introduce_Update)	);
		
		m_MsgTypeDic.Add((MSG_COMMAND)535			, typeof(CS_Club_Mem_CheckIn)			);
		m_MsgTypeDic.Add((MSG_COMMAND)536			, typeof(SC_Club_Mem_CheckIn)			);
		
		m_MsgTypeDic.Add((MSG_COMMAND)539			, typeof(CS_Club_Mem_Leave)				);
		m_MsgTypeDic.Add((MSG_COMMAND)540			, typeof(SC_Club_Mem_Leave)				);
		
		// etc
		m_MsgTypeDic.Add((MSG_COMMAND)541			, typeof(CS_Club_History_List)			);
		m_MsgTypeDic.Add((MSG_COMMAND)542			, typeof(SC_Club_History_List)			);
		
		m_MsgTypeDic.Add((MSG_COMMAND)543			, typeof(CS_Club_BBS_List)				);
		m_MsgTypeDic.Add((MSG_COMMAND)544			, typeof(SC_Club_BBS_List)				);
		
		m_MsgTypeDic.Add((MSG_COMMAND)545			, typeof(CS_Club_BBS_Del)				);
		m_MsgTypeDic.Add((MSG_COMMAND)546			, typeof(SC_Club_BBS_Del)				);
		
		m_MsgTypeDic.Add((MSG_COMMAND)547			, typeof(CS_Club_BBS_Add)				);
		m_MsgTypeDic.Add((MSG_COMMAND)548			, typeof(SC_Club_BBS_Add)				);
		
		m_MsgTypeDic.Add((MSG_COMMAND)549			, typeof(CS_Club_Mem_ClubInfo)			);
		m_MsgTypeDic.Add((MSG_COMMAND)550			, typeof(SC_Club_Mem_ClubInfo)			);
		
		m_MsgTypeDic.Add((MSG_COMMAND)551			, typeof(CS_Club_Mst_Invest_Update)		);
		m_MsgTypeDic.Add((MSG_COMMAND)552			, typeof(SC_Club_Mst_Invest_Update)		);
		
		
		// Point Train
		m_MsgTypeDic.Add((MSG_COMMAND)553			, typeof(CS_Club_Mst_Invest_Reset)		);
		// 553/554 closes the 501 run. The next club-related codes begin at 601.
		m_MsgTypeDic.Add((MSG_COMMAND)554			, typeof(SC_Club_Mst_Invest_Reset)		);

		
		
		// CLUB PVP
		// ---------------------------------------------------------------
		
		// Name Ch
		m_MsgTypeDic.Add((MSG_COMMAND)601			, typeof(CS_Change_NickName)			);
		// The 601 to 604 pairs are followed by 691/692, then 701 to 714, leaving gaps in between.
		m_MsgTypeDic.Add((MSG_COMMAND)602			, typeof(SC_Change_NickName)			);
		
		m_MsgTypeDic.Add((MSG_COMMAND)603			, typeof(CS_Change_ClubName)			);
		m_MsgTypeDic.Add((MSG_COMMAND)604			, typeof(SC_Change_ClubName)			);
		
		// Main
		m_MsgTypeDic.Add((MSG_COMMAND)691			, typeof(CS_Club_Weather)				);
		m_MsgTypeDic.Add((MSG_COMMAND)692			, typeof(SC_Club_Weather)				);
		
		// Pvp Info
		m_MsgTypeDic.Add((MSG_COMMAND)701			, typeof(CS_Club_Pvp_Info)				);
		m_MsgTypeDic.Add((MSG_COMMAND)702			, typeof(SC_Club_Pvp_Info)				);
		
		// Pvp CL
		m_MsgTypeDic.Add((MSG_COMMAND)703			, typeof(CS_Club_Pvp_Weather)			);
		m_MsgTypeDic.Add((MSG_COMMAND)704			, typeof(SC_Club_Pvp_Weather)			);
		
		// Pvp
		m_MsgTypeDic.Add((MSG_COMMAND)705			, typeof(CS_Club_Pvp_Match_Start)		);
		m_MsgTypeDic.Add((MSG_COMMAND)706			, typeof(SC_Club_Pvp_Match_Start)		);
		
		m_MsgTypeDic.Add((MSG_COMMAND)707			, typeof(CS_Club_Pvp_Match_Complete)	);
		m_MsgTypeDic.Add((MSG_COMMAND)708			, typeof(SC_Club_Pvp_Match_Complete)	);
		
		// Playlist
		m_MsgTypeDic.Add((MSG_COMMAND)709			, typeof(CS_Club_Pvp_Setting)			);
		m_MsgTypeDic.Add((MSG_COMMAND)710			, typeof(SC_Club_Pvp_Setting)			);
		
		// Match
		m_MsgTypeDic.Add((MSG_COMMAND)711			, typeof(CS_Club_Pvp_UserInfo)  		);
		m_MsgTypeDic.Add((MSG_COMMAND)712			, typeof(SC_Club_Pvp_UserInfo)  		);
		
		// Start Info
		m_MsgTypeDic.Add((MSG_COMMAND)713			, typeof(CS_Club_Pvp_Match_Start_Info)  	);
		m_MsgTypeDic.Add((MSG_COMMAND)714			, typeof(SC_Club_Pvp_Match_Start_Info)  	);
		
		
		
		// CLUB BALL
		// ---------------------------------------------------------------
		
		m_MsgTypeDic.Add((MSG_COMMAND)715			, typeof(CS_Update_ClubBall)  	 		);
		// The ball and item codes start at 715. 775 is registered right after 752, ahead of 753,
		// though it falls between 774 and 776 in value.
		m_MsgTypeDic.Add((MSG_COMMAND)716			, typeof(SC_Update_ClubBall)  	 		);
		
		m_MsgTypeDic.Add((MSG_COMMAND)751			, typeof(CS_Club_Item_List)  	 		);
		m_MsgTypeDic.Add((MSG_COMMAND)752			, typeof(SC_Club_Item_List)  	 		);
		
		m_MsgTypeDic.Add((MSG_COMMAND)775			, typeof(SC_Club_Item_List_Login)  		);
		
		m_MsgTypeDic.Add((MSG_COMMAND)753			, typeof(CS_Suit_Equip)  	 			);
		m_MsgTypeDic.Add((MSG_COMMAND)754			, typeof(SC_Suit_Equip)  	 			);
		
		m_MsgTypeDic.Add((MSG_COMMAND)755			, typeof(CS_Suit_Enchant)  	 			);
		m_MsgTypeDic.Add((MSG_COMMAND)756			, typeof(SC_Suit_Enchant)  	 			);
		
		// ClubScout
		m_MsgTypeDic.Add((MSG_COMMAND)757			, typeof(CS_ClubScout_Info)  			);
		m_MsgTypeDic.Add((MSG_COMMAND)758			, typeof(SC_ClubScout_Info)  			);
		
		m_MsgTypeDic.Add((MSG_COMMAND)759			, typeof(CS_ClubScout_Buy)  			);
		m_MsgTypeDic.Add((MSG_COMMAND)760			, typeof(SC_ClubScout_Buy)  			);
		
		// Ranking
		m_MsgTypeDic.Add((MSG_COMMAND)761			, typeof(CS_ClubPvp_Rank)  				);
		m_MsgTypeDic.Add((MSG_COMMAND)762			, typeof(SC_ClubPvp_Rank)  				);
		
		// Reward
		m_MsgTypeDic.Add((MSG_COMMAND)763			, typeof(CS_ClubPvp_Reward)  			);
		m_MsgTypeDic.Add((MSG_COMMAND)764			, typeof(SC_ClubPvp_Reward)  			);
		
		m_MsgTypeDic.Add((MSG_COMMAND)765			, typeof(CS_ClubPvp_Member_Rank)  		);
		m_MsgTypeDic.Add((MSG_COMMAND)766			, typeof(SC_ClubPvp_Member_Rank)  		);
		
		// Use
		m_MsgTypeDic.Add((MSG_COMMAND)767			, typeof(CS_Club_Item_Use)  			);
		m_MsgTypeDic.Add((MSG_COMMAND)768			, typeof(SC_Club_Item_Use)  			);
		
		m_MsgTypeDic.Add((MSG_COMMAND)769			, typeof(CS_Club_Item_Use_Megaphone) 	);
		m_MsgTypeDic.Add((MSG_COMMAND)770			, typeof(SC_Club_Item_Use_Megaphone)	);
		
		// Ranking Before
		m_MsgTypeDic.Add((MSG_COMMAND)771			, typeof(CS_Club_Pvp_Before_Rank)  		);
		m_MsgTypeDic.Add((MSG_COMMAND)772			, typeof(SC_Club_Pvp_Before_Rank)  		);
		
		// Buy
		m_MsgTypeDic.Add((MSG_COMMAND)773			, typeof(CS_Shop_ClubBall)  			);
		m_MsgTypeDic.Add((MSG_COMMAND)774			, typeof(SC_Shop_ClubBall)  			);
		
		m_MsgTypeDic.Add((MSG_COMMAND)776			, typeof(CS_ClubPvp_GetPoint)  			);
		// 776/777 completes the run. 775 was already taken by SC_Club_Item_List_Login above, so
		// the run has no hole or clash.
		m_MsgTypeDic.Add((MSG_COMMAND)777			, typeof(SC_ClubPvp_GetPoint)  			);
		
		
		
		
		
		
		
		// CLIENT ONLY
		// ---------------------------------------------------------------


		// 신고하기
		m_MsgTypeDic.Add((MSG_COMMAND)901			, typeof(CS_Chat_Report_Add)				);

		//  사용자가 버그보내기 - 
		m_MsgTypeDic.Add((MSG_COMMAND)951			, typeof(CS_Bug_Report)						);

        // XignCode Handshake Process
        m_MsgTypeDic.Add((MSG_COMMAND)65533			, typeof(CS_XignCodeSeed)					);
        // 65533 to 65535 are the highest codes in the table, with one SC_ class placed between two
        // CS_ classes.
        m_MsgTypeDic.Add((MSG_COMMAND)65534			, typeof(SC_XignCodeSeed)					);
        m_MsgTypeDic.Add((MSG_COMMAND)65535			, typeof(CS_XignCodeLogin)					);

		// BEGINNER PACKAGE
		m_MsgTypeDic.Add((MSG_COMMAND)298			, typeof(CS_Beginner_Info)					);
		// 298 and 299 are added near the end, although in value they sit beside 297. No entry uses
		// 300, so 299 is followed by 301.
		m_MsgTypeDic.Add((MSG_COMMAND)299			, typeof(SC_Beginner_Info)					);
		
		// 암호화 처리용
		m_MsgTypeDic.Add((MSG_COMMAND)50003			, typeof(SC_Encryption)						);
	}
}
