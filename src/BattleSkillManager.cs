/*
 * Decides which skills each battle card carries and whether each one fires, then builds a
 * CardSkill for it and runs its effects through ExecuteSkillEffect. Skills come from the
 * character's skill slots (slot 0 supplies the active skill's level, slots from 1 upward are
 * passives), from spirit stones and from the card's job skill list. Other sources apply to the
 * whole match: ace and friend cards, team affection, arena wins, rematches, club buildings and
 * suits, power gaps and weather. The battle-start methods apply skills in bulk and skip those with
 * timing conditions; CreateTimingPassiveSkill and CreateTriggerActionSkill fire those later, when
 * the named event happens. Switch tables classify effects as buffs, rates or HP effects and map
 * them to icons and display text, and Awake starts loading the icon atlas that OnDestroy releases.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// A scene component that exposes itself through the static Instance. Every battle method depends
/// on it having run Awake first.
/// </summary>
public class BattleSkillManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy. It is null before the component wakes and after it is
    /// destroyed, and nothing here checks for a second copy.
    /// </summary>
    public static BattleSkillManager Instance = null;

    /// <summary>
    /// Skill id that both team affection methods look up for every card. Its effects receive the
    /// card's love value in the level argument, not a skill level.
    /// </summary>
    public const int c_nTeamAffectionSkill = 961; // 팀 어빌리티 스킬

	/// <summary> PVP성 스킬 </summary>
	private const int c_nPVPSkill      =  799001; // PVP성 스킬

	/// <summary> 어시스터 스킬 </summary>
    public static readonly int[] c_nAssistorJobSkills          = { 1001, 1002, 1003 };
	/// <summary> 스트라이커 스킬 </summary>
    public static readonly int[] c_nStrikerJobSkills         = { 1011, 1012, 1013 };
 	/// <summary> 디펜더 스킬 </summary>
    public static readonly int[] c_nDefenderJobSkills      = { 1021, 1022, 1023 };
   	/// <summary> 리더 스킬 </summary>
    public static readonly int[] c_nLeaderJobSkills          = { 1031, 1032, 1033 };
   	/// <summary> 어태커 스킬 </summary>
    public static readonly int[] c_nAttackerJobSkills        = { 1041, 1042, 1043 };
 	/// <summary> 골키퍼 스킬 </summary>
    public static readonly int[] c_nGoalKeeperJobSkills     = { 1051, 1052, 1053 };

	/// <summary>
	/// Name of the icon asset bundle. It is the key for the cached bytes, for the server hash and
	/// for the download request.
	/// </summary>
	private const string c_strSkillEffectIcon = "SkillEffectIcon";
	/// <summary>
	/// Atlas taken from the bundle's main asset. It stays null until loading finishes, and both
	/// SetCardSkillEffectIcon overloads do nothing while it is null.
	/// </summary>
	private UIAtlas m_SkillEffectIcon;
	/// <summary>
	/// Kept only so OnDestroy can unload the bundle together with everything loaded from it.
	/// </summary>
	private AssetBundle m_SkillEffectIconAsset;
	
	/// <summary>
	/// ActionIndex
	/// </summary>
	/// <value>The index of the action.</value>
	public int ActionIndex { get; set; }
    
    void Awake()
    {
        // Assigned before the atlas load starts, so other components can reach the manager in the
        // same frame even though the icons arrive later.
        Instance = this;

		LoadSkillEffectIconAtlas();
    }

	/// <summary>
	/// Loading runs as a coroutine on this component, so stopping or destroying the component also
	/// stops a load in progress.
	/// </summary>
	void LoadSkillEffectIconAtlas()
	{
		StartCoroutine(LoadSkillEffectIconCoroutine());
	}
	/// <summary>
	/// Two routes lead to the same loader. Cached bytes are loaded at once. Otherwise a download is
	/// registered whose completion callback, EndSkillEffectIcon, starts LoadSkillEffectIcon with
	/// the downloaded name.
	/// </summary>
	IEnumerator LoadSkillEffectIconCoroutine()
	{
		// Only the presence of cached bytes is checked here; whether they are current is decided
		// inside LoadSkillEffectIcon by the hash comparison.
		if(SingletonBehaviour<AssetBundleManager>.Instance.HasAssetBundleBytes(c_strSkillEffectIcon))
		{
			yield return StartCoroutine(LoadSkillEffectIcon(c_strSkillEffectIcon));
		}
		else
		{
			// The download needs a host GameObject of its own; its name is derived from the bundle
			// name so that each resource gets its own object.
			GameObject DownLoadObject = new GameObject (string.Format("DownLoadObject{0}", c_strSkillEffectIcon));
			// Keeps the download host alive across scene loads, so a scene change does not cut the
			// download off.
			DontDestroyOnLoad(DownLoadObject);
			// The final true argument and the callback are passed through to
			// ResourceDownLoadManager; EndSkillEffectIcon reruns the loader with the filename it
			// receives.
			Singleton<ResourceDownLoadManager>.Instance.AddResourceDownLoadComponent(DownLoadObject, c_strSkillEffectIcon, EndSkillEffectIcon, true);

		}
	}
	/// <summary>
	/// Builds the bundle from the cached bytes, checks them against the server hash and, if they
	/// match or no hash is known, takes the atlas from the bundle's main asset. A mismatch discards
	/// the bundle and downloads a fresh copy, whose callback runs this method again.
	/// </summary>
	IEnumerator LoadSkillEffectIcon(string filename)
	{
		// The whole file is held in memory as a byte array; the same array is hashed below, so the
		// hash covers exactly the bytes the bundle was made from.
		byte[] bytes = SingletonBehaviour<AssetBundleManager>.Instance.GetAssetBundleBytes(filename);
		// CreateFromMemory is asynchronous, so the loop below yields one frame at a time until the
		// request reports isDone.
		AssetBundleCreateRequest assetReq = AssetBundle.CreateFromMemory(bytes);
		while(! assetReq.isDone)
		{
			yield return null;
		}
		// A failed bundle ends the load quietly; the atlas stays null and icon setting keeps doing
		// nothing.
		if(assetReq.assetBundle == null)
		{
			yield break;
		}
		
		// 리소스 업데이트를 위한 Hash 확인 작업
		string strHashValue = Util.GetMD5Value(bytes);
		// An empty or null server hash means no hash is known, and the local copy is then accepted
		// as it is.
		string strResourceHash = Singleton<ResourceDownLoadManager>.Instance.GetFileHashValue(filename);
		// A mismatch means the cached bytes are out of date. Unload(true) also destroys any
		// objects already loaded from the stale bundle before the fresh copy is requested.
		if(!string.IsNullOrEmpty(strResourceHash) && strResourceHash != strHashValue)
		{
			// Unloading here matters because the new download's callback will create a second
			// bundle from the new bytes.
			assetReq.assetBundle.Unload(true);
			assetReq = null;
			
			// 서버는 최신버전, Local은 이전버전, 서버로 요청
			GameObject DownLoadObject = new GameObject (string.Format("DownLoadObject{0}", filename));
			DontDestroyOnLoad(DownLoadObject);
			Singleton<ResourceDownLoadManager>.Instance.AddResourceDownLoadComponent(DownLoadObject, filename, EndSkillEffectIcon, true);
			yield break;
		}
		
		// Stored before the main asset check, so OnDestroy still unloads the bundle even when it
		// has no main asset.
		m_SkillEffectIconAsset = assetReq.assetBundle;
		UnityEngine.Object obj = assetReq.assetBundle.mainAsset;
		if(obj != null)
		{
			// The main asset is cast to GameObject and is expected to carry a UIAtlas component.
			m_SkillEffectIcon = ((GameObject)obj).GetComponent<UIAtlas>();
			// Replaces the atlas material's shader with the one found under that name before any
			// sprite uses it.
			m_SkillEffectIcon.spriteMaterial.shader = Shader.Find("Custom/Combine RGB and Alpha");
		}
		
		yield return null;
	}

	/// <summary>
	/// 리소스 다운로드 완료 후의 재작업 함수
	/// 결과물로 (string filename)이 올라옴. 증가된 코드 최소화를 위한 함수명 변경 없음.
	/// </summary>
	/// <param name="filename">Filename. 다운로드 리소스 이름으로.</param>
	void EndSkillEffectIcon(string filename)
	{
		// Runs the full loader again on the downloaded bytes, including the hash check, so a
		// download that still mismatches leads to another request.
		StartCoroutine(LoadSkillEffectIcon(filename));
	}
	
	/// <summary>
	/// Clears the static reference first. It then detaches textures from the atlas material and
	/// unloads the bundle, and Unload(true) destroys every asset that was loaded from it.
	/// </summary>
	void OnDestroy()
	{
		Instance = null;

		// The atlas may still be null if loading never finished, so its material is only touched
		// when it exists.
		if(m_SkillEffectIcon != null)
		{
			m_SkillEffectIcon.alphaMap = null;
			m_SkillEffectIcon.spriteMaterial.mainTexture = null;
			m_SkillEffectIcon.spriteMaterial = null;
			m_SkillEffectIcon = null;
		}
		// The bundle field is set even when the atlas was not, so it is checked on its own.
		if(m_SkillEffectIconAsset != null)
		{
			m_SkillEffectIconAsset.Unload (true);
		}
		m_SkillEffectIconAsset = null;
	}

	// 초기화
	public void Initialize()
	{
		// Resets the counter that IncreaseActionIndex advances; no other method in this class
		// writes it.
		ActionIndex = 0;
	}

	/// <summary>
	/// 패시브 스킬 확률을 알아냄
	/// </summary>
	public bool IsValidCreatePassiveProbability(int nSkillIndex , int nSkillLevel )
	{
		// The skill id must exist in DBManager, because the result is used without a null check.
		Skill stSkill				= SingletonBehaviour<DBManager>.Instance.GetSkill( nSkillIndex );
        // Chance in whole percent. For example, Sk_Success_Per 0.3, growth 0.05 and level 3 give
        // (0.3 + 2 × 0.05) × 100 = 40. The int cast truncates, so 0.355 becomes 35, and level 1
        // uses the base rate alone.
        int nProbability            = (int)( (stSkill.Sk_Success_Per + (nSkillLevel - 1) * stSkill.Sk_Success_Per_Growth) * 100 );
        // Rolled on every call, so two calls with the same skill can give different results.
        bool IsValidProbability = Util.IsSuccessProbability(100, nProbability);
        return IsValidProbability;
	}
	
	/// <summary>
	/// A skill counts as an ability skill if any of its effects is one of the four listed kinds.
	/// CreateBattlePassiveSkill uses this split to apply ability passives and ordinary passives in
	/// separate passes.
	/// </summary>
	public bool IsAbilitySkill(Skill SkillData)
	{
		// Returns on the first matching effect; a skill with an empty effect list is never an
		// ability skill.
		for(int i=0; i<SkillData.SkEffectInfoList.Length; i++)
		{
			SkEffectInfo stEffectInfo = SkillData.SkEffectInfoList[i];
			if (stEffectInfo.Sk_Effect == (int)eSKEFFECT.SK_Eff_IncrementReceiveHP || 
                stEffectInfo.Sk_Effect == (int)eSKEFFECT.SK_Eff_IncrementDealHP )
			{
				return true;
			}
            if (stEffectInfo.Sk_Effect == (int)eSKEFFECT.SK_Eff_GoalBallDecRandom ||
                stEffectInfo.Sk_Effect == (int)eSKEFFECT.SK_Eff_PassiveBallDecRandom)
            {
                return true;
            }
		}
		return false;
	}

    /// <summary>
    /// Applies the ace card's own ace skill. It returns without doing anything if there is no ace
    /// card, no ace skill, or the skill's type is not ace.
    /// </summary>
    public void CreateBattleAceSkill(User player)
    {
        Card AceCardInfo = player.GetAceCard();
        // The conditions are checked left to right, so the later ones are only read when the ace
        // card exists.
        if ( AceCardInfo == null || AceCardInfo.data.AceSkill == null || AceCardInfo.data.AceSkill.Sk_Type != eSkType.ace)
        {
            return;
        }
        CreateAceSkill(AceCardInfo, AceCardInfo.data.AceSkill, player);
    }

	// 경기매치에 AceSkill이 정의되어 있으면 그것을 엎고 쓴다. 정의되어 있지 않으면 기존처럼 카드에 따른다.
	public void CreateBattleAceSkillByMatch(User player, int MatchAceSkillId)
	{
		// The match's skill id replaces the card's ace skill. It is applied only if it resolves to
		// a skill of ace type.
		Skill MatchAceSkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(MatchAceSkillId);
		if(MatchAceSkillData == null || MatchAceSkillData.Sk_Type != eSkType.ace)
		{
			return;
		}

		// The match skill still needs an ace card to belong to; without one nothing is applied.
		Card AceCardInfo = player.GetAceCard();
		if(AceCardInfo == null)
		{
			return;
		}
		
		CreateAceSkill(AceCardInfo, MatchAceSkillData, player);
	}

	/// <summary>
	/// Shared end point for ace, match ace, friend ace and PVP ace skills. Effects always run at
	/// level Skill_Max_1, whatever the card's own skill levels are.
	/// </summary>
	public void CreateAceSkill(Card CardInfo, Skill SkillData, User OwnUser)
    {
        CardSkill SkillEffect = new CardSkill();
        SkillEffect.CreateAceSkill(CardInfo, SkillData, OwnUser);

        // The ace level is fixed, so two cards with the same ace skill get the same effect values.
        int nSkillLevel = (int)eSkillMaxLevel.Skill_Max_1;
		for(int i=0; i<SkillEffect.SkillEffectList.Count; i++)
        {
            SkillEffect.SkillEffectList[i].ExecuteSkillEffect(SkillEffect, i, nSkillLevel);
        }
    }

    // 친구 에이스 스킬
    public void CreateBattleFriendAceSkill(User player)
    {
        // No friend, or a friend in ADVENTURER state, means no friend ace skill is applied.
        if (Singleton<BattleInfo>.Instance.Friend == null ||
            Singleton<BattleInfo>.Instance.Friend.State == FriendInfo.FriendState.ADVENTURER)
        {
            return;
        }
        
        // The friend card must carry a skill of ace type, the same rule as for the player's ace.
        Card FriendCard = player.GetFriendCard();
        if (FriendCard == null || FriendCard.data.AceSkill == null || FriendCard.data.AceSkill.Sk_Type != eSkType.ace)
        {
            return;
        }
        CreateAceSkill(FriendCard, FriendCard.data.AceSkill, player);
    }

	/// <summary>
	/// Applies an active skill, either right away or as a stored record that later events execute.
	/// Skills whose type is not active are ignored.
	/// </summary>
	public void CreateBattleActiveSkill(BattleCard BattleCardInfo, Skill SkillData, User OwnUser)
	{
        // Only this entry point checks the type; CreateBattleActiveSkillTarget does not.
        if (SkillData.Sk_Type != eSkType.active)
        {
            return;
        }

        // Effects are built before the pass-type clearing, because the clearing needs this
        // CardSkill's target selector to find targets.
        CardSkill SkillEffect = new CardSkill();
        SkillEffect.CreateActiveSkill(BattleCardInfo.m_CardInfo, SkillData, OwnUser);

		// Does anything only when the skill has an ActivePass or ActiveLongPass condition, and
		// runs before the new effects are executed.
		ClearActiveSkillPassTypeSkillEffects(SkillData, SkillEffect);

		// Slot 0 of the specialised skill levels is the active skill's level.
		int nSkillLevel = BattleCardInfo.m_CardInfo.GetSpecializeSkillLv(0);
		// The branch depends on the card's own active skill, not on SkillData. If that skill has
		// an ActiveCountExecute condition, nothing runs now: one record is stored, and
		// CreateActiveEffectCountExecuteSkillEffect runs it on later matching events.
		if(! IsHaveActiveEffectCountExecuteSkill(BattleCardInfo.m_CardInfo))
		{
			for (int i = 0; i < SkillEffect.SkillEffectList.Count; i++)
			{
				SkillEffect.SkillEffectList[i].ExecuteSkillEffect(SkillEffect, i, nSkillLevel);
			}
		}
		else
		{
			// Clearing first keeps a single record per card, so a new activation replaces any
			// record that still had uses left.
			BattleCardInfo.m_CardInfo.ListActCountExeSkill.Clear();

			ActiveCountExeSkill stActiveCountExeSkill = new ActiveCountExeSkill();
			stActiveCountExeSkill.SkillId			= SkillEffect.SkillId;
			stActiveCountExeSkill.SkillCount		= SkillData.Sk_Count;
			stActiveCountExeSkill.SkillLevel		= nSkillLevel;
			// Stamps the record with the round tick at creation, next to the count, level and ATB
			// lifetime copied from the skill.
			stActiveCountExeSkill.CreateTime		= BattlePlayManager.Instance.m_nRoundTick;
			stActiveCountExeSkill.LiveATB			= SkillEffect.LivedATB;

			BattleCardInfo.m_CardInfo.ListActCountExeSkill.Add(stActiveCountExeSkill);
		}
	}
	
	/// <summary>
	/// Same flow as CreateBattleActiveSkill, but with targets chosen by the caller. The list is
	/// used both for the pass-type clearing and for every effect, and there is no active type
	/// check.
	/// </summary>
	public void CreateBattleActiveSkillTarget(BattleCard BattleCardInfo, Skill SkillData, User OwnUser, List<Card> TargetList)
	{
        CardSkill SkillEffect = new CardSkill();
		SkillEffect.CreateActiveSkill(BattleCardInfo.m_CardInfo, SkillData, OwnUser);

		// With a list supplied, the pass-type clearing works on these cards instead of asking the
		// skill's target selector.
		ClearActiveSkillPassTypeSkillEffects(SkillData, SkillEffect, TargetList);

		// Used only by the immediate branch below; the stored record in the other branch is built
		// without it.
		int nSkillLevel = BattleCardInfo.m_CardInfo.GetSpecializeSkillLv(0);
		// The deferred branch stores the record the same way, so the chosen targets are not kept
		// for the later runs.
		if(! IsHaveActiveEffectCountExecuteSkill(BattleCardInfo.m_CardInfo))
		{
			for (int i = 0; i < SkillEffect.SkillEffectList.Count; i++)
	        {
	            SkillEffect.SkillEffectList[i].ExecuteSkillEffect(SkillEffect, TargetList, i, nSkillLevel);
	        }
		}
		else
		{
			BattleCardInfo.m_CardInfo.ListActCountExeSkill.Clear();

			ActiveCountExeSkill stActiveCountExeSkill = new ActiveCountExeSkill();
			stActiveCountExeSkill.SkillId			= SkillEffect.SkillId;
			stActiveCountExeSkill.SkillCount		= SkillData.Sk_Count;
			stActiveCountExeSkill.CreateTime		= BattlePlayManager.Instance.m_nRoundTick;
			stActiveCountExeSkill.LiveATB			= SkillEffect.LivedATB;

			BattleCardInfo.m_CardInfo.ListActCountExeSkill.Add(stActiveCountExeSkill);
		}
    }

    /// <summary>
    /// True when the skill's target section is EnemyTarget or OwnerTarget. IsActiveEffectSkill and
    /// IsValidActiveCardSkillEffectIcon rely on it to tell skills with chosen targets apart.
    /// </summary>
    public bool IsTargetActiveSkill(Skill SkillData)
    {
        // Sk_Target_Section is stored as a plain int and cast to the enum for the comparison.
        eSKTARGET eTarget = (eSKTARGET)SkillData.Sk_Target_Section;
        if (eTarget == eSKTARGET.SK_Tar_EnemyTarget || eTarget == eSKTARGET.SK_Tar_OwnerTarget)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 클라이언트에서 패시브 체크
    /// </summary>
    public void CreateBattlePassiveSkill(User OwnUser, int nMatchDBSkillLevel = 0, bool AbilitySkill = false)
    {
        // Applies every qualifying character passive of every card at once. Calling it once with
        // AbilitySkill false and once with true covers each passive exactly once, because the two
        // checks below are opposites.
        for (int i = 0; i < OwnUser.m_CardList.Count; i++)
        {
            Card PassiveCardInfo = OwnUser.GetCard(i);
            // Starts at 1 because slot 0 holds the active skill; empty slots have id 0.
            for (int j = 1; j < PassiveCardInfo.data.CharInfo.Skill_IDs.Length; j++)
            {
                if (PassiveCardInfo.data.CharInfo.Skill_IDs[j] == 0)
                {
                    continue;
                }

                Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(PassiveCardInfo.data.CharInfo.Skill_IDs[j]);
                if (SkillData == null)
                {
                    continue;
                }
                if (SkillData.Sk_Type != eSkType.passive)
                {
                    continue;
                }

                // A slot whose level is 0 gives nothing, even if a skill id is set.
                int nSkillLevel = PassiveCardInfo.GetSpecializeSkillLv(j);
                if (nSkillLevel == 0)
                {
                    continue;
                }
                
                // With AbilitySkill false, skills having one of IsAbilitySkill's four effects are
                // held back for the other pass.
                if (! AbilitySkill && IsAbilitySkill(SkillData))
				{
					continue;
				}
				if (AbilitySkill && ! IsAbilitySkill(SkillData))
				{
					continue;
				}

				//message 위임
				if(IsTimingCheckConditionSkill(SkillData))
				{
					// Skills with a timing condition are left for CreateTimingPassiveSkill, which
					// fires them when their event happens.
					continue;
				}// 기술 체크 상황 Message 

                // IncByTick skills are also skipped; this pass creates no passive that stacks per
                // tick.
                if (IsIncreaseByTickPassiveSkill(SkillData))
                {
                    continue;
                }// TICK마다 increas 중첩 되는 스킬

                // Rolled once per skill per call; a failed roll leaves the skill out of this call
                // completely.
                if (!IsValidCreatePassiveProbability(SkillData.Sk_ID, nSkillLevel))
                {
                    continue;
                }
                
                // Each skill gets its own CardSkill, and its effects run with the slot's level as
                // the level argument.
                CardSkill SkillEffect = new CardSkill();
                SkillEffect.CreatePassiveSkill(PassiveCardInfo, SkillData, OwnUser);

                for (int n = 0; n < SkillEffect.SkillEffectList.Count; n++)
                {
                    SkillEffect.SkillEffectList[n].ExecuteSkillEffect(SkillEffect, n, nSkillLevel);
                }
            }
        }
	}
    /// <summary>
    /// 클라이언트에서 스톤 스킬 적용
    /// </summary>
    public void CreateBattleSpiritStonesSkill(User OwnUser)
    {
        // Applies the skills attached to every spirit stone of every card. Each skill's level
        // comes from its own SkillLevel entry rather than the stone's level.
        for (int i = 0; i < OwnUser.m_CardList.Count; i++)
        {
            Card PassiveCardInfo = OwnUser.GetCard(i);
            // Slots can be empty, and stones without ItemInfo are skipped as well.
            for (int j = 0; j < PassiveCardInfo.data.MaxSpiritStoneSlotCnt; j++)
            {
                SpiritStone SpiritInfo = PassiveCardInfo.data.GetSpiritStone(j);
                if (SpiritInfo == null)
                {
                    continue;
                }
                if (SpiritInfo.ItemInfo == null)
                {
                    continue;
                }
                // 정령석 확인 및 적용
                foreach (SkillLevel SkillInfo in SpiritInfo.SkillLevels)
                {
                    // Read before the checks, but a level of 0 only rejects the skill after the
                    // type and timing checks.
                    int nSkillLevel = SkillInfo.Level;
                    Skill SkillDate = SkillInfo.SkillData;
                    if (SkillDate == null)
                    {
                        continue;
                    }
                    // Only skills of item type are applied from stones.
                    if (SkillDate.Sk_Type != eSkType.item)
                    {
                        continue;
                    }
                    //message 위임
                    if (IsTimingCheckConditionSkill(SkillDate))
                    {
                        // Timing-condition stone skills are fired later by
                        // CreateTimingSpiritStoneSkill instead.
                        continue;
                    }// 기술 체크 상황 Message 
                    
                    if (nSkillLevel == 0)
                    {
                        continue;
                    }
                    // Uses the same success formula as character passives, with the stone skill's
                    // level.
                    if (!IsValidCreatePassiveProbability(SkillDate.Sk_ID, nSkillLevel))
                    {
                        continue;
                    }
                    CardSkill SkillEffect = new CardSkill();
                    // The stone's item id goes into the CardSkill along with the card, skill and
                    // owner.
                    SkillEffect.CreateSpiritStoneSkill(PassiveCardInfo, SkillDate, OwnUser, SpiritInfo.ItemInfo.It_ID); 
                    
                    for (int n = 0; n < SkillEffect.SkillEffectList.Count; n++)
                    {
                        SkillEffect.SkillEffectList[n].ExecuteSkillEffect(SkillEffect, n, nSkillLevel);
                    }
                }
            }
        }
    }

	/// <summary>
	/// Applies every job skill of every card. There is no probability roll and no level check, and
	/// effects run at the fixed level Skill_Max_1.
	/// </summary>
	public void CreateBattleJobSkill(User player)
	{
		// Job skills are withheld while the normal tutorial is in progress, and the timing job
		// paths do the same.
		if(SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL))
		{
			return;
		}

		for (int i = 0; i < player.m_CardList.Count; i++)
		{
			Card CardInfo = player.GetCard(i);
			// ListJobSkillList holds raw skill ids; ids that resolve to nothing are skipped.
			for(int j=0; j<CardInfo.ListJobSkillList.Count; j++)
			{
				int nSkillID			= CardInfo.ListJobSkillList[j];
				Skill SkillData			= SingletonBehaviour<DBManager>.Instance.GetSkill(nSkillID);
				if(SkillData == null)
				{
					continue;
				}
				// Only job type skills are applied from this list.
				if(SkillData.Sk_Type != eSkType.job)
				{
					continue;
				}
				if(IsTimingCheckConditionSkill(SkillData))
				{
					continue;
				}
				
				CardSkill SkillEffect = new CardSkill();
				SkillEffect.CreateJobSkill(CardInfo, SkillData, player);
				for(int n=0; n<SkillEffect.SkillEffectList.Count; n++)
				{
					// A fixed level means every card with the same job skill gets the same effect
					// values.
					SkillEffect.SkillEffectList[n].ExecuteSkillEffect(SkillEffect, n, (int)eSkillMaxLevel.Skill_Max_1);
				}
			}
		}
	}

	/// <summary>
	/// 팀 어빌리티 스킬 추가
	/// </summary>
	public void CreateBattleTeamAffectionSkill(User player)
	{
		// Applies the team affection skill to each card that has a positive love value. The love
		// value goes into the level argument, so a card with love 5 has its effects computed as
		// level 5.
		if(SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL))
		{
			return;
		}

		for (int i = 0; i < player.m_CardList.Count; i++)
		{
			int cardLove = 0;

			Card CardInfo		= player.GetCard(i);
			// Friend cards take their love value from RivalCardLove on the card. Other cards look
			// it up in PlayerAssetManager by character number.
			if(CardInfo.data.CardOwner == eINVENCARD_OWN.FRIEND)
			{
				cardLove = CardInfo.data.RivalCardLove;
				if(cardLove <= 0)
				{
					continue;
				}
			}
			else
			{
				// 있는것 중에 구하기
				BasicTeamAffection affection = SingletonBehaviour<PlayerAssetManager>.Instance.GetBasicTeamAffection(CardInfo.data.CharInfo.Ch_Number);
				// A character with no affection record, or with love 0, gets no affection skill.
				if(affection == null)
				{
					continue;
				}
				if(affection.love == 0)
				{
					continue;
				}
				// The love value is taken only after the zero check, so cardLove is never 0 when
				// the skill runs.
				cardLove = affection.love;
			}
			

			// Looked up again for every card and used without a null check, so the id in
			// c_nTeamAffectionSkill must exist.
			Skill SkillData			= SingletonBehaviour<DBManager>.Instance.GetSkill(c_nTeamAffectionSkill);
			if(SkillData.Sk_Type != eSkType.love)
			{
				continue;
			}
			
			CardSkill SkillEffect = new CardSkill();
			SkillEffect.CreateTeamAffectionSkill(CardInfo, SkillData, player);
			for(int n=0; n<SkillEffect.SkillEffectList.Count; n++)
			{
				// The third argument is the love value, not a skill level.
				SkillEffect.SkillEffectList[n].ExecuteSkillEffect(SkillEffect, n, cardLove);
			}
			
		}
		
	}

	/// <summary>
	/// 팀 어빌리티 스킬 추가
	///  A.I 카드 분석 다른 함수 만들 어서 자신 의 카드 에대해 서 분석 해준다.
	/// </summary>
	public void CreateRivalBattleTeamAffectionSkill(User RivalPlayer)
	{
		// Rival version: every card's love comes from RivalCardLove alone, with no
		// PlayerAssetManager lookup.
		if(SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL))
		{
			return;
		}

		for (int i = 0; i < RivalPlayer.m_CardList.Count; i++)
		{
			Card CardInfo		= RivalPlayer.GetCard(i);
			// Zero or negative love skips the card.
			if(CardInfo.data.RivalCardLove <= 0)
			{
				continue;
			}
			int cardLove = CardInfo.data.RivalCardLove;

			// As in the player version, the skill must resolve and must have love type.
			Skill SkillData			= SingletonBehaviour<DBManager>.Instance.GetSkill(c_nTeamAffectionSkill);
			if(SkillData.Sk_Type != eSkType.love)
			{
				continue;
			}
			
			CardSkill SkillEffect = new CardSkill();
			SkillEffect.CreateTeamAffectionSkill(CardInfo, SkillData, RivalPlayer);
			for(int n=0; n<SkillEffect.SkillEffectList.Count; n++)
			{
				// Love is passed in the level argument, as in CreateBattleTeamAffectionSkill.
				SkillEffect.SkillEffectList[n].ExecuteSkillEffect(SkillEffect, n, cardLove);
			}
			
		}
	}
    
	/// <summary>
	/// 아레나 대전 버프 추가
	/// </summary>
	public void CreateArenaBuffSkill(User player)
	{
		// Applies one arena buff, picked by the player's win count, to the ace card only.
		if(SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL))
		{
			return;
		}
		
		// Without an ace card there is nothing to attach the buff to.
		Card CardInfo					= player.GetAceCard();
		if(CardInfo == null)
		{
			return;
		}
		// The highest bonus row gives the cap for the lookup key.
		ArenaBonus stBonusData			= SingletonBehaviour<DBManager>.Instance.GetMaxArenaBonus();
		
		// Key is min(victories, highest key). With a highest key of 10, 4 wins look up row 4 and
		// 15 wins look up row 10.
		int nBonus						= (stBonusData.Key > Singleton<PVPArenaManager>.Instance.Victories) ? Singleton<PVPArenaManager>.Instance.Victories : stBonusData.Key;
		// A win count with no matching row, for example below the first key, ends here with no
		// buff.
		stBonusData						= SingletonBehaviour<DBManager>.Instance.GetArenaBonus(nBonus);
		if(stBonusData == null)
		{
			return;
		}
		
		// The row's AB_Bonus_Buff is a skill id, applied at level Skill_Max_1.
		Skill SkillData					= SingletonBehaviour<DBManager>.Instance.GetSkill(stBonusData.AB_Bonus_Buff);
		if(SkillData == null)
		{
			return;
		}
		
		CardSkill SkillEffect			= new CardSkill();
		// The buff is created through CreateArenaBuffSkill, not the passive or ace builders.
		SkillEffect.CreateArenaBuffSkill(CardInfo, SkillData, player);
		for(int i=0; i<SkillEffect.SkillEffectList.Count; i++)
		{
			SkillEffect.SkillEffectList[i].ExecuteSkillEffect(SkillEffect, i, (int)eSkillMaxLevel.Skill_Max_1);
		}
	}

	/// <summary>
	/// 재경기 버프를 추가
	/// </summary>
	public void CreateRevisionMatchSkill(Match MatchData, User player)
	{
		// 재경기 상대
		Skill SkillData				= Singleton<MatchManager>.Instance.GetRevisionMatchSkill(MatchData);
		// Nullable because not every match has special match info; the skill is applied only when
		// both it and the info exist.
		BasicSpecialMatch? match2	= Singleton<MatchManager>.Instance.GetSpecialMatchInfo(MatchData.match_id);
		// Either missing piece skips the whole rematch buff.
		if(SkillData != null && match2.HasValue)
		{
			// The level comes from the match and its lose count; 0 or less applies nothing.
			int nSkillLevel				= Singleton<MatchManager>.Instance.GetRevisionMatchSkillLevel(MatchData, match2.Value.iLose_Cnt);
			if(nSkillLevel > 0)
			{
				// 캐릭터 정보
				for (int i = 0; i < player.m_CardList.Count; i++)
				{
					// The timing check below depends only on the skill, so either every card is
					// skipped or none is. The probability roll, however, is made separately for
					// each card.
					Card CardInfo = player.GetCard(i);
					//message 위임
					if(IsTimingCheckConditionSkill(SkillData))
					{
						continue;
					}// 기술 체크 상황 Message 
					
					// Each card rolls on its own, so with a 40% chance roughly four in ten cards
					// get the buff.
					if(! Instance.IsValidCreatePassiveProbability(SkillData.Sk_ID, nSkillLevel))
					{
						continue;
					}
					// Built as a passive skill on each card, with the rematch level as the level
					// argument.
					CardSkill SkillEffect = new CardSkill();
					SkillEffect.CreatePassiveSkill(CardInfo, SkillData, player);
					for(int j=0; j<SkillEffect.SkillEffectList.Count; j++)
					{
						SkillEffect.SkillEffectList[j].ExecuteSkillEffect(SkillEffect, j, nSkillLevel);
					}
				}
			}
		}
	}

    /// <summary>
    /// Applies the club building skill to every card. The building level picks an entry from the
    /// club skill row, and that value, truncated to int, becomes the level argument.
    /// </summary>
    public void CreateClubSkill(User player, int nBuildLevel)
    {
        // Level 0 means no building, so nothing is applied.
        if (nBuildLevel == 0)
        {
            return;
        }
        // Always reads club skill row 2.
        ClubSkill ClubData = SingletonBehaviour<DBManager>.Instance.GetClubSkill(2);  
        Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(ClubData.Club_skill_id);
        // nBuildLevel is 1-based: level 3 reads index 2. It must not exceed the list length.
        float BonusAbility = ClubData.Club_Skill_List[nBuildLevel - 1];
        for (int i = 0; i < player.m_CardList.Count; i++)
        {
            Card CardInfo = player.GetCard(i);

            CardSkill SkillEffect = new CardSkill();
            SkillEffect.CreatePassiveSkill(CardInfo, SkillData, player);
            for (int j = 0; j < SkillEffect.SkillEffectList.Count; j++)
            {
                // The float bonus is truncated, so 7.5 is passed as 7.
                SkillEffect.SkillEffectList[j].ExecuteSkillEffect(SkillEffect, j, (int)BonusAbility);
            }
        }
    }

    /// <summary>
    /// Rolls the success chance from GetSkillProbability. For example, 0.5 becomes 50 and succeeds
    /// about half the time.
    /// </summary>
    public bool CalcProbabilitySkillCreate(Card CardInfo, Skill SkillData)
	{
        // The chance uses the card's MainSkLv, not a slot level.
        float fRealProbability          = GetSkillProbability(CardInfo, SkillData);
        // The value is scaled to whole percent and truncated, as in
        // IsValidCreatePassiveProbability.
        return Util.IsSuccessProbability(100, (int)(fRealProbability * 100.0f));
	}

    /// <summary>
    /// The result is a fraction where 1.0 is 100%. For example, Sk_Success_Per 0.2, growth 0.1 and
    /// MainSkLv 4 give 0.2 + 0.1 × 3 = 0.5.
    /// </summary>
    public float GetSkillProbability(Card CardInfo, Skill SkillData)
	{
        // MainSkLv 1 gives the base rate; each level above it adds one growth step.
        float fRealProbability      = SkillData.Sk_Success_Per + (SkillData.Sk_Success_Per_Growth * (CardInfo.data.MainSkLv - 1));
        return fRealProbability;
	}

	// CommandSkill 일 경우 조건 제외
    public bool IsValidActiveCondition(Skill SkillData, BattleCard BattleSkillCard, bool IsCommand = false)
    {
        // A null skill can never activate.
        if (SkillData == null)
        {
            return false;
        }
        
		SK_Con_Base SkillCondition = null;
		// Only Sk_condition1 is checked here; a skill with 0 there skips straight to the colosseum
		// check.
		if(SkillData.Sk_condition1 != 0)
		{
			// Reflection: the enum member's name must match a class deriving from SK_Con_Base that
			// Type.GetType can find. Otherwise GetType returns null and CreateInstance throws.
			SkillCondition	= (SK_Con_Base)Activator.CreateInstance(Type.GetType( ((eSKCONDITION)SkillData.Sk_condition1).ToString()));
			if(! SkillCondition.IsValidActiveCondition(BattleSkillCard, IsCommand))
			{
				SkillCondition = null; 
				return false;
			}

			SkillCondition = null; 
		}

        // Even when the condition passes, the colosseum extension can still block the skill for
        // this card.
        if (! Singleton<ColosseumExtManager>.Instance.IsValidActiveSkill(BattleSkillCard))
        {
            return false;
        }

        return true;
    } 

    /// <summary>
    /// Checks a skill's condition values against one card, in the mode set by Sk_condition_check.
    /// Entries with condition 0 are skipped in both modes.
    /// </summary>
    public bool IsValidCreatePassiveConditionValue(Skill SkillData, Card SkillCard)
    {
		if(SkillData == null)
		{
			return false;
		}
		
		SK_Con_Base SkillCondition = null;
		bool bValid = true;
		// Any Sk_condition_check other than 0 or 1 leaves bValid true, so such a skill always
		// passes.
		for(int i=0; i<SkillData.SkSkConditionInfoList.Length; i++)
		{
			// Mode 0 returns true as soon as one non-zero condition passes, and false when all of them
			// fail; a skill with no condition passes.
			if(SkillData.Sk_condition_check == (int)0) // 일부 통과
			{
				SkConditionInfo stConditionInfo                 = SkillData.SkSkConditionInfoList[i];
				if(stConditionInfo.Sk_condition != 0)
				{
					SkillCondition                              = (SK_Con_Base)Activator.CreateInstance(Type.GetType(((eSKCONDITION)stConditionInfo.Sk_condition).ToString()));
					if(SkillCondition.IsValidCreatePassiveConditionValue(SkillCard, stConditionInfo.Sk_condition_value))
					{
						SkillCondition                          = null; 
						return true;
					}
					SkillCondition                              = null; 
					bValid                                      = false;
				}
			}
			else if(SkillData.Sk_condition_check == (int)1) // 모두 통과
			{
				// Mode 1 fails on the first non-zero condition that does not pass. With conditions
				// [A passes, 0, B fails] the result is false; with [A passes, 0] it is true.
				SkConditionInfo stConditionInfo                 = SkillData.SkSkConditionInfoList[i];
				if(stConditionInfo.Sk_condition != 0)
				{
					SkillCondition                              = (SK_Con_Base)Activator.CreateInstance(Type.GetType(((eSKCONDITION)stConditionInfo.Sk_condition).ToString()));
					if(! SkillCondition.IsValidCreatePassiveConditionValue(SkillCard, stConditionInfo.Sk_condition_value))
					{
						SkillCondition                          = null; 
						return false;
					}
					SkillCondition                              = null; 
				}
			}
		}
        // Reached when mode 1 found no failure, when mode 0 found no pass, or when no condition
        // was set.
        return bValid;
    }

    // null 이 아니면 회복을 해준다.
	public SK_Con_Base IsAutoPlayAfterActiveSkill(Skill SkillData, BattleCard BattleSkillCard = null)
	{
		// Returns the Sk_condition1 object itself when that condition reports
		// IsAutoPlayAfterActiveSkill, and null otherwise. Callers can therefore both test and use
		// the condition.
		if(SkillData == null)
		{
			return null;
		}
		
		SK_Con_Base SkillCondition                                  = null;
		// Like IsValidActiveCondition, only the first condition slot is looked at.
		if(SkillData.Sk_condition1 != 0)
		{
			SkillCondition                                          = (SK_Con_Base)Activator.CreateInstance(Type.GetType(((eSKCONDITION)SkillData.Sk_condition1).ToString()));
			// A fresh condition instance is made on every call, so the returned object holds no
			// state from earlier calls.
			if(SkillCondition.IsAutoPlayAfterActiveSkill())
			{
				return SkillCondition;
			}
		}
		
		return null;
	}

	/// <summary>
	/// Passive skills show only when they have a timing condition, and ace skills never show. Every
	/// other type, active included, ends in true.
	/// </summary>
	public bool IsSkillCardEffectShow(Skill SkillData)
	{
		if(SkillData == null)
		{
			return false;
		}

		// A passive with no timing condition was already applied at battle start, so only timing
		// passives count here.
		if(SkillData.Sk_Type == eSkType.passive)
		{
            if (IsTimingCheckConditionSkill(SkillData))
            {
                return true;
            }
            return false;
		}
		else if(SkillData.Sk_Type == eSkType.ace)
		{
			// Ace skills are never shown through this check.
			return false;
		}
		else if(SkillData.Sk_Type == eSkType.active)
		{
			// For active skills, the auto-play check gives the same result either way.
			SK_Con_Base stSkillCondition1	= Instance.IsAutoPlayAfterActiveSkill(SkillData, null);
			if(stSkillCondition1 != null)
			{
				return true;
			}
		}
        // Reached by active skills and by every type not tested above.
        return true;
	}
    /// <summary>
	/// 스킬 출력 이펙트 조건 확인
	/// </summary>
	public bool IsSkillEffectBuff(eSKEFFECT Type)
	{
		// Effects that count as buffs return true. The second list and the default both return
		// false, so any effect not listed counts as a non-buff.
		switch(Type)
		{
		case eSKEFFECT.SK_Eff_IncHP:
		case eSKEFFECT.SK_Eff_IncRateHP:
		case eSKEFFECT.SK_Eff_IncAtk:
		case eSKEFFECT.SK_Eff_IncRateAtk:
		case eSKEFFECT.SK_Eff_IncDef:
		case eSKEFFECT.SK_Eff_IncRateDef:
		case eSKEFFECT.SK_Eff_DecRateDamageToMe:
		case eSKEFFECT.SK_Eff_IncRateDamageToYou:
		case eSKEFFECT.SK_Eff_RecoveryHPByDamage:
		case eSKEFFECT.SK_Eff_IncRateCriticalDamage:
		case eSKEFFECT.SK_Eff_IncRateMental:
		case eSKEFFECT.SK_Eff_IncRateActionSpeed:
		case eSKEFFECT.SK_Eff_IncRateCriticalChance:
		case eSKEFFECT.SK_Eff_IncRateCounterChance:
		case eSKEFFECT.SK_Eff_IncRateATB:
		case eSKEFFECT.SK_Eff_IncRateSpirits:
		case eSKEFFECT.SK_Eff_IncRateMaxHP:
		case eSKEFFECT.SK_Eff_IncRatePenetration:
		case eSKEFFECT.SK_Eff_IncRateCounterResist:
		case eSKEFFECT.SK_Eff_IncRateCriticalResist:
		case eSKEFFECT.SK_Eff_AddIncRateDamageToGK:
		case eSKEFFECT.SK_Eff_OneMoreAction:
		case eSKEFFECT.SK_Eff_Over2IncRateATK:
		case eSKEFFECT.SK_Eff_IncATKByRatePASS:
		case eSKEFFECT.SK_Eff_DecRateDamageRedElement:
		case eSKEFFECT.SK_Eff_DecRateDamageBlueElement:
		case eSKEFFECT.SK_Eff_DecRateDamageGreenElement:
		case eSKEFFECT.SK_Eff_DecRateDamageYellowElement:
		case eSKEFFECT.SK_Eff_DecRateDamagePurpleElement:
		case eSKEFFECT.SK_Eff_IncRatePass:						// 패스
		case eSKEFFECT.SK_Eff_IncRateSteal:
		case eSKEFFECT.SK_Eff_IncRateByPassEffect:
		case eSKEFFECT.SK_Eff_IncRateAtkSteal:
		case eSKEFFECT.SK_Eff_MinATB:
		case eSKEFFECT.SK_Eff_IncSpd:
		case eSKEFFECT.SK_Eff_IncMaxHP:
		case eSKEFFECT.SK_Eff_IncPass:
		case eSKEFFECT.SK_Eff_IncSteal:
		case eSKEFFECT.SK_Eff_IncAtkSteal:
		case eSKEFFECT.SK_Eff_PerPersonDecRateDamage:
		case eSKEFFECT.SK_Eff_IncRateDamageRedElement:
		case eSKEFFECT.SK_Eff_IncRateDamageBlueElement:
		case eSKEFFECT.SK_Eff_IncRateDamageGreenElement:
		case eSKEFFECT.SK_Eff_IncRateDamageYellowElement:
		case eSKEFFECT.SK_Eff_IncRateDamagePurpleElement:
		case eSKEFFECT.SK_Eff_IncRateALLAbility:
		case eSKEFFECT.SK_Eff_IncRateAtkStealEveryHPDec:
		case eSKEFFECT.SK_Eff_IncRateAtkStealEveryHP:
		case eSKEFFECT.SK_Eff_IncAtkStealEverySpd:
		case eSKEFFECT.SK_Eff_IncRateCriticalEverySpd:
		case eSKEFFECT.SK_Eff_IncAtkStealEveryDef:
		case eSKEFFECT.SK_Eff_IncAtkStealEveryMaxHP:
		case eSKEFFECT.SK_Eff_AbsorbSpirits:
		case eSKEFFECT.SK_Eff_AbsorbHP:
		case eSKEFFECT.SK_Eff_AbsorbRateHP:
		case eSKEFFECT.SK_Eff_AbsorbRateATB:
		case eSKEFFECT.SK_Eff_AbsorbRateATK:
		case eSKEFFECT.SK_Eff_IncRateReceiveHP:
		case eSKEFFECT.SK_Eff_IncRateStrengthenType:
		case eSKEFFECT.SK_Eff_IncRateSupportType:
        case eSKEFFECT.SK_Eff_IncRateDebuffType:
		case eSKEFFECT.SK_Eff_WeatherImmunity:
		case eSKEFFECT.SK_Eff_IncALLAbility:
		case eSKEFFECT.SK_Eff_DecRateMaxSkillATB:
		case eSKEFFECT.SK_Eff_IncATB:
		case eSKEFFECT.SK_Eff_DecRateInflictedCriticalDamage:
		case eSKEFFECT.SK_Eff_DecRateInflictedPenetration:
		case eSKEFFECT.SK_Eff_DecRateInflictedCriticalChance:
		case eSKEFFECT.SK_Eff_DecRateInflictedRateAtkSteal:
		case eSKEFFECT.SK_Eff_Over2IncRateCriticalChance:
		case eSKEFFECT.SK_Eff_Over2IncRateCriticalDamage:
		case eSKEFFECT.SK_Eff_Over2IncRateCounterChance:
		case eSKEFFECT.SK_Eff_Exception_AbsorbHP:
		case eSKEFFECT.SK_Eff_Exception_AbsorbRateHP:
			return true;
		// Explicitly listed debuffs; they share the result of the default branch below.
		case eSKEFFECT.SK_Eff_DecAtk:
		case eSKEFFECT.SK_Eff_DecRateAtk:
		case eSKEFFECT.SK_Eff_DecDef:
		case eSKEFFECT.SK_Eff_DecRateDef:
		case eSKEFFECT.SK_Eff_DecRateMental:
		case eSKEFFECT.SK_Eff_DecRateActionSpeed:
		case eSKEFFECT.SK_Eff_DecRateCriticalChance:
		case eSKEFFECT.SK_Eff_DecRateCounterChance:
		case eSKEFFECT.SK_Eff_DecRateATB:
		case eSKEFFECT.SK_Eff_DecRateSpirits:
		case eSKEFFECT.SK_Eff_DecRateMaxHP:
		case eSKEFFECT.SK_Eff_BlackOut:
		case eSKEFFECT.SK_Eff_DecRatePass:
		case eSKEFFECT.SK_Eff_DecRateSteal:
		case eSKEFFECT.SK_Eff_DecRateAtkSteal:
		case eSKEFFECT.SK_Eff_DecSpd:
		case eSKEFFECT.SK_Eff_DecMaxHP:
		case eSKEFFECT.SK_Eff_DecPass:
		case eSKEFFECT.SK_Eff_DecSteal:
		case eSKEFFECT.SK_Eff_DecAtkSteal:
		case eSKEFFECT.SK_Eff_DecRateALLAbility:
		case eSKEFFECT.SK_Eff_DecHP:
		case eSKEFFECT.SK_Eff_DecRateHP:
		case eSKEFFECT.SK_Eff_IncRateDamageToMe:
		case eSKEFFECT.SK_Eff_DecRateByPassEffect:
		case eSKEFFECT.SK_Eff_DecRatePenetration:
		case eSKEFFECT.SK_Eff_DecRateCounterResist:
		case eSKEFFECT.SK_Eff_DecRateCriticalResist:
		case eSKEFFECT.SK_Eff_DecRateReceiveHP:
		case eSKEFFECT.SK_Eff_DecRateStrengthenType:
		case eSKEFFECT.SK_Eff_DecRateSupportType:
		case eSKEFFECT.SK_Eff_DecRateDebuffType:
		case eSKEFFECT.SK_Eff_IncRateNeedSpirits:
		case eSKEFFECT.SK_Eff_DecALLAbility:
		case eSKEFFECT.SK_Eff_IncRateMaxSkillATB:
		case eSKEFFECT.SK_Eff_DecATB:
		case eSKEFFECT.SK_Eff_DecRateCriticalDamage:
		case eSKEFFECT.SK_Eff_ActionSpeedZero:
		case eSKEFFECT.SK_Eff_Exception_DecHP:
		case eSKEFFECT.SK_Eff_Exception_DecRateHP:
			return false;
		// Effects added to the enum later fall here and count as non-buffs until they are listed
		// above.
		default:
			return false;
		}
	}
	
	/// <summary>
	/// Formats an effect value for display. Rate effects are shown as percent, all others as a
	/// truncated integer, and positive values get a plus sign.
	/// </summary>
	public string GetEffectValue(eSKEFFECT Type, float fValue)
	{
		// Rounding to 3 decimals first keeps float noise out of the percent text.
		fValue = (float)Math.Round(fValue, 3);
		
		string Value = string.Empty;
		// IsRateSkill decides the format; for example, IncRateAtk 0.25 becomes "25%".
		if(IsRateSkill(Type))
		{
			// Rates are stored as fractions, so 0.25 is shown as 25%.
			Value = (fValue * 100).ToString() + "%";
		}
		else
		{
			// Flat values are truncated toward zero, so 120.7 shows as 120 and -50.9 as -50.
			Value = ((int)fValue).ToString();
		}
		
		// Zero stays unsigned, and negative values keep the minus sign from the number itself;
		// 0.25 ends as "+25%".
		if(fValue > 0)
		{
			Value = "+" + Value;
		}
		
		return Value;
	}
	
	/// <summary>
	/// Returns the text sprite for HP-type effects or max-HP-type effects. Every other effect gets
	/// an empty string.
	/// </summary>
	public string GetEffectTypeSpriteName(eSKEFFECT Type)
	{
		string Value = string.Empty;
		
		// Current HP effects, including RecoveryHPByDamage, share one sprite, and max HP effects
		// share another.
		switch(Type)
		{
		case eSKEFFECT.SK_Eff_IncHP:
		case eSKEFFECT.SK_Eff_IncRateHP:
		case eSKEFFECT.SK_Eff_DecHP:
		case eSKEFFECT.SK_Eff_DecRateHP:
		case eSKEFFECT.SK_Eff_Exception_DecHP:
		case eSKEFFECT.SK_Eff_Exception_DecRateHP:
			case eSKEFFECT.SK_Eff_RecoveryHPByDamage:
				Value = "txt_numSkill_hp";
			break;
		// Both rate and flat max HP changes use the MaxHP sprite.
		case eSKEFFECT.SK_Eff_IncRateMaxHP:
		case eSKEFFECT.SK_Eff_DecRateMaxHP:
		case eSKEFFECT.SK_Eff_IncMaxHP:
		case eSKEFFECT.SK_Eff_DecMaxHP:
			Value = "txt_numSkill_MaxHP";
			
			break;
		}
		
		return Value;
	}
    
    /// <summary>
    /// The five Active command conditions; ActiveLongPass is included, but Act_Valid is not.
    /// </summary>
    public bool IsCommandSkill(eSKCONDITION condition)
    {
        switch (condition)
        {
            case eSKCONDITION.SK_Con_ActiveSteal:
			case eSKCONDITION.SK_Con_ActiveAttack:
			case eSKCONDITION.SK_Con_ActiveShoot:
			case eSKCONDITION.SK_Con_ActivePass:
			case eSKCONDITION.SK_Con_ActiveLongPass:
                return true;
            default:
                return false;
        }
    }

    // Check 리스트에 추가
	public bool IsTimingCheckConditionSkill(eSKCONDITION condition)
	{
		// Conditions that fire at a moment in play rather than at battle start. The battle-start
		// methods use this list to skip such skills.
		switch (condition)
		{
		case eSKCONDITION.SK_Con_CriticalAttack:
		case eSKCONDITION.SK_Con_CounterAttack:
		case eSKCONDITION.SK_Con_Steal:
		case eSKCONDITION.SK_Con_Attack:
		case eSKCONDITION.SK_Con_Shoot:
		case eSKCONDITION.SK_Con_Pass:
		case eSKCONDITION.SK_Con_StartBonusATB:
		case eSKCONDITION.SK_Con_EnableActiveSkill:
		case eSKCONDITION.SK_Con_AtAttackToMe:
		case eSKCONDITION.SK_Con_AtAttackToYou:
		case eSKCONDITION.SK_Con_AtAttackedToMe:
		case eSKCONDITION.SK_Con_AtAttackedToYou:
		case eSKCONDITION.SK_Con_AtYouDie:
		case eSKCONDITION.SK_Con_SuccessAttack:
		case eSKCONDITION.SK_Con_AtAttack:
		case eSKCONDITION.SK_Con_AtAttacked:
		case eSKCONDITION.SK_Con_AttackedByAttack:
		case eSKCONDITION.SK_Con_AttackedBySteal:
		case eSKCONDITION.SK_Con_AtBlock:
		case eSKCONDITION.SK_Con_AtAction:
		case eSKCONDITION.SK_Con_AttackedByShoot:
		case eSKCONDITION.SK_Con_Died:
		case eSKCONDITION.SK_Con_ActionOpposite:
		case eSKCONDITION.SK_Con_ActionEnemyLine:
		case eSKCONDITION.SK_Con_ActionUserLine:
		case eSKCONDITION.SK_Con_ActionEnemy:
		case eSKCONDITION.SK_Con_ActionUser:
		case eSKCONDITION.SK_Con_Revival:
		case eSKCONDITION.SK_Con_AtShootAttackedToYou:
		case eSKCONDITION.SK_Con_AtAttackAttackedToYou:
		case eSKCONDITION.SK_Con_AtStealAttackedToYou:
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// 스킬 조건에 맞는 검사
	/// </summary>
	public bool IsTimingCheckConditionSkill(Skill SkillData)
	{
		// A null skill has no timing conditions.
		if(SkillData == null)
		{
			return false;
		}
		
		// One non-zero timing condition anywhere in the list is enough.
		for(int i=0; i<SkillData.SkSkConditionInfoList.Length; i++)
		{
			SkConditionInfo stConditionInfo		= SkillData.SkSkConditionInfoList[i];
			eSKCONDITION condition				= (eSKCONDITION)stConditionInfo.Sk_condition;
			// Condition 0 marks an empty slot and is skipped.
			if(condition == (eSKCONDITION)0)
			{
				continue;
			}

			// Check
			if(IsTimingCheckConditionSkill(condition))
			{
				return true;
			}
		}
		
		return false;
	}
    
    /// <summary>
    /// 스킬 조건 액티브 스킬 포지션 검사
    /// </summary>
    public bool IsCheckCurLinePositionActiveSkill(Skill SkillData)
    {
        // True when any condition requires a check of the current line position; see the private
        // overload for the set.
        if (SkillData == null)
        {
            return false;
        }

        for (int i = 0; i < SkillData.SkSkConditionInfoList.Length; i++)
        {
            SkConditionInfo stConditionInfo = SkillData.SkSkConditionInfoList[i];
            eSKCONDITION condition = (eSKCONDITION)stConditionInfo.Sk_condition;
            if (condition == (eSKCONDITION)0)
            {
                continue;
            }

            // Check
            if (IsCheckCurLinePositionActiveSkill(condition))
            {
                return true;
            }
        }

        return false;
    }

    // CurLinePosition 체크
    private bool IsCheckCurLinePositionActiveSkill(eSKCONDITION eCondition)
    {
        // ActiveSteal, ActiveAttack, ActiveShoot and Act_Valid need the position check; the pass
        // conditions do not.
        switch (eCondition)
        {
            // 공격
            case eSKCONDITION.SK_Con_ActiveSteal:
            case eSKCONDITION.SK_Con_ActiveAttack:
            case eSKCONDITION.SK_Con_ActiveShoot:
            // Act_Valid is grouped with the attacking conditions here.
            case eSKCONDITION.SK_Con_Act_Valid:
                return true;
            default:
                break;
        }

        return false;
    }

    /// <summary>
    /// Only SK_Con_IncByTick marks a skill that stacks per tick.
    /// </summary>
    public bool IsIncreaseByTickPassiveSkill(eSKCONDITION condition)
    {
        switch (condition)
        {
            // 중복 증가 스킬 분류
            case eSKCONDITION.SK_Con_IncByTick:
                return true;
        }
        return false;
    }

    /// <summary>
    /// Used to keep tick skills out of the battle-start passive pass and the one-off weather skill,
    /// and to let only tick skills into CreateTickWeatherSkill.
    /// </summary>
    public bool IsIncreaseByTickPassiveSkill(Skill SkillData)
    {
        if (SkillData == null)
        {
            return false;
        }

        for (int i = 0; i < SkillData.SkSkConditionInfoList.Length; i++)
        {
            SkConditionInfo stConditionInfo = SkillData.SkSkConditionInfoList[i];
            eSKCONDITION condition = (eSKCONDITION)stConditionInfo.Sk_condition;
            if (condition == (eSKCONDITION)0)
            {
                continue;
            }

            // Check
            if (IsIncreaseByTickPassiveSkill(condition))
            {
                return true;
            }
        }

        return false;
    }

	// 스킬 조건에 맞는 검사
	public bool IsHaveConditionSkill(Skill SkillData, eSKCONDITION condition)
	{
		// Exact match on any condition slot. Unlike the other scans, zero entries are not skipped,
		// so asking for condition 0 matches any empty slot.
		if(SkillData == null)
		{
			return false;
		}
		
		for(int i=0; i<SkillData.SkSkConditionInfoList.Length; i++)
		{
			SkConditionInfo stConditionInfo		= SkillData.SkSkConditionInfoList[i];
			eSKCONDITION eCondition				= (eSKCONDITION)stConditionInfo.Sk_condition;
			// Returns on the first match, so repeated conditions make no difference.
			if(eCondition == condition)
			{
				return true;
			}
		}
        
		return false;
	}

    /// <summary>
    /// Plain comparison of the target section with the enum's int value.
    /// </summary>
    public bool IsTargetSkill(Skill SkillData, eSKTARGET eTarget)
    {
        // Unlike IsTargetActiveSkill, this tests for one target type only.
        return (int)eTarget == SkillData.Sk_Target_Section;
    }

	// 상대방이 공격할때 체크해야하는 패시브 스킬을 가지고 있는지 여부 검사
	public bool IsValidAtAttackPassiveSkill(Card CardInfo)
	{
		// True if the card has any character passive, stone skill or job skill with an
		// AtAttackToMe or AtAttackToYou condition. The three sources are checked in that order and
		// the first hit returns.
		for (int j = 1; j < CardInfo.data.CharInfo.Skill_IDs.Length; j++)
		{                   
			if (CardInfo.data.CharInfo.Skill_IDs[j] == 0)
			{                    
				continue;
			}

			// The skill comes from the card's specialised skill for the slot, not from a DBManager
			// lookup of the raw id.
			Skill PassiveSkill = CardInfo.data.GetSpecializedSkill(j);
			int nSkillLevel               = CardInfo.GetSpecializeSkillLv(j);
			if (nSkillLevel == 0)
			{
				continue;
			}
			
			// 특정 스킬 상황만 해당 
			if (IsHaveConditionSkill(PassiveSkill, eSKCONDITION.SK_Con_AtAttackToMe))
			{
				return true;
			}

			// 특정 스킬 상황만 해당 
			if (IsHaveConditionSkill(PassiveSkill, eSKCONDITION.SK_Con_AtAttackToYou))
			{
				return true;
			}
		}

		// For stones, the gate below is the stone's own Lv rather than each skill's level.
		for (int j = 0; j < CardInfo.data.MaxSpiritStoneSlotCnt; j++)
		{
			SpiritStone SpiritInfo = CardInfo.data.GetSpiritStone(j);
			if (SpiritInfo == null)
			{
				continue;
			}
			if (SpiritInfo.ItemInfo == null)
			{                    
				continue;
			}
			
			// A stone at level 0 is ignored with all of its skills.
			int nSkillLevel = SpiritInfo.Lv;// 정령석 레벨
            if (nSkillLevel == 0)
			{
				continue;
			}

			// Null skill data is skipped before the condition checks.
			foreach (SkillLevel SkillInfo in SpiritInfo.SkillLevels)
			{
				Skill SkillDate = SkillInfo.SkillData;
				if (SkillDate == null)
				{
					continue;
				}
				
				// 특정 스킬 상황만 해당 
				if (IsHaveConditionSkill(SkillDate, eSKCONDITION.SK_Con_AtAttackToMe))
				{
					return true;
				}
				
				// 특정 스킬 상황만 해당 
				if (IsHaveConditionSkill(SkillDate, eSKCONDITION.SK_Con_AtAttackToYou))
				{
					return true;
				}
			}
		}

		// Job ids are looked up without a zero check; IsHaveConditionSkill returns false for a
		// null skill.
		for(int j=0; j<CardInfo.ListJobSkillList.Count; j++)
		{
			int nSkillID			= CardInfo.ListJobSkillList[j];
			Skill SkillData			= SingletonBehaviour<DBManager>.Instance.GetSkill(nSkillID);
			// 특정 스킬 상황만 해당 
			if (IsHaveConditionSkill(SkillData, eSKCONDITION.SK_Con_AtAttackToMe))
			{
				return true;
			}
			
			// 특정 스킬 상황만 해당 
			if (IsHaveConditionSkill(SkillData, eSKCONDITION.SK_Con_AtAttackToYou))
			{
				return true;
			}
		}

		return false;
	}

	// 상대방이 공격당할때 체크해야하는 패시브 스킬을 가지고 있는지 여부 검사
	public bool IsValidAtAttackedPassiveSkill(Card CardInfo)
	{
		// 캐릭터 카드 스킬
		for (int j = 1; j < CardInfo.data.CharInfo.Skill_IDs.Length; j++)
		{                   
			// Character slots are filtered by non-zero id only; slot levels are not checked in
			// this method.
			if (CardInfo.data.CharInfo.Skill_IDs[j] == 0)
			{                    
				continue;
			}
			// Any of the five attacked conditions in IsHaveAttackedConditionSkill counts.
			Skill PassiveSkill = CardInfo.data.GetSpecializedSkill(j);
			if(IsHaveAttackedConditionSkill(PassiveSkill))
			{
				return true;
			}
		}

		// Stones are gated by each skill's level, not by the stone's Lv as in
		// IsValidAtAttackPassiveSkill.
		for (int j = 0; j < CardInfo.data.MaxSpiritStoneSlotCnt; j++)
		{
			SpiritStone SpiritInfo = CardInfo.data.GetSpiritStone(j);
			if (SpiritInfo == null)
			{
				continue;
			}
			if (SpiritInfo.ItemInfo == null)
			{                    
				continue;
			}
			
			// 정령석에 붙은 스킬
			foreach (SkillLevel SkillInfo in SpiritInfo.SkillLevels)
			{
				// A level of 0 skips just that skill of the stone.
				int nSkillLevel = SkillInfo.Level;// 정령석 레벨
				if (nSkillLevel == 0)
				{
					continue;
				}
				Skill SkillDate = SkillInfo.SkillData;
				if(IsHaveAttackedConditionSkill(SkillDate))
				{
					return true;
				}
			}
		}

		// Job skills have no level and are only tested for the attacked conditions.
		for(int j=0; j<CardInfo.ListJobSkillList.Count; j++)
		{
			int nSkillID			= CardInfo.ListJobSkillList[j];
			Skill SkillData			= SingletonBehaviour<DBManager>.Instance.GetSkill(nSkillID);
			if(IsHaveAttackedConditionSkill(SkillData))
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// True if the skill has any of the five attacked conditions; a null skill gives false through
	/// IsHaveConditionSkill.
	/// </summary>
	private bool IsHaveAttackedConditionSkill(Skill SkillData)
	{
		// The array is rebuilt on each call; the order only affects which check matches first.
		eSKCONDITION[] c_SKAttackedCondition = new eSKCONDITION[]
		{
			eSKCONDITION.SK_Con_AtAttackedToMe,
			eSKCONDITION.SK_Con_AtAttackedToYou,
			eSKCONDITION.SK_Con_AtShootAttackedToYou,
			eSKCONDITION.SK_Con_AtAttackAttackedToYou,
			eSKCONDITION.SK_Con_AtStealAttackedToYou,
		};

		// Stops at the first condition found.
		for(int i=0; i<c_SKAttackedCondition.Length; ++i)
		{
			if (IsHaveConditionSkill(SkillData, c_SKAttackedCondition[i]))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Same three sources as the checks above, with level filtering on slots and stone skills, for
	/// any one condition. CreateTriggerActionSkill uses it to pre-check candidate cards.
	/// </summary>
	public bool IsHavePassiveSkill(Card CardInfo, eSKCONDITION condition)
	{
		// 캐릭터 카드 스킬
		for (int j = 1; j < CardInfo.data.CharInfo.Skill_IDs.Length; j++)
		{                   
			if (CardInfo.data.CharInfo.Skill_IDs[j] == 0)
			{                    
				continue;
			}
			// Slots with level 0 are ignored, as in the battle-start passive pass.
			int nSkillLevel				= CardInfo.GetSpecializeSkillLv(j);
            if (nSkillLevel == 0)
			{
				continue;
			}

			Skill PassiveSkill			= CardInfo.data.GetSpecializedSkill(j);
			if(IsHaveConditionSkill(PassiveSkill, condition))
			{
				return true;				
			}
		}

		// Stone skills with level 0 are ignored as well.
		for (int j = 0; j < CardInfo.data.MaxSpiritStoneSlotCnt; j++)
		{
			SpiritStone SpiritInfo = CardInfo.data.GetSpiritStone(j);
			if (SpiritInfo == null)
			{
				continue;
			}
			if (SpiritInfo.ItemInfo == null)
			{                    
				continue;
			}
			
			// 정령석에 붙은 스킬
			foreach (SkillLevel SkillInfo in SpiritInfo.SkillLevels)
			{
				int nSkillLevel = SkillInfo.Level;// 정령석 레벨
				if (nSkillLevel == 0)
				{
					continue;
				}
				Skill SkillDate = SkillInfo.SkillData;
				if(IsHaveConditionSkill(SkillDate, condition))
				{
					return true;
				}
			}
		}

		// Job ids are not filtered for zero; a missing skill simply fails the condition test.
		for(int j=0; j<CardInfo.ListJobSkillList.Count; j++)
		{
			int nSkillID				= CardInfo.ListJobSkillList[j];
			Skill SkillData				= SingletonBehaviour<DBManager>.Instance.GetSkill(nSkillID);
			if(IsHaveConditionSkill(SkillData, condition))
			{
				return true;
			}
		}
		
		return false;
	}

	/// <summary>
	/// Event entry point: fires every skill of this card whose condition list contains the event's
	/// condition. Character passives run first, then stone skills, then job skills.
	/// </summary>
	public void CreateTimingPassiveSkill(Card CardInfo, eSKCONDITION condition)
	{
		// Each source does its own filtering; one failing has no effect on the others.
		CreateTimingCardPassiveSkill(CardInfo, condition);
		CreateTimingSpiritStoneSkill(CardInfo, condition);
		CreateTimingCardJobSkill(CardInfo, condition);
	}

	/// <summary>
	/// For each passive slot with a level, skips trigger skills and fires once for every condition
	/// entry equal to the event. Each firing needs the condition values and the probability roll to
	/// pass.
	/// </summary>
	private void CreateTimingCardPassiveSkill(Card CardInfo, eSKCONDITION condition)
	{
		for (int j = 1; j < CardInfo.data.CharInfo.Skill_IDs.Length; j++)
		{                   
			if (CardInfo.data.CharInfo.Skill_IDs[j] == 0)
			{                    
				continue;
			}
			int nSkillLevel				= CardInfo.GetSpecializeSkillLv(j);
            if (nSkillLevel == 0)
			{
				continue;
			}

			// Requires a specialised skill for any non-zero slot, because PassiveSkill is used
			// without a null check.
			Skill PassiveSkill			= CardInfo.data.GetSpecializedSkill(j);
            // Skills with Action* trigger conditions are left to CreateTriggerActionSkill, which
            // needs both the trigger and the action condition.
            if (IsTriggerSkill(PassiveSkill))
            {               // 어떤 경우엔 다른 스킬이 문제

                continue;
            }
			// A skill listing the event condition twice is evaluated, and can fire, twice.
			for(int k=0; k<PassiveSkill.SkSkConditionInfoList.Length; k++)
			{
				SkConditionInfo	stConditionInfo		= PassiveSkill.SkSkConditionInfoList[k];
				eSKCONDITION eCondition				= (eSKCONDITION)stConditionInfo.Sk_condition;
				if(eCondition == condition)
				{
					// Checks every condition value with the skill's check mode, not just the
					// matching entry.
					if(! IsValidCreatePassiveConditionValue(PassiveSkill, CardInfo))
					{
						continue;
					}
					// Rolled separately for each matching entry.
					if(! Instance.IsValidCreatePassiveProbability(PassiveSkill.Sk_ID, nSkillLevel))
					{
						continue;
					}
										
					// The owner is found from the card's side, not taken from the caller.
					User CardOwner;
					if(CardInfo.IsUserPlayerCard())
					{
						CardOwner			= Singleton<BattleInfo>.Instance.UserPlayer;
					}
					else
					{
						CardOwner			= Singleton<BattleInfo>.Instance.RivalPlayer;
					}
					
					CardSkill SkillEffect = new CardSkill();
					SkillEffect.CreatePassiveSkill(CardInfo, PassiveSkill, CardOwner);
					for (int n = 0; n < SkillEffect.SkillEffectList.Count; n++)
					{
						SkillEffect.SkillEffectList[n].ExecuteSkillEffect(SkillEffect, n, nSkillLevel);
					}
					
					// Shows the effect on the card's panel if the card currently has one.
					BattleCard CardPanel		= CardPanelManager.Instance.GetBattleCard(CardOwner, CardInfo);
					if(CardPanel != null)
					{
						CardPanel.ShowReceiveSkillEffectAtCreate();
					}
				}
			}
		}
	}

	/// <summary>
	/// Stone version of the timing pass. It follows the same filtering, uses per-skill stone
	/// levels, and also writes a battle log entry for each firing.
	/// </summary>
	private void CreateTimingSpiritStoneSkill(Card CardInfo, eSKCONDITION condition)
	{
		for (int j = 0; j < CardInfo.data.MaxSpiritStoneSlotCnt; j++)
		{
			SpiritStone SpiritInfo = CardInfo.data.GetSpiritStone(j);
			if (SpiritInfo == null)
			{
				continue;
			}
			if (SpiritInfo.ItemInfo == null)
			{                    
				continue;
			}
			
			// 정령석에 붙은 스킬
			foreach (SkillLevel SkillInfo in SpiritInfo.SkillLevels)
			{
				// The level is per skill entry; a level of 0 skips just that skill.
				int nSkillLevel = SkillInfo.Level;// 정령석 레벨
				if (nSkillLevel == 0)
				{
					continue;
				}
				Skill SkillDate = SkillInfo.SkillData;
                // Trigger stone skills are never fired from this path.
                if (IsTriggerSkill(SkillDate))
                {               // 어떤 경우엔 다른 스킬이 문제

                    continue;
                }
                for (int k = 0; k < SkillDate.SkSkConditionInfoList.Length; k++)
				{
					SkConditionInfo	stConditionInfo	= SkillDate.SkSkConditionInfoList[k];
					eSKCONDITION eCondition			= (eSKCONDITION)stConditionInfo.Sk_condition;
					// A firing needs the event match, the condition values and the probability
					// roll, all three.
					if(eCondition == condition)
					{
						if(! IsValidCreatePassiveConditionValue(SkillDate, CardInfo))
						{
							continue;
						}
						if(! Instance.IsValidCreatePassiveProbability(SkillDate.Sk_ID, nSkillLevel))
						{
							continue;
						}
						User CardOwner;
						if(CardInfo.IsUserPlayerCard())
						{
							CardOwner		= Singleton<BattleInfo>.Instance.UserPlayer;
						}
						else
						{
							CardOwner		= Singleton<BattleInfo>.Instance.RivalPlayer;
						}
						CardSkill SkillEffect = new CardSkill();
						SkillEffect.CreateSpiritStoneSkill(CardInfo, SkillDate, CardOwner, SpiritInfo.ItemInfo.It_ID);
						
						for(int n=0; n<SkillEffect.SkillEffectList.Count; n++)
						{
							SkillEffect.SkillEffectList[n].ExecuteSkillEffect(SkillEffect, n, nSkillLevel);
						}

						BattleCard CardPanel		= CardPanelManager.Instance.GetBattleCard(CardOwner, CardInfo);
						if(CardPanel != null)
						{
							CardPanel.ShowReceiveSkillEffectAtCreate();
						}

						// Logged after the effects run, with the card's level and the stone
						// skill's level.
						BattleLogManager.Instance.CreateLog(CardInfo, CardOwner, eBATTLELOG.LOG_SkillItem, SkillDate.Sk_ID, CardInfo.data.Lv, nSkillLevel);
					}
				}
			}
		}
	}

	/// <summary>
	/// Job version of the timing pass. It does nothing during the normal tutorial, makes no
	/// probability roll, and runs effects at level Skill_Max_1.
	/// </summary>
	private void CreateTimingCardJobSkill(Card CardInfo, eSKCONDITION condition)
	{
		// Matches CreateBattleJobSkill: job skills are off during the normal tutorial.
		if(SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL))
		{
			return;
		}

		for(int j=0; j<CardInfo.ListJobSkillList.Count; j++)
		{
			int nSkillID				= CardInfo.ListJobSkillList[j];
			// Zero ids are skipped; every other id must resolve to a skill, because the result is
			// used without a null check.
			if(nSkillID == 0)
			{
				continue;
			}

			Skill SkillData				= SingletonBehaviour<DBManager>.Instance.GetSkill(nSkillID);
            // Job skills with trigger conditions fire only through CreateTriggerActionSkill.
            if (IsTriggerSkill(SkillData))
            {               // 어떤 경우엔 다른 스킬이 문제

                continue;
            }
            for (int k=0; k<SkillData.SkSkConditionInfoList.Length; k++)
			{
				SkConditionInfo	stConditionInfo		= SkillData.SkSkConditionInfoList[k];
				eSKCONDITION eCondition				= (eSKCONDITION)stConditionInfo.Sk_condition;
				if(eCondition == condition)
				{
					// Condition values are the only gate besides the event match.
					if(! IsValidCreatePassiveConditionValue(SkillData, CardInfo))
					{
						continue;
					}
					
					// Owner side comes from the card, as in the other timing paths.
					User CardOwner;
					if(CardInfo.IsUserPlayerCard())
					{
						CardOwner			= Singleton<BattleInfo>.Instance.UserPlayer;
					}
					else
					{
						CardOwner			= Singleton<BattleInfo>.Instance.RivalPlayer;
					}
					
					// No panel effect or log is produced for job skills on this path.
					CardSkill SkillEffect = new CardSkill();
					SkillEffect.CreateJobSkill(CardInfo, SkillData, CardOwner);
					
					for(int n=0; n<SkillEffect.SkillEffectList.Count; n++)
					{
						SkillEffect.SkillEffectList[n].ExecuteSkillEffect(SkillEffect, n, (int)eSkillMaxLevel.Skill_Max_1);
					}
				}
			}
		}
	}
    /// <summary>
    /// Fires passives whose condition list holds every condition in conditionList, such as a
    /// trigger plus an action. It uses the same level, condition value and probability gates as the
    /// timing pass.
    /// </summary>
    private void CreateTriggerTimingCardPassiveSkill(Card CardInfo, List<eSKCONDITION> conditionList)
    {
        for (int j = 1; j < CardInfo.data.CharInfo.Skill_IDs.Length; j++)
        {
            if (CardInfo.data.CharInfo.Skill_IDs[j] == 0)
            {
                continue;
            }

            Skill PassiveSkill = CardInfo.data.GetSpecializedSkill(j);
            // A skill fires at most once per call here, however many conditions match.
            if (!IsValidConditionCheck(PassiveSkill, conditionList))
            {
                continue;
            }

            // The level is checked after the condition match, so skills without the conditions
            // skip the level lookup.
            int nSkillLevel = CardInfo.GetSpecializeSkillLv(j);
            if (nSkillLevel == 0)
            {
                continue;
            }
            
            if (!IsValidCreatePassiveConditionValue(PassiveSkill, CardInfo))
            {
                continue;
            }
            if (!Instance.IsValidCreatePassiveProbability(PassiveSkill.Sk_ID, nSkillLevel))
            {
                continue;
            }

            User CardOwner;
            if (CardInfo.IsUserPlayerCard())
            {
                CardOwner = Singleton<BattleInfo>.Instance.UserPlayer;
            }
            else
            {
                CardOwner = Singleton<BattleInfo>.Instance.RivalPlayer;
            }

            CardSkill SkillEffect = new CardSkill();
            SkillEffect.CreatePassiveSkill(CardInfo, PassiveSkill, CardOwner);
            for (int n = 0; n < SkillEffect.SkillEffectList.Count; n++)
            {
                SkillEffect.SkillEffectList[n].ExecuteSkillEffect(SkillEffect, n, nSkillLevel);
            }

            BattleCard CardPanel = CardPanelManager.Instance.GetBattleCard(CardOwner, CardInfo);
            if (CardPanel != null)
            {
                CardPanel.ShowReceiveSkillEffectAtCreate();
            }
        }
    }

    
    /// <summary>
    /// Job counterpart: needs every listed condition plus the condition values, with no probability
    /// roll and a fixed level.
    /// </summary>
    private void CreateTriggerTimingCardJobSkill(Card CardInfo, List<eSKCONDITION> conditionList)
    {
        if (SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL))
        {
            return;
        }

        for (int j = 0; j < CardInfo.ListJobSkillList.Count; j++)
        {
            int nSkillID = CardInfo.ListJobSkillList[j];
            if (nSkillID == 0)
            {
                continue;
            }

            Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(nSkillID);
            // Every non-zero id must resolve to a skill, because IsValidConditionCheck reads its
            // condition list directly.
            if (!IsValidConditionCheck(SkillData, conditionList))
            {
                continue;
            }
            // Condition values are checked with the skill's own check mode.
            if (!IsValidCreatePassiveConditionValue(SkillData, CardInfo))
            {
                continue;
            }
            

            User CardOwner;
            if (CardInfo.IsUserPlayerCard())
            {
                CardOwner = Singleton<BattleInfo>.Instance.UserPlayer;
            }
            else
            {
                CardOwner = Singleton<BattleInfo>.Instance.RivalPlayer;
            }

            CardSkill SkillEffect = new CardSkill();
            SkillEffect.CreateJobSkill(CardInfo, SkillData, CardOwner);

            for (int n = 0; n < SkillEffect.SkillEffectList.Count; n++)
            {
                SkillEffect.SkillEffectList[n].ExecuteSkillEffect(SkillEffect, n, (int)eSkillMaxLevel.Skill_Max_1);
            }
        }
    }
    
    /// <summary>
    /// True when every condition in the list appears somewhere in the skill's conditions, in any
    /// order. For example, the list [ActionEnemy, Shoot] against [Shoot, ActionEnemy, 0] is true,
    /// and against [Shoot] alone is false.
    /// </summary>
    private bool IsValidConditionCheck(Skill SkillData, List<eSKCONDITION> conditionlist)
    {
        // An empty list is always satisfied.
        for (int i = 0; i < conditionlist.Count; i++)
        {
            bool bFind = false;
            // The scan does not stop at the first hit; a repeated condition just sets bFind again.
            for (int j = 0; j < SkillData.SkSkConditionInfoList.Length; j++)
            {
                SkConditionInfo	stConditionInfo = SkillData.SkSkConditionInfoList[j];
                if ((int)conditionlist[i] == (int)stConditionInfo.Sk_condition)
                {
                    bFind = true;
                }
            }

            // One missing condition fails the whole check.
            if (!bFind)
            {
                return false;
            }
        }

        // Reached only when every listed condition was found.
        return true;
    }


	/// <summary>
	/// Same order as the other overload, but every effect runs against TargetList. The list is
	/// shared by all three sources and can be shortened inside them.
	/// </summary>
	public void CreateTimingPassiveSkill(Card CardInfo, List<Card> TargetList, eSKCONDITION condition, bool bCheckException = false)
	{
		// Changes made to TargetList by an earlier source are seen by the later ones.
		CreateTimingCardPassiveSkill(CardInfo, TargetList, condition, bCheckException);
		CreateTimingSpiritStoneSkill(CardInfo, TargetList, condition, bCheckException);
		CreateTimingCardJobSkill(CardInfo, TargetList, condition, bCheckException);
	}
	
	/// <summary>
	/// Timing pass for character passives against a given target list. It filters the same way as
	/// the overload without targets, plus the optional exception checks.
	/// </summary>
	private void CreateTimingCardPassiveSkill(Card CardInfo, List<Card> TargetList, eSKCONDITION condition, bool bCheckException = false)
	{
		for (int j = 1; j < CardInfo.data.CharInfo.Skill_IDs.Length; j++)
		{                   
			if (CardInfo.data.CharInfo.Skill_IDs[j] == 0)
			{                    
				continue;
			}
			Skill PassiveSkill			= CardInfo.data.GetSpecializedSkill(j);
            // Trigger passives are skipped here as in every timing path.
            if (IsTriggerSkill(PassiveSkill))
            {               // 어떤 경우엔 다른 스킬이 문제

                continue;
            }
            int nSkillLevel				= CardInfo.GetSpecializeSkillLv(j);
            if (nSkillLevel == 0)
			{
				continue;
			}
			
			for(int k=0; k<PassiveSkill.SkSkConditionInfoList.Length; k++)
			{
				SkConditionInfo	stConditionInfo		= PassiveSkill.SkSkConditionInfoList[k];
				eSKCONDITION eCondition				= (eSKCONDITION)stConditionInfo.Sk_condition;
				if(eCondition == condition)
				{
					if(! IsValidCreatePassiveConditionValue(PassiveSkill, CardInfo))
					{
						continue;
					}
					if(! Instance.IsValidCreatePassiveProbability(PassiveSkill.Sk_ID, nSkillLevel))
					{
						continue;
					}
					
					User CardOwner;
					if(CardInfo.IsUserPlayerCard())
					{
						CardOwner			= Singleton<BattleInfo>.Instance.UserPlayer;
					}
					else
					{
						CardOwner			= Singleton<BattleInfo>.Instance.RivalPlayer;
					}
					
					// The exception rules only apply when the caller asks for them, and they only
					// concern two effects: OneMoreAction and BlackOut.
					if(bCheckException)
					{
						// These checks read TargetList[0], so the list must not be empty when this
						// effect is present.
						if(IsHaveSkillEffect(PassiveSkill, eSKEFFECT.SK_Eff_OneMoreAction))
						{
							// A first target that already has an extra action does not get another
							// one from this skill.
							if(TargetList[0].HaveOneMoreAction)
							{
								continue;
							}
							
							// The extra action also needs the first target's effect position to
							// equal the owner's current position.
							if((int)TargetList[0].eSkillEffPos != (int)CardOwner.m_CurrentPosition)
							{
								continue;
							}
						}

						// BlackOut never applies to goalkeepers; they are taken out of the target
						// list first.
						if(IsHaveSkillEffect(PassiveSkill, eSKEFFECT.SK_Eff_BlackOut))
						{
							for(int n=0; n<TargetList.Count; n++)
							{
								if(TargetList[n].IsGK)
								{
									// Removes from the caller's list itself, so goalkeepers stay
									// out for later skills and sources in the same call.
									TargetList.Remove(TargetList[n]);
								}
							}
							
							// If only goalkeepers were targeted, the BlackOut skill is skipped.
							if(TargetList.Count == 0)
							{
								continue;
							}
						}
					}
					
					CardSkill SkillEffect = new CardSkill();
					SkillEffect.CreatePassiveSkill(CardInfo, PassiveSkill, CardOwner);

					for(int m=0; m<SkillEffect.SkillEffectList.Count; m++)
					{
						// Effects run against the possibly shortened list.
						SkillEffect.SkillEffectList[m].ExecuteSkillEffect(SkillEffect, TargetList, m, nSkillLevel);
					}
					

					BattleCard CardPanel		= CardPanelManager.Instance.GetBattleCard(CardOwner, CardInfo);
					if(CardPanel != null)
					{
						CardPanel.ShowReceiveSkillEffectAtCreate();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Stone version with targets: same filtering and exception rules as the passive version, plus
	/// a battle log entry for each firing.
	/// </summary>
	private void CreateTimingSpiritStoneSkill(Card CardInfo, List<Card> TargetList, eSKCONDITION condition, bool bCheckException = false)
	{
		for (int j = 0; j < CardInfo.data.MaxSpiritStoneSlotCnt; j++)
		{
			SpiritStone SpiritInfo = CardInfo.data.GetSpiritStone(j);
			if (SpiritInfo == null)
			{
				continue;
			}
			if (SpiritInfo.ItemInfo == null)
			{                    
				continue;
			}
			
			// 정령석에 붙은 스킬
			foreach (SkillLevel SkillInfo in SpiritInfo.SkillLevels)
			{
				int nSkillLevel = SkillInfo.Level;// 정령석 레벨
				if (nSkillLevel == 0)
				{
					continue;
				}
				Skill SkillDate = SkillInfo.SkillData;
                if (IsTriggerSkill(SkillDate))
                {               // 어떤 경우엔 다른 스킬이 문제

                    continue;
                }
                for (int k = 0; k < SkillDate.SkSkConditionInfoList.Length; k++)
				{
					SkConditionInfo	stConditionInfo	= SkillDate.SkSkConditionInfoList[k];
					eSKCONDITION eCondition			= (eSKCONDITION)stConditionInfo.Sk_condition;
					if(eCondition == condition)
					{
						if(! IsValidCreatePassiveConditionValue(SkillDate, CardInfo))
						{
							continue;
						}
						if(! Instance.IsValidCreatePassiveProbability(SkillDate.Sk_ID, nSkillLevel))
						{
							continue;
						}
						User CardOwner;
						if(CardInfo.IsUserPlayerCard())
						{
							CardOwner		= Singleton<BattleInfo>.Instance.UserPlayer;
						}
						else
						{
							CardOwner		= Singleton<BattleInfo>.Instance.RivalPlayer;
						}
						
												// The same OneMoreAction and BlackOut exception
												// rules, applied to the stone skill's effects.
												if(bCheckException)
						{
							if(IsHaveSkillEffect(SkillDate, eSKEFFECT.SK_Eff_OneMoreAction))
							{
								if(TargetList[0].HaveOneMoreAction)
								{
									continue;
								}
								
								if((int)TargetList[0].eSkillEffPos != (int)CardOwner.m_CurrentPosition)
								{
									continue;
								}
							}

							// Goalkeeper removal here also changes the list for the job skills
							// that run after this.
							if(IsHaveSkillEffect(SkillDate, eSKEFFECT.SK_Eff_BlackOut))
							{
								for(int n=0; n<TargetList.Count; n++)
								{
									if(TargetList[n].IsGK)
									{
										TargetList.Remove(TargetList[n]);
									}
								}
								
								if(TargetList.Count == 0)
								{
									continue;
								}
							}
						}
						
						CardSkill SkillEffect = new CardSkill();
						SkillEffect.CreateSpiritStoneSkill(CardInfo, SkillDate, CardOwner, SpiritInfo.ItemInfo.It_ID);
						for(int n=0; n<SkillEffect.SkillEffectList.Count; n++)
						{
							SkillEffect.SkillEffectList[n].ExecuteSkillEffect(SkillEffect, TargetList, n, nSkillLevel);
						}

						BattleCard CardPanel		= CardPanelManager.Instance.GetBattleCard(CardOwner, CardInfo);
						if(CardPanel != null)
						{
							CardPanel.ShowReceiveSkillEffectAtCreate();
						}

						// Logged after the panel update, with the card level and the stone skill's
						// level.
						BattleLogManager.Instance.CreateLog(CardInfo, CardOwner, eBATTLELOG.LOG_SkillItem, SkillDate.Sk_ID, CardInfo.data.Lv, nSkillLevel);
					}
				}
			}
		}
	}
	
	// 태클 공격 슬라이딩팩 여러명 대상일 길 사용법이 나올지 몰라 추가
	private void CreateTimingCardJobSkill(Card CardInfo, List<Card> TargetList, eSKCONDITION condition, bool bCheckException = false)
	{
		// Job version with targets: tutorial skip, no zero-id filter and no probability roll.
		// Every id in the list must resolve to a skill.
		if(SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL))
		{
			return;
		}

		// Each job skill can fire once for every condition entry that matches the event.
		for(int j=0; j<CardInfo.ListJobSkillList.Count; j++)
		{
			int nSkillID				= CardInfo.ListJobSkillList[j];
			// The lookup result is used directly by IsTriggerSkill, which reads its condition
			// list.
			Skill SkillData				= SingletonBehaviour<DBManager>.Instance.GetSkill(nSkillID);
            if (IsTriggerSkill(SkillData))
            {               // 어떤 경우엔 다른 스킬이 문제

                continue;
            }
            for (int k=0; k<SkillData.SkSkConditionInfoList.Length; k++)
			{
				SkConditionInfo	stConditionInfo		= SkillData.SkSkConditionInfoList[k];
				eSKCONDITION eCondition				= (eSKCONDITION)stConditionInfo.Sk_condition;
				if(eCondition == condition)
				{
					// Condition values are the only gate apart from the exception rules.
					if(! IsValidCreatePassiveConditionValue(SkillData, CardInfo))
					{
						continue;
					}
					
					User CardOwner;
					if(CardInfo.IsUserPlayerCard())
					{
						CardOwner			= Singleton<BattleInfo>.Instance.UserPlayer;
					}
					else
					{
						CardOwner			= Singleton<BattleInfo>.Instance.RivalPlayer;
					}
					
					// Same exception rules as the passive and stone paths.
					if(bCheckException)
					{
						if(IsHaveSkillEffect(SkillData, eSKEFFECT.SK_Eff_OneMoreAction))
						{
							if(TargetList[0].HaveOneMoreAction)
							{
								continue;
							}
							
							if((int)TargetList[0].eSkillEffPos != (int)CardOwner.m_CurrentPosition)
							{
								continue;
							}
						}
						
						if(IsHaveSkillEffect(SkillData, eSKEFFECT.SK_Eff_BlackOut))
						{
							for(int n=0; n<TargetList.Count; n++)
							{
								if(TargetList[n].IsGK)
								{
									TargetList.Remove(TargetList[n]);
								}
							}
							
							if(TargetList.Count == 0)
							{
								continue;
							}
						}
					}
					
					CardSkill SkillEffect = new CardSkill();
					SkillEffect.CreateJobSkill(CardInfo, SkillData, CardOwner);
					for(int n=0; n<SkillEffect.SkillEffectList.Count; n++)
					{
						// Job effects run at the fixed level Skill_Max_1 against the possibly
						// shortened list.
						SkillEffect.SkillEffectList[n].ExecuteSkillEffect(SkillEffect, TargetList, n, (int)eSkillMaxLevel.Skill_Max_1);
					}
				}
			}
		}
	}

	/// <summary>
	/// True if any effect entry of the skill has the given effect kind.
	/// </summary>
	public bool IsHaveSkillEffect(Skill SkillData, eSKEFFECT eEffect)
	{
		for(int i=0; i<SkillData.SkEffectInfoList.Length; i++)
		{
			SkEffectInfo stSkEffectInfo	= SkillData.SkEffectInfoList[i];
			// Null entries are skipped rather than ending the scan.
			if(stSkEffectInfo == null)
			{
				continue;
			}
			if(stSkEffectInfo.Sk_Effect == (int)eEffect)
			{
				return true;
			}
		}
		
		return false;
	}
    
    /// <summary>
    /// 스킬 효과 트리거 구현 나열 IsTriggerSkill AtAttackToMe만
    /// 전체의 액션에 변화시 데이터 추가 요망
    /// </summary>
    /// <returns></returns>
    public bool IsTriggerSkill(Skill SkillData)
    {
        // A skill is a trigger skill if any condition is one of the five Action* conditions. The
        // CreateTiming paths skip such skills, and only CreateTriggerActionSkill fires them.
        for (int i = 0; i < SkillData.SkSkConditionInfoList.Length; i++)
        {
            SkConditionInfo stConditionInfo = SkillData.SkSkConditionInfoList[i];
            // The switch has no default, so any other condition just moves on to the next entry.
            switch ((eSKCONDITION)stConditionInfo.Sk_condition)
            {
                case eSKCONDITION.SK_Con_ActionOpposite:            // 해당 자리
                case eSKCONDITION.SK_Con_ActionEnemyLine:           // 상대팀 공격 라인
                case eSKCONDITION.SK_Con_ActionUserLine:            // 내팀 공격 라인
                case eSKCONDITION.SK_Con_ActionEnemy:               // 상대팀
                case eSKCONDITION.SK_Con_ActionUser:                // 내팀
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 액션 스킬이 동작하는 실제 스킬 체크 몇명중에 한명일경우 캐릭스킬 액션 스킬
    /// </summary>
    public void CreateTriggerActionSkill(Card ActionCard, eSKCONDITION condition)
    {
        // Tries the five trigger kinds in this fixed order, each paired with the same action
        // condition; skills that qualify under more than one kind can fire more than once.
        CreateTriggerActionSkill(ActionCard, eSKCONDITION.SK_Con_ActionOpposite, condition);
        CreateTriggerActionSkill(ActionCard, eSKCONDITION.SK_Con_ActionEnemyLine, condition);
        CreateTriggerActionSkill(ActionCard, eSKCONDITION.SK_Con_ActionUserLine, condition);
        CreateTriggerActionSkill(ActionCard, eSKCONDITION.SK_Con_ActionEnemy, condition);
        CreateTriggerActionSkill(ActionCard, eSKCONDITION.SK_Con_ActionUser, condition);
    }

    /// <summary>
    /// Finds the cards that can react to ActionCard under one trigger kind, then fires passives and
    /// job skills that hold both the trigger and the action condition.
    /// </summary>
    private void CreateTriggerActionSkill(Card ActionCard, eSKCONDITION TriggerCondition, eSKCONDITION ActionCondition)
    {
        // The trigger class is created by reflection from the enum name, as with the other
        // conditions.
        SK_Con_Base TriggerSkill = (SK_Con_Base)Activator.CreateInstance(Type.GetType(TriggerCondition.ToString()));
        List<Card> TargetList = new List<Card>();
        // The condition object fills the candidate list; the instance is dropped right after.
        TriggerSkill.GetTriggerCheckTargetList(ActionCard, ref TargetList);
        TriggerSkill = null;

        // No candidates means nothing to fire.
        if (TargetList.Count == 0)
        {
            return;
        }

        // Both conditions must appear in a single skill for it to fire.
        List<eSKCONDITION> ListCondition = new List<eSKCONDITION>();
        ListCondition.Add(TriggerCondition);
        ListCondition.Add(ActionCondition);

        for (int i = 0; i < TargetList.Count; i++)
        {
            Card CheckCard = TargetList[i];
            // This pre-check looks at stones too, but only character passives and job skills are
            // fired below, so stone skills never fire through triggers.
            if (IsHavePassiveSkill(CheckCard, TriggerCondition) && IsHavePassiveSkill(CheckCard, ActionCondition))
            {
                // Passives roll for probability; job skills do not.
                CreateTriggerTimingCardPassiveSkill(CheckCard, ListCondition);
                CreateTriggerTimingCardJobSkill(CheckCard, ListCondition);
            }
        }

        ListCondition.Clear();
    }

    /// <summary>
    /// PVP 에이스 스킬
    /// </summary>
    public void CreatePVPAceSkill(User player, Card AceCardInfo)
    {
        // Applies the fixed PVP skill to the given ace card at the ace level Skill_Max_1.
        Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(c_nPVPSkill);

        if (SkillData == null || AceCardInfo == null)
        {
            return;
        }

        CreateAceSkill(AceCardInfo, SkillData, player);
    }

    /// <summary>
    /// True for an active skill that has Act_Valid and at least one IncRateHP effect.
    /// </summary>
    public bool IsActiveIncHPSkill(Skill SkillData)
    {
        if (SkillData.Sk_Type != eSkType.active)
        {
            return false;
        }

        // Without Act_Valid the effects are not checked at all.
        if (! IsHaveConditionSkill(SkillData, eSKCONDITION.SK_Con_Act_Valid))
        {
            return false;
        }

        // One matching effect is enough.
        for (int i = 0; i < SkillData.SkEffectInfoList.Length; i++)
        {
            SkEffectInfo stEffectInfo = SkillData.SkEffectInfoList[i];
            if (IsIncHPSkillEffect((eSKEFFECT)stEffectInfo.Sk_Effect))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Only IncRateHP counts; flat IncHP does not.
    /// </summary>
    private bool IsIncHPSkillEffect(eSKEFFECT effect)
    {
        switch (effect)
        {
            case eSKEFFECT.SK_Eff_IncRateHP:
                return true;
        }
        return false;
    }

    // PK Max값일 경우 체력 절반 이상일 경우 체력 50% 이하는 무조건
    public bool VaildGoalKeeperGuardProbability(Card GKCard, int nSkillLevel)
    {
        // Current HP in percent of max HP.
        float fCurrentHP        = (GKCard.HP / GKCard.MaxHP) * 100;
        // Below 50%, the guard always succeeds, whatever the skill level.
        if (fCurrentHP < 50)
        {
            return true;
        }

        // Otherwise the chance is level × 20 − 20: level 1 gives 0%, level 3 gives 40%, and level
        // 6 gives 100%.
        int nCalculation        = (nSkillLevel * 20) - 20;
        return Util.IsSuccessProbability(100, nCalculation);
    }

    /// <summary>
    /// True if the card's active skill has an ActiveCountMaintain or ActiveCountExecute condition;
    /// a card without an active skill gives false.
    /// </summary>
    public bool IsHaveActiveEffectCountSkill(Card CardInfo, eSKCONDITION condition)
    {
        if (CardInfo.data.ActiveSkill == null)
        {
            return false;
        }
        // Either count condition is enough.
        if (IsHaveConditionSkill(CardInfo.data.ActiveSkill, eSKCONDITION.SK_Con_ActiveCountMaintain) || 
			IsHaveConditionSkill(CardInfo.data.ActiveSkill, eSKCONDITION.SK_Con_ActiveCountExecute))
        {
            return true;
        }

        return false;
    }

	/// <summary>
	/// Only ActiveCountMaintain is tested.
	/// </summary>
	public bool IsEffectActiveCountMaintainSkill(Skill SkillData)
	{
		return IsHaveConditionSkill(SkillData, eSKCONDITION.SK_Con_ActiveCountMaintain);
	}

	public bool IsEffectActiveCountExecuteSkill(Skill SkillData)
	{
		return IsHaveConditionSkill(SkillData, eSKCONDITION.SK_Con_ActiveCountExecute);
	}

	/// <summary>
	/// This is what makes CreateBattleActiveSkill store a record instead of executing at once.
	/// </summary>
	public bool IsHaveActiveEffectCountExecuteSkill(Card CardInfo)
	{
		if(CardInfo.data.ActiveSkill == null)
		{
			return false;
		}
		return IsHaveConditionSkill(CardInfo.data.ActiveSkill, eSKCONDITION.SK_Con_ActiveCountExecute);
	}

	/// <summary>
	/// Called on an event for a card with a counted active skill. It walks the active skill's
	/// conditions and acts on each count condition it finds. The card must have an active skill,
	/// because it is read without a null check.
	/// </summary>
	public void ProcActiveSkillEffectCount(Card CardInfo, eSKCONDITION condition)
    {
        // A skill listing both count conditions does both actions on the same event.
        for (int k = 0; k < CardInfo.data.ActiveSkill.SkSkConditionInfoList.Length; k++)
        {
            SkConditionInfo	stConditionInfo = CardInfo.data.ActiveSkill.SkSkConditionInfoList[k];
            eSKCONDITION eCondition = (eSKCONDITION)stConditionInfo.Sk_condition;
            // Maintain: the card itself lowers the count of its active skill effects for this
            // event.
            if (eCondition == eSKCONDITION.SK_Con_ActiveCountMaintain)
            {
                CardInfo.DecreaseActiveSkillEffectCount(condition);
            }
			else if(eCondition == eSKCONDITION.SK_Con_ActiveCountExecute)
			{
				// Execute: runs the stored record if the event matches Sk_condition2.
				CreateActiveEffectCountExecuteSkillEffect(CardInfo, condition);
            }
        }
    }

	/// <summary>
	/// Runs the card's stored active skill record once for a matching event, then spends one use.
	/// The record is removed once it has no uses left.
	/// </summary>
	public void CreateActiveEffectCountExecuteSkillEffect(Card CardInfo, eSKCONDITION condition)
	{
		// No record means the active skill has not been used yet, or its uses are spent.
		if(CardInfo.ListActCountExeSkill.Count == 0)
		{
			return;
		}

		// The card's active skill must still have the Execute condition.
		if(! IsHaveActiveEffectCountExecuteSkill(CardInfo))
		{
			return;
		}
		
		// Only the event named in the active skill's second condition slot triggers the run.
		if(CardInfo.data.ActiveSkill.Sk_condition2 != (int)condition)
		{
			return;
		}

		// Uses the newest record; CreateBattleActiveSkill keeps at most one.
		ActiveCountExeSkill stActiveCountExeSkill = CardInfo.ListActCountExeSkill[CardInfo.ListActCountExeSkill.Count-1];

		User CardOwner;
		if(CardInfo.IsUserPlayerCard())
		{
			CardOwner				= Singleton<BattleInfo>.Instance.UserPlayer;
		}
		else
		{
			CardOwner				= Singleton<BattleInfo>.Instance.RivalPlayer;
		}

        {
			// Built from the record, so the run uses the stored skill id and ATB lifetime rather
			// than fresh values.
			CardSkill SkillEffect = new CardSkill();
			SkillEffect.CreateActiveEffectCountExecuteSkill(CardInfo, CardInfo.data.ActiveSkill, CardOwner, stActiveCountExeSkill);

			// The level is read from slot 0 again now, not taken from the record.
			int nSkillLevel = CardInfo.GetSpecializeSkillLv(0);
			for(int n=0; n<SkillEffect.SkillEffectList.Count; n++)
			{
				SkillEffect.SkillEffectList[n].ExecuteSkillEffect(SkillEffect, n, nSkillLevel);
			}
		}

		// For example, SkillCount 3 gives three runs, and the record is removed after the third.
		stActiveCountExeSkill.SkillCount--;
		if(stActiveCountExeSkill.SkillCount <= 0)
		{
			CardInfo.ListActCountExeSkill.Remove(stActiveCountExeSkill);
		}
	}

	/// <summary>
	/// True only on a tick that is a multiple of IncRoundTick and in a round that is a multiple of
	/// min. With IncRoundTick 10 and min 2, tick 40 in round 4 passes, tick 45 fails and round 3
	/// fails. Both divisors must be non-zero.
	/// </summary>
	public bool IsPossibleCreateTickPassiveSkill(int min)
    {
        // A remainder means the tick falls inside a round rather than on its boundary.
        int nRemain = (int)(BattlePlayManager.Instance.m_nRoundTick % BattlePlayManager.Instance.IncRoundTick);
        if (nRemain != 0)
        {
            return false;
        }

        // min spaces the tick skill out across rounds; min 1 allows every round.
        int nCheckRound = (int)(BattlePlayManager.Instance.Round % min);
        if (nCheckRound != 0)
        {
            return false;
        }

        return true;
    }

	/// <summary>
	/// Applies a weather skill without tick stacking once, to every card on both sides except cards
	/// that already hold immunity to that skill.
	/// </summary>
	public void CreateWeatherSkill(int nWeather)
	{
		// Turns the weather number into a skill id through MatchManager; a missing skill ends the
		// call.
		Skill SkillData				= SingletonBehaviour<DBManager>.Instance.GetSkill(Singleton<MatchManager>.Instance.GetWeatherSkillId((eWEATHER)nWeather));
        if (SkillData == null)
        {
            return;
        }
        if (SkillData.Sk_Type != eSkType.weather)
        {
            return;
        }
        // Tick weather skills are left to CreateTickWeatherSkill.
        if (Instance.IsIncreaseByTickPassiveSkill(SkillData))
        {
            // Tick 스킬은 생성 안한다.
            return;
        }

        CardSkill SkillEffect = new CardSkill();
        SkillEffect.CreateWeatherSkill(SkillData);

        // One list holds both sides, user cards first, and every effect runs against it.
        List<Card> TargetList = new List<Card>();
        SetWeatherSkillTargetList(Singleton<BattleInfo>.Instance.UserPlayer, SkillData, nWeather, ref TargetList);
        SetWeatherSkillTargetList(Singleton<BattleInfo>.Instance.RivalPlayer, SkillData, nWeather, ref TargetList);

        for (int n = 0; n < SkillEffect.SkillEffectList.Count; n++)
        {
            // Weather effects run at the fixed level Skill_Max_1.
            SkillEffect.SkillEffectList[n].ExecuteSkillEffect(SkillEffect, TargetList, n, (int)eSkillMaxLevel.Skill_Max_1);
        }
    }

    /// <summary>
    /// 날씨 Tick 버프
    /// </summary>
    public void CreateTickWeatherSkill(int nWeather)
    {	
		// Tick counterpart of CreateWeatherSkill: it only handles IncByTick weather skills, and
		// only on the ticks that IsPossibleCreateTickPassiveSkill allows.
		Skill SkillData				= SingletonBehaviour<DBManager>.Instance.GetSkill(Singleton<MatchManager>.Instance.GetWeatherSkillId((eWEATHER)nWeather));
        if (SkillData == null)
        {
            return;
        }
        if (SkillData.Sk_Type != eSkType.weather)
        {
            return;
        }
        // Skills without tick stacking are handled by CreateWeatherSkill instead.
        if (! Instance.IsIncreaseByTickPassiveSkill(SkillData))
        {
            // Tick 스킬만 생성해준다.
            return;
        }
        // Sk_condition_value1 is the round interval; with 3 the skill is applied in rounds 3, 6, 9
        // and so on.
        if (!Instance.IsPossibleCreateTickPassiveSkill(SkillData.Sk_condition_value1))
        {
            // Tick 스킬만 생성해준다.
            return;
        }

        CardSkill SkillEffect = new CardSkill();
        SkillEffect.CreateWeatherSkill(SkillData);

        List<Card> TargetList = new List<Card>();
        SetWeatherSkillTargetList(Singleton<BattleInfo>.Instance.UserPlayer, SkillData, nWeather, ref TargetList);
        SetWeatherSkillTargetList(Singleton<BattleInfo>.Instance.RivalPlayer, SkillData, nWeather, ref TargetList);

        for (int n = 0; n < SkillEffect.SkillEffectList.Count; n++)
        {
            SkillEffect.SkillEffectList[n].ExecuteSkillEffect(SkillEffect, TargetList, n, (int)eSkillMaxLevel.Skill_Max_1);
        }
    }

    /// <summary>
    /// 날씨 버프 무시
    /// </summary>
    public void CreateWeatherImmunitySkill(User player)
    {
        // Gives each card an immunity skill for each weather in its character's immunity list.
        // These are the effects SetWeatherSkillTargetList looks for, so this must run before the
        // weather skills for immunity to count.
        for (int i = 0; i < player.m_CardList.Count; i++)
        {
            Card CardInfo = player.GetCard(i);
            if (CardInfo == null)
            {
                continue;
            }
            // Zero entries are empty and skipped.
            for (int j = 0; j < CardInfo.data.CharInfo.Ch_Weather_immunes.Count; j++)
            {
                int nWeatherID = CardInfo.data.CharInfo.Ch_Weather_immunes[j];
                if (nWeatherID == 0)
                {
                    continue;
                }

                // The immunity skill id comes from MatchManager per weather, and it must be of
                // weather type.
                Skill SkillData	= SingletonBehaviour<DBManager>.Instance.GetSkill(Singleton<MatchManager>.Instance.GetWeatherImmunitySkillId((eWEATHER)nWeatherID));
                if (SkillData == null)
                {
                    continue;
                }

                if (SkillData.Sk_Type != eSkType.weather)
                {
                    continue;
                }

                CardSkill SkillEffect = new CardSkill();
                SkillEffect.CreateWeatherImmunitySkill(CardInfo, SkillData, player);

                for (int n = 0; n < SkillEffect.SkillEffectList.Count; n++)
                {
                    SkillEffect.SkillEffectList[n].ExecuteSkillEffect(SkillEffect, n, (int)eSkillMaxLevel.Skill_Max_1);
                }
            }
        }
    }

	/// <summary>
	/// 날씨 버프 무시 체크해서 무시 버프 스킬은 넣어 주지 않는다.
	/// </summary>
	private void SetWeatherSkillTargetList(User player, Skill SkillData, int nWeather, ref List<Card> TargetList)
	{
        // Adds every non-null card of one side to TargetList, except cards holding a
        // WeatherImmunity effect whose value equals this weather skill's id.
        for (int i = 0; i < player.m_CardList.Count; i++)
        {
            Card CardInfo = player.GetCard(i);
            if (CardInfo == null)
            {
                continue;
            }

            bool bValidWeatherImmunity = false;
            // The whole effect list is scanned; one matching immunity is enough to exclude the
            // card.
            foreach (SKCardEffect CardSkillEffect in CardInfo.ListSKEffect)
            {
                int nEffectValueSkillId = (int)CardSkillEffect.EffectValue;
                // For WeatherImmunity effects, EffectValue holds the skill id it blocks, cast to
                // int for the comparison.
                if (CardSkillEffect.eSkillEffect == eSKEFFECT.SK_Eff_WeatherImmunity && nEffectValueSkillId == SkillData.Sk_ID)
                {
                    bValidWeatherImmunity = true;
                }
            }
            if (bValidWeatherImmunity)
            {
                continue;
            }

            // Appends to the shared list, so calling once per side builds one combined list.
            TargetList.Add(CardInfo);
        }
    }

	/// <summary>
	/// 수치 계산 퍼센트 줄것이냐 그냥 수치냐 
	/// </summary>
	public bool IsRateSkill(eSKEFFECT effect)
	{
		// Decides whether an effect's value is a fraction shown as percent (true) or a flat amount
		// (false). GetEffectValue and SetSkillEffectValue depend on this choice.
		switch(effect)
		{
        case eSKEFFECT.SK_Eff_IncHP:
		case eSKEFFECT.SK_Eff_IncAtk:
		case eSKEFFECT.SK_Eff_DecAtk:
		case eSKEFFECT.SK_Eff_IncDef:
		case eSKEFFECT.SK_Eff_DecDef:
		case eSKEFFECT.SK_Eff_OneMoreAction:
		case eSKEFFECT.SK_Eff_BlackOut:
		case eSKEFFECT.SK_Eff_IncSpd:
		case eSKEFFECT.SK_Eff_DecSpd:
		case eSKEFFECT.SK_Eff_IncMaxHP:
		case eSKEFFECT.SK_Eff_DecMaxHP:
		case eSKEFFECT.SK_Eff_IncPass:
		case eSKEFFECT.SK_Eff_DecPass:
		case eSKEFFECT.SK_Eff_IncSteal:
		case eSKEFFECT.SK_Eff_DecSteal:
		case eSKEFFECT.SK_Eff_IncAtkSteal:
		case eSKEFFECT.SK_Eff_DecAtkSteal:
		case eSKEFFECT.SK_Eff_DecHP:
		case eSKEFFECT.SK_Eff_IncAtkStealEverySpd:
		case eSKEFFECT.SK_Eff_IncAtkStealEveryDef:
		case eSKEFFECT.SK_Eff_IncAtkStealEveryMaxHP:
		case eSKEFFECT.SK_Eff_AbsorbHP:
		case eSKEFFECT.SK_Eff_WeatherImmunity:
		case eSKEFFECT.SK_Eff_IncALLAbility:
		case eSKEFFECT.SK_Eff_DecALLAbility:
		case eSKEFFECT.SK_Eff_IncATB:
		case eSKEFFECT.SK_Eff_DecATB:
		case eSKEFFECT.SK_Eff_Exception_DecHP:
		case eSKEFFECT.SK_Eff_Exception_AbsorbHP:
			return false;
		// The rate effects; their values are fractions, so 0.1 means 10%.
		case eSKEFFECT.SK_Eff_IncRateHP:
		case eSKEFFECT.SK_Eff_IncRateAtk:
		case eSKEFFECT.SK_Eff_DecRateAtk:
		case eSKEFFECT.SK_Eff_IncRateDef:
		case eSKEFFECT.SK_Eff_DecRateDef:
		case eSKEFFECT.SK_Eff_DecRateDamageToMe:
		case eSKEFFECT.SK_Eff_IncRateDamageToYou:
		case eSKEFFECT.SK_Eff_RecoveryHPByDamage:
		case eSKEFFECT.SK_Eff_IncRateCriticalDamage:
		case eSKEFFECT.SK_Eff_IncRateMental:
		case eSKEFFECT.SK_Eff_DecRateMental:
		case eSKEFFECT.SK_Eff_IncRateBallOwn:
		case eSKEFFECT.SK_Eff_DecRateBallOwn:
		case eSKEFFECT.SK_Eff_IncRateActionSpeed:
		case eSKEFFECT.SK_Eff_DecRateActionSpeed:
		case eSKEFFECT.SK_Eff_IncRateCriticalChance:
		case eSKEFFECT.SK_Eff_DecRateCriticalChance:
		case eSKEFFECT.SK_Eff_IncRateCounterChance:
		case eSKEFFECT.SK_Eff_DecRateCounterChance:
		case eSKEFFECT.SK_Eff_IncRateATB:
		case eSKEFFECT.SK_Eff_DecRateATB:
		case eSKEFFECT.SK_Eff_IncRateSpirits:
		case eSKEFFECT.SK_Eff_DecRateSpirits:
		case eSKEFFECT.SK_Eff_IncRateMaxHP:
		case eSKEFFECT.SK_Eff_DecRateMaxHP:
		case eSKEFFECT.SK_Eff_IncRatePenetration:
		case eSKEFFECT.SK_Eff_IncRateCounterResist:
		case eSKEFFECT.SK_Eff_IncRateCriticalResist:
		case eSKEFFECT.SK_Eff_AddIncRateDamageToGK:
		case eSKEFFECT.SK_Eff_Over2IncRateATK:
		case eSKEFFECT.SK_Eff_Over2IncRateATB:
		case eSKEFFECT.SK_Eff_IncATKByRatePASS:
		case eSKEFFECT.SK_Eff_IncATKByRateTEC:
		case eSKEFFECT.SK_Eff_DecRateDamageRedElement:
		case eSKEFFECT.SK_Eff_DecRateDamageBlueElement:
		case eSKEFFECT.SK_Eff_DecRateDamageGreenElement:
		case eSKEFFECT.SK_Eff_DecRateDamageYellowElement:
		case eSKEFFECT.SK_Eff_DecRateDamagePurpleElement:
		case eSKEFFECT.SK_Eff_IncRatePass:						// 패스
		case eSKEFFECT.SK_Eff_DecRatePass:
		case eSKEFFECT.SK_Eff_IncRateSteal:						// 태클
		case eSKEFFECT.SK_Eff_DecRateSteal:
		case eSKEFFECT.SK_Eff_IncRateByPassEffect:
		case eSKEFFECT.SK_Eff_IncRateAtkSteal:				// 공격 빼앗기 (공격 스틸)
		case eSKEFFECT.SK_Eff_DecRateAtkSteal:
		case eSKEFFECT.SK_Eff_MinATB:
		case eSKEFFECT.SK_Eff_PerPersonDecRateDamage:
		case eSKEFFECT.SK_Eff_IncRateDamageRedElement:
		case eSKEFFECT.SK_Eff_IncRateDamageBlueElement:
		case eSKEFFECT.SK_Eff_IncRateDamageGreenElement:
		case eSKEFFECT.SK_Eff_IncRateDamageYellowElement:
		case eSKEFFECT.SK_Eff_IncRateDamagePurpleElement:
		case eSKEFFECT.SK_Eff_IncRateALLAbility:
		case eSKEFFECT.SK_Eff_DecRateALLAbility:
		case eSKEFFECT.SK_Eff_DecRateHP:
		case eSKEFFECT.SK_Eff_IncRateAtkStealEveryHPDec:
		case eSKEFFECT.SK_Eff_IncRateAtkStealEveryHP:
		case eSKEFFECT.SK_Eff_IncRateCriticalEverySpd:
		case eSKEFFECT.SK_Eff_AbsorbSpirits:
		case eSKEFFECT.SK_Eff_AbsorbRateHP:
		case eSKEFFECT.SK_Eff_AbsorbRateATB:
		case eSKEFFECT.SK_Eff_AbsorbRateATK:
		case eSKEFFECT.SK_Eff_IncRateDamageToMe:
		case eSKEFFECT.SK_Eff_DecRateByPassEffect:
		case eSKEFFECT.SK_Eff_DecRatePenetration:
		case eSKEFFECT.SK_Eff_DecRateCounterResist:
		case eSKEFFECT.SK_Eff_DecRateCriticalResist:
		case eSKEFFECT.SK_Eff_IncRateReceiveHP:
		case eSKEFFECT.SK_Eff_DecRateReceiveHP:
		case eSKEFFECT.SK_Eff_IncRateStrengthenType:
		case eSKEFFECT.SK_Eff_DecRateStrengthenType:
		case eSKEFFECT.SK_Eff_IncRateSupportType:
		case eSKEFFECT.SK_Eff_DecRateSupportType:
        case eSKEFFECT.SK_Eff_IncRateDebuffType:
        case eSKEFFECT.SK_Eff_DecRateDebuffType:
		case eSKEFFECT.SK_Eff_IncRateNeedSpirits:
		case eSKEFFECT.SK_Eff_IncRateMaxSkillATB:
		case eSKEFFECT.SK_Eff_DecRateMaxSkillATB:
		case eSKEFFECT.SK_Eff_DecRateCriticalDamage:
		case eSKEFFECT.SK_Eff_DecRateInflictedCriticalDamage:
		case eSKEFFECT.SK_Eff_DecRateInflictedPenetration:
		case eSKEFFECT.SK_Eff_DecRateInflictedCriticalChance:
		case eSKEFFECT.SK_Eff_DecRateInflictedRateAtkSteal:
		case eSKEFFECT.SK_Eff_Over2IncRateCriticalChance:
		case eSKEFFECT.SK_Eff_Over2IncRateCriticalDamage:
		case eSKEFFECT.SK_Eff_Over2IncRateCounterChance:
		case eSKEFFECT.SK_Eff_ActionSpeedZero:
		case eSKEFFECT.SK_Eff_Exception_DecRateHP:
		case eSKEFFECT.SK_Eff_Exception_AbsorbRateHP:
			return true;
		// Effects not listed count as flat values.
		default:
			return false;
		}
	}

    /// <summary>
    /// 스킬 효과 수치 확인
    /// </summary>
    public bool IsEffectHP(eSKEFFECT eEffect)
	{
		// True for effects that change current or maximum HP, including absorbs and
		// RecoveryHPByDamage.
		switch(eEffect)
		{
		case eSKEFFECT.SK_Eff_Exception_DecHP:
		case eSKEFFECT.SK_Eff_Exception_DecRateHP:
		case eSKEFFECT.SK_Eff_Exception_AbsorbHP:
		case eSKEFFECT.SK_Eff_Exception_AbsorbRateHP:
			
		case eSKEFFECT.SK_Eff_IncHP:
		case eSKEFFECT.SK_Eff_IncRateHP:
		case eSKEFFECT.SK_Eff_IncRateMaxHP:
		case eSKEFFECT.SK_Eff_DecRateMaxHP:
		case eSKEFFECT.SK_Eff_IncMaxHP:
		case eSKEFFECT.SK_Eff_DecMaxHP:
		case eSKEFFECT.SK_Eff_DecHP:
		case eSKEFFECT.SK_Eff_DecRateHP:
		case eSKEFFECT.SK_Eff_AbsorbHP:
		case eSKEFFECT.SK_Eff_AbsorbRateHP:

        case eSKEFFECT.SK_Eff_RecoveryHPByDamage:
            return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// Fills arValues with the display values of the card's active effects from CardEffect's skill.
	/// Each value is an absolute amount (×100 for rates), rounded to two decimals. Entries with no
	/// matching card effect are left as they were.
	/// </summary>
	public void SetSkillEffectValue(Card CardInfo, SKCardEffect CardEffect, ref float[] arValues)
	{
		// Only CardEffect.SkillId is used; the lookup gives the skill's effect list in order.
		Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(CardEffect.SkillId);
		if(SkillData != null)
		{
			// arValues must have at least as many entries as the skill has effects.
			for(int n=0; n<SkillData.SkEffectInfoList.Length; n++)
			{
				foreach(SKCardEffect CardSKEffect in CardInfo.ListSKEffect)
				{
					// Matches both skill id and effect kind; the first match wins because of the
					// break.
					if(CardSKEffect.SkillId == SkillData.Sk_ID && ((int)CardSKEffect.eSkillEffect) == SkillData.SkEffectInfoList[n].Sk_Effect)
					{
						// Rate values are scaled to percent, so -0.1234 becomes 12.34.
						if(Instance.IsRateSkill(CardSKEffect.eSkillEffect))
						{
							arValues[n] = (Math.Abs(CardSKEffect.EffectValue)) * 100;
						}
						else
						{
							arValues[n] = Math.Abs(CardSKEffect.EffectValue);
						}
						
						// Rounds to two decimals, so a flat 57.456 becomes 57.46.
						float fConvertEffect = Mathf.Round(arValues[n]*100.0f);
						arValues[n] = fConvertEffect / 100.0f;
						break;
					}
				}
			}
		}
	}


    /// <summary>
    /// 스킬 레벨 따라 효과 수치 계산
    /// </summary>
    public void GetSkillEffectValues(Skill SkillData, ref float[] retEffectValues, int CardLevel, int SkillLevel)
    {
        // The array's length decides how many effect slots are computed, from index 0 upward.
        for (int i = 0; i < retEffectValues.Length; i++)
        {
            // Each value depends on the skill, the slot index, the card level and the skill level.
            retEffectValues[i] = NumValCalculator.CalcSkillEffectValue(SkillData, i, CardLevel, SkillLevel);
        }
    }

    /// <summary>
    /// 액티브 스킬 발동 가능한 스킬인지 체크
    /// </summary>
    public bool IsActiveEffectSkill(Skill SkillData)
    {
        // An active skill can be used if it either has chosen targets or has the Act_Valid
        // condition.
        if (IsTargetActiveSkill(SkillData))
        {
            return true;
        }
        // Act_Valid alone is enough without a target section.
        if (Instance.IsHaveConditionSkill(SkillData, eSKCONDITION.SK_Con_Act_Valid))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 액티브 스킬 효과에 따른 아이콘 Type 가져오기
    /// </summary>
    public eSKEFFECT_ICON GetSkillEffectIconType(eSKEFFECT eEffect)
    {
        // Maps each effect to its icon group; increase and decrease versions of a stat mostly
        // share one icon.
        switch (eEffect)
        {
            case eSKEFFECT.SK_Eff_IncHP:
            case eSKEFFECT.SK_Eff_IncRateHP:
                return eSKEFFECT_ICON.HP;
            case eSKEFFECT.SK_Eff_IncAtk:
            case eSKEFFECT.SK_Eff_IncRateAtk:
            case eSKEFFECT.SK_Eff_DecAtk:
            case eSKEFFECT.SK_Eff_DecRateAtk:
                return eSKEFFECT_ICON.DRIBBLE;
            case eSKEFFECT.SK_Eff_IncDef:
            case eSKEFFECT.SK_Eff_IncRateDef:
            case eSKEFFECT.SK_Eff_DecDef:
            case eSKEFFECT.SK_Eff_DecRateDef:
                return eSKEFFECT_ICON.DEF;
            case eSKEFFECT.SK_Eff_DecRateDamageToMe:
                return eSKEFFECT_ICON.DAMAGETOME;
            case eSKEFFECT.SK_Eff_IncRateDamageToYou:
                return eSKEFFECT_ICON.DAMAGETOYOU;
            case eSKEFFECT.SK_Eff_RecoveryHPByDamage:
                return eSKEFFECT_ICON.RECOVERYHP;
            case eSKEFFECT.SK_Eff_IncRateCriticalDamage:
            case eSKEFFECT.SK_Eff_DecRateCriticalDamage:
            case eSKEFFECT.SK_Eff_Over2IncRateCriticalDamage:
                return eSKEFFECT_ICON.CRITICAL;
            case eSKEFFECT.SK_Eff_IncRateMental:
            case eSKEFFECT.SK_Eff_DecRateMental:
                return eSKEFFECT_ICON.MENTAL;
            case eSKEFFECT.SK_Eff_IncRateActionSpeed:
            case eSKEFFECT.SK_Eff_DecRateActionSpeed:
                return eSKEFFECT_ICON.ACTIONSPEED;
            case eSKEFFECT.SK_Eff_IncRateCriticalChance:
            case eSKEFFECT.SK_Eff_DecRateCriticalChance:
            case eSKEFFECT.SK_Eff_Over2IncRateCriticalChance:
                return eSKEFFECT_ICON.CRITICALRATE;
            case eSKEFFECT.SK_Eff_IncRateCounterChance:
            case eSKEFFECT.SK_Eff_DecRateCounterChance:
            case eSKEFFECT.SK_Eff_Over2IncRateCounterChance:
                return eSKEFFECT_ICON.COUNTERCHANCE;
            case eSKEFFECT.SK_Eff_IncRateATB:
            case eSKEFFECT.SK_Eff_DecRateATB:
                return eSKEFFECT_ICON.ATB;
            case eSKEFFECT.SK_Eff_IncRateSpirits:
            case eSKEFFECT.SK_Eff_DecRateSpirits:
                return eSKEFFECT_ICON.SPIRIT;
            case eSKEFFECT.SK_Eff_IncRateMaxHP:
            case eSKEFFECT.SK_Eff_DecRateMaxHP:
                return eSKEFFECT_ICON.MAXHP;
            case eSKEFFECT.SK_Eff_IncRatePenetration:
                return eSKEFFECT_ICON.PENETRATION;
            case eSKEFFECT.SK_Eff_IncRateCounterResist:
                return eSKEFFECT_ICON.COUNTERRESIST;
            case eSKEFFECT.SK_Eff_IncRateCriticalResist:
                return eSKEFFECT_ICON.CRITICALRESIST;
            case eSKEFFECT.SK_Eff_AddIncRateDamageToGK:
                return eSKEFFECT_ICON.ATKTOGK;
            case eSKEFFECT.SK_Eff_OneMoreAction:
                return eSKEFFECT_ICON.ONEMOREACTION;
            case eSKEFFECT.SK_Eff_Over2IncRateATK:
                return eSKEFFECT_ICON.ATK;
            case eSKEFFECT.SK_Eff_IncATKByRatePASS:
                return eSKEFFECT_ICON.ATKBYPASS;
            case eSKEFFECT.SK_Eff_DecRateDamageRedElement:
            case eSKEFFECT.SK_Eff_DecRateDamageBlueElement:
            case eSKEFFECT.SK_Eff_DecRateDamageGreenElement:
            case eSKEFFECT.SK_Eff_DecRateDamageYellowElement:
            case eSKEFFECT.SK_Eff_DecRateDamagePurpleElement:
                return eSKEFFECT_ICON.ELEMENTDAMAGE;
            case eSKEFFECT.SK_Eff_IncRatePass:
            case eSKEFFECT.SK_Eff_DecRatePass:
                return eSKEFFECT_ICON.PASS;
            case eSKEFFECT.SK_Eff_IncRateSteal:
            case eSKEFFECT.SK_Eff_DecRateSteal:
                return eSKEFFECT_ICON.STEAL;
            case eSKEFFECT.SK_Eff_IncRateByPassEffect:
                return eSKEFFECT_ICON.ATKBYPASS;
            case eSKEFFECT.SK_Eff_IncRateAtkSteal:
            case eSKEFFECT.SK_Eff_DecRateAtkSteal:
                return eSKEFFECT_ICON.ATK;
            case eSKEFFECT.SK_Eff_IncSpd:
            case eSKEFFECT.SK_Eff_DecSpd:
                return eSKEFFECT_ICON.ACTIONSPEED;
            case eSKEFFECT.SK_Eff_IncMaxHP:
            case eSKEFFECT.SK_Eff_DecMaxHP:
                return eSKEFFECT_ICON.MAXHP;
            case eSKEFFECT.SK_Eff_IncPass:
            case eSKEFFECT.SK_Eff_DecPass:
                return eSKEFFECT_ICON.PASS;
            case eSKEFFECT.SK_Eff_IncSteal:
            case eSKEFFECT.SK_Eff_DecSteal:
                return eSKEFFECT_ICON.STEAL;
            case eSKEFFECT.SK_Eff_IncAtkSteal:
            case eSKEFFECT.SK_Eff_DecAtkSteal:
                return eSKEFFECT_ICON.ATK;
            case eSKEFFECT.SK_Eff_PerPersonDecRateDamage:
                return eSKEFFECT_ICON.DAMAGETOME;
            case eSKEFFECT.SK_Eff_IncRateDamageRedElement:
            case eSKEFFECT.SK_Eff_IncRateDamageBlueElement:
            case eSKEFFECT.SK_Eff_IncRateDamageGreenElement:
            case eSKEFFECT.SK_Eff_IncRateDamageYellowElement:
            case eSKEFFECT.SK_Eff_IncRateDamagePurpleElement:
                return eSKEFFECT_ICON.ADDDAMAGE_ELEMENT;
            case eSKEFFECT.SK_Eff_DecHP:
            case eSKEFFECT.SK_Eff_DecRateHP:
			case eSKEFFECT.SK_Eff_Exception_DecHP:
			case eSKEFFECT.SK_Eff_Exception_DecRateHP:
                return eSKEFFECT_ICON.HP;
			case eSKEFFECT.SK_Eff_AbsorbSpirits:
				return eSKEFFECT_ICON.SPIRIT;
			case eSKEFFECT.SK_Eff_AbsorbHP:
			case eSKEFFECT.SK_Eff_AbsorbRateHP:
			case eSKEFFECT.SK_Eff_Exception_AbsorbHP:
			case eSKEFFECT.SK_Eff_Exception_AbsorbRateHP:
				return eSKEFFECT_ICON.HP;
            case eSKEFFECT.SK_Eff_AbsorbRateATB:
				return eSKEFFECT_ICON.ATB;
			case eSKEFFECT.SK_Eff_AbsorbRateATK:
				return eSKEFFECT_ICON.ATK;
			case eSKEFFECT.SK_Eff_IncRateDamageToMe:
				return eSKEFFECT_ICON.DAMAGETOME;

			case eSKEFFECT.SK_Eff_DecRateByPassEffect:
				return eSKEFFECT_ICON.ATKBYPASS;
			case eSKEFFECT.SK_Eff_DecRatePenetration:
				return eSKEFFECT_ICON.PENETRATION;
			case eSKEFFECT.SK_Eff_DecRateCounterResist:
				return eSKEFFECT_ICON.COUNTERRESIST;
			case eSKEFFECT.SK_Eff_DecRateCriticalResist:
				return eSKEFFECT_ICON.CRITICALRESIST;

            case eSKEFFECT.SK_Eff_IncATB:
            case eSKEFFECT.SK_Eff_DecATB:
                return eSKEFFECT_ICON.ATB;

			case eSKEFFECT.SK_Eff_DecRateInflictedCriticalDamage:
				return eSKEFFECT_ICON.INFLICTED_CRITICALDAMAGE;
			case eSKEFFECT.SK_Eff_DecRateInflictedPenetration:
				return eSKEFFECT_ICON.INFLICTED_PENETRATION;
			case eSKEFFECT.SK_Eff_DecRateInflictedCriticalChance:
				// This effect is mapped to NOTHING, so it gets no icon.
				return eSKEFFECT_ICON.NOTHING;
			case eSKEFFECT.SK_Eff_DecRateInflictedRateAtkSteal:
				return eSKEFFECT_ICON.INFLICTED_ATK;

			case eSKEFFECT.SK_Eff_ActionSpeedZero:
				return eSKEFFECT_ICON.ACTIONSPEED_ZERO;
            // NOTHING makes the first SetCardSkillEffectIcon overload leave the sprite unchanged.
            default:
                return eSKEFFECT_ICON.NOTHING;
        }
    }
	
	/// <summary>
	/// Sets the sprite to the icon for the effect. It does nothing until the atlas is loaded, and
	/// nothing for effects without an icon.
	/// </summary>
	public void SetCardSkillEffectIcon(UISprite SprIcon, eSKEFFECT eEffect)
    {
        if (m_SkillEffectIcon == null)
        {
            return;
        }
        // Unmapped effects stop here, before the sprite is touched.
        eSKEFFECT_ICON eIcon = GetSkillEffectIconType(eEffect);
        if (eIcon == eSKEFFECT_ICON.NOTHING)
        {
            return;
        }

        SprIcon.atlas = m_SkillEffectIcon;
        // The sprite name uses the icon enum's integer value, so the atlas needs one sprite per
        // numbered icon.
        SprIcon.spriteName = string.Format("ef_skill_effect_{0}", (int)eIcon);
    }

    /// <summary>
    /// Same as the other overload but takes the icon directly; NOTHING is not filtered here and is
    /// turned into a sprite name like any other value.
    /// </summary>
    public void SetCardSkillEffectIcon(UISprite SprIcon, eSKEFFECT_ICON eEffectIcon)
    {
        if (m_SkillEffectIcon == null)
        {
            return;
        }

        SprIcon.atlas = m_SkillEffectIcon;
        SprIcon.spriteName = string.Format("ef_skill_effect_{0}", (int)eEffectIcon);
    }

    public Color GetSkillEffectIconColor(bool IsBuff)
    {
        // Buffs get a blue tint (16, 62, 180) and debuffs a dark red (139, 0, 0), each channel
        // divided by 255.
        return IsBuff ? new Color(16 / 255.0f, 62 / 255.0f, 180 / 255.0f) : new Color(139 / 255.0f, 0f, 0f); 
    }

	/// <summary>
	/// Advances the counter that Initialize resets to 0.
	/// </summary>
	public void IncreaseActionIndex()
	{
		++ActionIndex;
	}

    /// <summary>
    /// 액티브 스킬때 카드에 슬롯 보이는 작업 필요한 액티브 스킬인지 체크
    /// </summary>
    /// <param name="SkillData"></param>
    /// <returns></returns>
    public bool IsValidActiveCardSkillEffectIcon(Skill SkillData)
    {
        // 타겟은 CardSkill씬에서 선택하므로 카드 씬에서는 보일 필요가 없다.
        if (Instance.IsTargetActiveSkill(SkillData))
        {
            return false;
        }

        // 작은 ATB는 실행 시점 조건 체크 ATB조건도 카드 씬에서 표시
        if (SkillData.Sk_condition1 == (int)eSKCONDITION.SK_Con_ActMinATBValueMax)
        {
            // Only Sk_condition1 is compared; ActMinATBValueMax in another slot does not count.
            return true;
        }
        
		return false;
    }

    /// <summary>
    /// True if any character passive, stone skill or job skill of the card is a shot-recovery skill
    /// as IsShootRecoverHPByFirst defines it. The three sources are checked in that order with null
    /// and level filtering.
    /// </summary>
    public bool IsHaveShootRecoverHPByFirst(Card CardInfo)
    {
        /// 캐릭터 카드 스킬
        for (int j = 1; j < CardInfo.data.CharInfo.Skill_IDs.Length; j++)
        {
            if (CardInfo.data.CharInfo.Skill_IDs[j] == 0)
            {
                continue;
            }
            
            int nSkillLevel             = CardInfo.GetSpecializeSkillLv(j);
            if (nSkillLevel == 0)
            {
                continue;
            }

            Skill PassiveSkill			= CardInfo.data.GetSpecializedSkill(j);
            if (PassiveSkill != null)
            {
                if (IsShootRecoverHPByFirst(PassiveSkill))
                {
                    return true;
                }
            }
        }

        // Stones and their skills are null-checked at each level rather than skipped with
        // continue.
        for (int j = 0; j < CardInfo.data.MaxSpiritStoneSlotCnt; j++)
        {
            SpiritStone SpiritInfo		= CardInfo.data.GetSpiritStone(j);
            if (SpiritInfo != null)
            {
                if (SpiritInfo.ItemInfo != null)
                {
                    /// 정령석에 붙은 스킬
                    foreach (SkillLevel SkillInfo in SpiritInfo.SkillLevels)
                    {
                        int SkillLevel = SkillInfo.Level;// 정령석 레벨
                        if (SkillLevel == 0)
                        {
                            continue;
                        }
                        Skill SkillDate = SkillInfo.SkillData;
                        if (SkillDate != null)
                        {
                            if (IsShootRecoverHPByFirst(SkillDate))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
        }

        // Zero job ids are skipped, and missing skills are ignored.
        for (int j = 0; j < CardInfo.ListJobSkillList.Count; j++)
        {
            int nSkillID				= CardInfo.ListJobSkillList[j];
            if (nSkillID == 0)
            {
                continue;
            }
            Skill SkillData				= SingletonBehaviour<DBManager>.Instance.GetSkill(nSkillID);
            if (SkillData != null)
            {
                if (IsShootRecoverHPByFirst(SkillData))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// A skill qualifies when it has an IncHP effect together with AtAttackedToMe, AtAttacked or
    /// AttackedByShoot among its conditions.
    /// </summary>
    private bool IsShootRecoverHPByFirst(Skill SkillData)
    {
        // 공격시 공격받는 사용자 체력 회복 발동 조건 경기 시작
        for (int i = 0; i < SkillData.SkEffectInfoList.Length; i++)
        {
            SkEffectInfo stEffectInfo = SkillData.SkEffectInfoList[i];
            // 피수치
            if (stEffectInfo.Sk_Effect == (int)eSKEFFECT.SK_Eff_IncHP)
            {
                // The conditions are scanned once for each IncHP effect; the first match returns.
                for (int j = 0; j < SkillData.SkSkConditionInfoList.Length; j++)
                {
                    SkConditionInfo	stConditionInfo = SkillData.SkSkConditionInfoList[j];
                    eSKCONDITION eCondition = (eSKCONDITION)stConditionInfo.Sk_condition;
                    // 자신이 슈팅때만 슈팅을 받은 스킬로 HP 회복 애니메이션 체크를 한다.
                    // 현재는 고정 값으로 셋팅 일반 자동 스킬인지 체크 파악
                    if (eCondition == eSKCONDITION.SK_Con_AtAttackedToMe ||
							eCondition == eSKCONDITION.SK_Con_AtAttacked ||
						eCondition == eSKCONDITION.SK_Con_AttackedByShoot)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Shoot Full칸은 고정 값을 넣어준다.
    /// 회복 수치를 가지고 Animation을 실행 시켜준다. 시뮬레이션을 돌린다고나 할까?
    /// </summary>
    public float GetSampleShootRecoverHPByFirst(Card CardInfo)
    {
        // Adds up the HP change from every shot-recovery skill of the card, one run per skill,
        // using each source's level.
        float fHP = 0f;
        /// 캐릭터 카드 스킬
        for (int j = 1; j < CardInfo.data.CharInfo.Skill_IDs.Length; j++)
        {
            if (CardInfo.data.CharInfo.Skill_IDs[j] == 0)
            {
                continue;
            }


            int nSkillLevel = CardInfo.GetSpecializeSkillLv(j);
            if (nSkillLevel == 0)
            {
                continue;
            }

            Skill PassiveSkill = CardInfo.data.GetSpecializedSkill(j);
            if (PassiveSkill != null)
            {
                if (IsShootRecoverHPByFirst(PassiveSkill))
                {
                    // Character passives use their slot level.
                    fHP += CalcSampleShootRecoverHPByFirst(CardInfo, PassiveSkill, nSkillLevel);
                }
            }
        }

        for (int j = 0; j < CardInfo.data.MaxSpiritStoneSlotCnt; j++)
        {
            SpiritStone SpiritInfo = CardInfo.data.GetSpiritStone(j);
            if (SpiritInfo != null)
            {
                if (SpiritInfo.ItemInfo != null)
                {
                    /// 정령석에 붙은 스킬
                    foreach (SkillLevel SkillInfo in SpiritInfo.SkillLevels)
                    {
                        int nSkillLevel = SkillInfo.Level;// 정령석 레벨
                        if (nSkillLevel == 0)
                        {
                            continue;
                        }
                        Skill SkillDate = SkillInfo.SkillData;
                        if (SkillDate != null)
                        {
                            if (IsShootRecoverHPByFirst(SkillDate))
                            {
                                fHP += CalcSampleShootRecoverHPByFirst(CardInfo, SkillDate, nSkillLevel);
                            }
                        }
                    }
                }
            }
        }

        for (int j = 0; j < CardInfo.ListJobSkillList.Count; j++)
        {
            int nSkillID = CardInfo.ListJobSkillList[j];
            if (nSkillID == 0)
            {
                continue;
            }
            Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(nSkillID);
            if (SkillData != null)
            {
                if (IsShootRecoverHPByFirst(SkillData))
                {
                    // Job skills are sampled at level 1.
                    fHP += CalcSampleShootRecoverHPByFirst(CardInfo, SkillData, 1);
                }
            }
        }

        return fHP;
    }

    /// <summary>
    /// 스킬이 만들어지고 체력 변화를 가져온다.
    /// </summary>
    private float CalcSampleShootRecoverHPByFirst(Card CardInfo, Skill SkillData, int nSkillLevel)
    {
        // The result is CardInfo.HP after the skill's effects run on the card minus HP before. It
        // is non-zero only if those effects change the card's HP.
        float fHP = CardInfo.HP;

        User CardOwner;
        if (CardInfo.IsUserPlayerCard())
        {
            CardOwner = Singleton<BattleInfo>.Instance.UserPlayer;
        }
        else
        {
            CardOwner = Singleton<BattleInfo>.Instance.RivalPlayer;
        }

        /// 공격 받은 사람
        CardSkill SkillEffect = new CardSkill();
        // Every source is built as a passive skill here, whatever its actual type.
        SkillEffect.CreatePassiveSkill(CardInfo, SkillData, CardOwner);
        List<Card> TargetList = new List<Card>();
        TargetList.Add(CardInfo);
        for (int n = 0; n < SkillEffect.SkillEffectList.Count; n++)
        {
            SkillEffect.SkillEffectList[n].ExecuteSkillEffect(SkillEffect, TargetList, n, nSkillLevel);
        }

        // Read after all effects have run on the single-card target list.
        float fRecoverHP = CardInfo.HP;

        TargetList = null;
        SkillEffect = null;
        // A positive value means the effects raised HP.
        return fRecoverHP - fHP;
    }

    /// <summary>
    /// 액티브 스킬 패스 타입 체크
    /// </summary>
    public bool IsActiveSkillPassType(Skill SkillData)
    {
        // True for an active skill with an ActivePass or ActiveLongPass condition.
        if (SkillData.Sk_Type == eSkType.active)
        {
            if (IsHaveConditionSkill(SkillData, eSKCONDITION.SK_Con_ActivePass) ||
                IsHaveConditionSkill(SkillData, eSKCONDITION.SK_Con_ActiveLongPass))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 액티브 스킬 패스 타입 체크해서 타겟 카드의 스킬 리스트 삭제
    /// </summary>
    private void ClearActiveSkillPassTypeSkillEffects(Skill SkillData, CardSkill CardSkillInfo, List<Card> TargetList = null)
    {
		// Non-pass skills leave targets untouched.
		if(IsActiveSkillPassType(SkillData))
        {
			// Caller-chosen targets are cleared directly; otherwise the skill's own target
			// selector picks them.
			if(TargetList != null)
			{
				foreach(Card Carddata in TargetList)
                {
					Carddata.ClearActiveSkillPassTypeSkillEffects();
				}
			}
			else
			{
				// A temporary list filled by the CardSkill's selector; it must already be set up
				// by a Create call on CardSkillInfo.
				List<Card> ListTarget	= new List<Card>();
				CardSkillInfo.SkillTarget.GetTargetList(CardSkillInfo, ref ListTarget);

				foreach(Card Carddata in ListTarget)
                {
					Carddata.ClearActiveSkillPassTypeSkillEffects();
				}
				ListTarget.Clear();
				ListTarget				= null;
			}
        }
    }

    /// <summary>
    /// 클럽 정복 모드에서 추가 되는 수트 효과
    /// </summary>
    public void CreateClubSuitSkill(User player)
    {
        // Applies each card's club war suit effect, at level 1, when its suit id has a row with a
        // skill.
        for (int i = 0; i < player.m_CardList.Count; i++)
        {
            Card CardInfo = (Card)player.m_CardList[i];

            // A suit id with no row is skipped.
            ClubWarSuit stSuitList = SingletonBehaviour<DBManager>.Instance.GetClubWarSuit(CardInfo.data.SuitID);

            if (stSuitList != null)
            {
                Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(stSuitList.ClubWar_Suit_Effect);

                if (SkillData != null)
                {
                    CardSkill SkillEffect = new CardSkill();
                    SkillEffect.CreatePVPClubWarSuitSkill(CardInfo, SkillData, player);
                    for (int j = 0; j < SkillEffect.SkillEffectList.Count; j++)
                    {
                        // The suit effect always runs at level 1.
                        SkillEffect.SkillEffectList[j].ExecuteSkillEffect(SkillEffect, j, 1);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 클럽 정복 전투력 차이로 인한 버프
    /// </summary>
    public void CreateClubWarRevisionSkill(User UserPlayer, User RivalPlayer)
    {
        // Gives the weaker side's ace a buff whose level is the power gap in thousands, capped at
        // ClubWarRevisionMax.
        int nUserPower = UserPlayer.GetCapacityCards();
        int nRivalPower = RivalPlayer.GetCapacityCards();

        // On equal power the rival counts as weaker, but the gap is then 0 and nothing is applied.
        bool isUser = (nUserPower < nRivalPower);
        User EndPowerPlayer = isUser ? UserPlayer : RivalPlayer; // 약한사람

        // Integer division truncates before Abs: 52,300 against 48,900 gives 3,400 / 1000 = 3, and
        // a gap under 1,000 gives 0.
        int nGap = Math.Abs((nUserPower - nRivalPower) / 1000);
        // With a cap of 5, a gap of 8 is reduced to 5.
        nGap = Math.Min(nGap, BattlePlayManager.Instance.ClubWarRevisionMax);
        if (nGap > 0)
        {
            Skill SkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(BattlePlayManager.Instance.ClubWarRevisionSkillID);
            if (SkillData != null)
            {
                // The weaker player must have an ace card, because it is passed on without a null
                // check.
                Card AceCard = EndPowerPlayer.GetAceCard();
                CardSkill SkillEffect = new CardSkill();
                SkillEffect.CreatePVPClubWarSuitSkill(AceCard, SkillData, EndPowerPlayer);
                for (int j = 0; j < SkillEffect.SkillEffectList.Count; j++)
                {
                    // The capped gap is passed in the level argument, so the buff grows with the
                    // power difference.
                    SkillEffect.SkillEffectList[j].ExecuteSkillEffect(SkillEffect, j, nGap);
                }
            }
        }
    }
}
