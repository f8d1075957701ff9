using System.Collections.Generic;

/// <summary>
/// One card's skill built from table data: its target, its effect list, its duration in ATB ticks
/// and its use count. The Create variants differ only in which fields they fill and in how LivedATB
/// and IsSkillCreate end up.
/// </summary>
public class CardSkill
{
#region Public Variable
	// Total Skill
	public Card CardInfo { get; set; }

	public int SkillId{ get; set; }

	// Start
	public User Owner{ get; set; }

	public int CardLevel{ get; set; }

	/// <summary>
	/// Created by reflection. The class name must equal the eSKTARGET member name.
	/// </summary>
	public SK_Tar_Base SkillTarget;

	// 스킬 발동 구간 ( 액티브, 어빌리티, 패시브 ) 각각의 효과 리스트들
	public List<SK_Eff_Base> SkillEffectList = new List<SK_Eff_Base> ();

	// 카드에 부여하는 스킬 효과 옵션들 중 하나인 스킬 효과 진행 턴 수에 대한 것
	public int LivedATB = 0;

	// PVP 클럽전 슈트 아이템 ID 저장용
	public int ItemID;

	// 카드에 부여하는 스킬 효과 옵션들 중 하나인 스킬 효과 타입
	public List<eSKEFFECT> eEffectTypeList = new List<eSKEFFECT> ();

	// 스킬 효과 발동 횟수
	public int EffectCount = int.MaxValue;

	// ATB 활성화 최대 횟수.
	private const int c_nATBCountAce = int.MaxValue;
	private const int c_nATBCountPassive = int.MaxValue;
#endregion Public Variable

#region Public Methods

	/// <summary>
	/// 스킬을 생성하는 메서드
	/// 본 메서드에서는 스킬 세팅만 할뿐, 스킬 발동에 대한 체크는 하지 않음.
	/// 어빌리티 스킬, 패시브 스킬에 특화된 메서드
	/// </summary>
	public void CreateActiveSkill (Card CardData, Skill SkillData, User OwnUser)
	{
		// CardData must not be null, because its data.Lv is read just below.
		CardInfo = CardData;
		SkillId = SkillData.Sk_ID;
		Owner = OwnUser;
		CardLevel = CardInfo.data.Lv;

		// 1. 스킬 타겟 생성
		SkillTarget = (SK_Tar_Base)System.Activator.CreateInstance (System.Type.GetType (((eSKTARGET)SkillData.Sk_Target_Section).ToString ()));

		// 2. 스킬 효과 생성
		SK_Eff_Base SkillEffect = null;
		// EMPTY entries are skipped, so the list can be shorter than SkEffectInfoList and its
		// indices do not match the table slots.
		for (int i = 0; i < SkillData.SkEffectInfoList.Length; i++)
		{
			if (SkillData.SkEffectInfoList [i].Sk_Effect == SK_EFFECT.index.EMPTY)
			{
				// nothing
			}
			else
			{
				// The class is looked up by the enum member's name. If no type has that name,
				// Type.GetType returns null and CreateInstance throws.
				SkillEffect = (SK_Eff_Base)System.Activator.CreateInstance (System.Type.GetType (((eSKEFFECT)SkillData.SkEffectInfoList [i].Sk_Effect).ToString ()));

				SkillEffectList.Add (SkillEffect);
				// This list runs in step with SkillEffectList, one entry per index, so the two
				// Adds must stay together.
				eEffectTypeList.Add ((eSKEFFECT)SkillData.SkEffectInfoList [i].Sk_Effect);
			}
		}

		// A duration of -1 means the skill never runs out.
		if (SkillData.Sk_sustainment_time == -1)
		{
			LivedATB = int.MaxValue;
		}
		else
		{
			if (BattlePlayManager.Instance != null)
			{
				// Duration is counted in rounds times ticks per round. For example, 3 × 15 gives
				// 45 ticks. This is unchecked int math, so huge table values wrap around.
				LivedATB = SkillData.Sk_sustainment_time * BattlePlayManager.Instance.IncRoundTick;
			}
			else
			{
				// Without a BattlePlayManager the code falls back to 15 ticks per round.
				LivedATB = SkillData.Sk_sustainment_time * 15;
			}
		}

		// A count of 0 keeps the default int.MaxValue, so the number of uses is unlimited.
		if (SkillData.Sk_Count != 0)
		{
			EffectCount = SkillData.Sk_Count;
		}

		// 현재 스킬 생성 된 상태 (IsSkillCreate = false : 스킬 아직 생성 까지만 됨. )
		CardInfo.IsSkillCreate = true;
	}

	/// <summary>
	/// 스킬을 생성하는 메서드
	/// 본 메서드에서는 스킬 세팅만 할뿐, 스킬 발동에 대한 체크는 하지 않음.
	/// 어빌리티 스킬, 패시브 스킬에 특화된 메서드
	/// </summary>
	public void CreateAceSkill (Card CardData, Skill SkillData, User OwnUser)
	{
		// Same as CreateActiveSkill, except that ace-type skills also never run out.
		CardInfo = CardData;
		SkillId = SkillData.Sk_ID;
		Owner = OwnUser;
		CardLevel = CardInfo.data.Lv;

		// 1. 스킬 타겟 생성
		SkillTarget = (SK_Tar_Base)System.Activator.CreateInstance (System.Type.GetType (((eSKTARGET)SkillData.Sk_Target_Section).ToString ()));

		// 2. 스킬 효과 생성
		SK_Eff_Base SkillEffect = null;
		for (int i = 0; i < SkillData.SkEffectInfoList.Length; i++)
		{
			if (SkillData.SkEffectInfoList [i].Sk_Effect == SK_EFFECT.index.EMPTY)
			{
				// nothing
			}
			else
			{
				SkillEffect = (SK_Eff_Base)System.Activator.CreateInstance (System.Type.GetType (((eSKEFFECT)SkillData.SkEffectInfoList [i].Sk_Effect).ToString ()));

				SkillEffectList.Add (SkillEffect);
				eEffectTypeList.Add ((eSKEFFECT)SkillData.SkEffectInfoList [i].Sk_Effect);
			}
		}

		if (SkillData.Sk_sustainment_time == -1)
		{
			LivedATB = int.MaxValue;
		}
		else if (SkillData.Sk_Type == eSkType.ace)
		{
			LivedATB = int.MaxValue;
		}
		else
		{
			if (BattlePlayManager.Instance != null)
			{
				LivedATB = SkillData.Sk_sustainment_time * BattlePlayManager.Instance.IncRoundTick;
			}
			else
			{
				LivedATB = SkillData.Sk_sustainment_time * 15;
			}
		}

		if (SkillData.Sk_Count != 0)
		{
			EffectCount = SkillData.Sk_Count;
		}

		// 현재 스킬 생성 된 상태 (IsSkillCreate = false : 스킬 아직 생성 까지만 됨. )
		CardInfo.IsSkillCreate = true;
	}


	/// <summary>
	/// 스킬을 생성하는 메서드
	/// 본 메서드에서는 스킬 세팅만 할뿐, 스킬 발동에 대한 체크는 하지 않음.
	/// 어빌리티 스킬, 패시브 스킬에 특화된 메서드
	/// </summary>
	public void CreatePassiveSkill (Card _CardInfo, Skill SkillData, User OwnUser)
	{
		// Same as CreateActiveSkill for passive skills.
		CardInfo = _CardInfo;
		SkillId = SkillData.Sk_ID;
		Owner = OwnUser;
		CardLevel = CardInfo.data.Lv;

		// 1. 스킬 타겟 생성
		SkillTarget = (SK_Tar_Base)System.Activator.CreateInstance (System.Type.GetType (((eSKTARGET)SkillData.Sk_Target_Section).ToString ()));

		// 2. 스킬 효과 생성
		SK_Eff_Base SkillEffect = null;
		for (int i = 0; i < SkillData.SkEffectInfoList.Length; i++)
		{
			if (SkillData.SkEffectInfoList [i].Sk_Effect == SK_EFFECT.index.EMPTY)
			{
				// nothing
			}
			else
			{
				SkillEffect = (SK_Eff_Base)System.Activator.CreateInstance (System.Type.GetType (((eSKEFFECT)SkillData.SkEffectInfoList [i].Sk_Effect).ToString ()));

				SkillEffectList.Add (SkillEffect);
				eEffectTypeList.Add ((eSKEFFECT)SkillData.SkEffectInfoList [i].Sk_Effect);
			}
		}

		if (SkillData.Sk_sustainment_time == -1)
		{
			LivedATB = int.MaxValue;
		}
		else
		{
			if (BattlePlayManager.Instance != null)
			{
				LivedATB = SkillData.Sk_sustainment_time * BattlePlayManager.Instance.IncRoundTick;
			}
			else
			{
				LivedATB = SkillData.Sk_sustainment_time * 15;
			}
		}

		if (SkillData.Sk_Count != 0)
		{
			EffectCount = SkillData.Sk_Count;
		}

		// 현재 스킬 생성 된 상태 (IsSkillCreate = false : 스킬 아직 생성 까지만 됨. )
		CardInfo.IsSkillCreate = true;
	}

	/// <summary>
	/// 스피릿 스톤 스킬을 생성하는 메서드
	/// 본 메서드에서는 스킬 세팅만 할뿐, 스킬 발동에 대한 체크는 하지 않음.
	/// 어빌리티 스킬, 패시브 스킬에 특화된 메서드
	/// </summary>
	public void CreateSpiritStoneSkill (Card _CardInfo, Skill SkillData, User OwnUser, int itemid)
	{
		// Same as CreateActiveSkill, but it also stores the item id.
		CardInfo = _CardInfo;
		SkillId = SkillData.Sk_ID;
		// Only this variant sets ItemID. Every other one leaves it at its default.
		ItemID = itemid;
		Owner = OwnUser;
		CardLevel = CardInfo.data.Lv;

		// 1. 스킬 타겟 생성
		SkillTarget = (SK_Tar_Base)System.Activator.CreateInstance (System.Type.GetType (((eSKTARGET)SkillData.Sk_Target_Section).ToString ()));

		// 2. 스킬 효과 생성
		SK_Eff_Base SkillEffect = null;
		for (int i = 0; i < SkillData.SkEffectInfoList.Length; i++)
		{
			if (SkillData.SkEffectInfoList [i].Sk_Effect == SK_EFFECT.index.EMPTY)
			{
				// nothing
			}
			else
			{
				SkillEffect = (SK_Eff_Base)System.Activator.CreateInstance (System.Type.GetType (((eSKEFFECT)SkillData.SkEffectInfoList [i].Sk_Effect).ToString ()));

				SkillEffectList.Add (SkillEffect);
				eEffectTypeList.Add ((eSKEFFECT)SkillData.SkEffectInfoList [i].Sk_Effect);
			}
		}

		if (SkillData.Sk_sustainment_time == -1)
		{
			LivedATB = int.MaxValue;
		}
		else
		{
			if (BattlePlayManager.Instance != null)
			{
				LivedATB = SkillData.Sk_sustainment_time * BattlePlayManager.Instance.IncRoundTick;
			}
			else
			{
				LivedATB = SkillData.Sk_sustainment_time * 15;
			}
		}

		if (SkillData.Sk_Count != 0)
		{
			EffectCount = SkillData.Sk_Count;
		}

		// 현재 스킬 생성 된 상태 (IsSkillCreate = false : 스킬 아직 생성 까지만 됨. )
		CardInfo.IsSkillCreate = true;
	}

	/// <summary>
	/// 직업 스킬을 생성하는 메서드
	/// 본 메서드에서는 스킬 세팅만 할뿐, 스킬 발동에 대한 체크는 하지 않음.
	/// 어빌리티 스킬, 패시브 스킬에 특화된 메서드
	/// </summary>
	public void CreateJobSkill (Card _CardInfo, Skill SkillData, User OwnUser)
	{
		// Same as CreateActiveSkill for job skills.
		CardInfo = _CardInfo;
		SkillId = SkillData.Sk_ID;
		Owner = OwnUser;
		CardLevel = CardInfo.data.Lv;

		// 1. 스킬 타겟 생성
		SkillTarget = (SK_Tar_Base)System.Activator.CreateInstance (System.Type.GetType (((eSKTARGET)SkillData.Sk_Target_Section).ToString ()));

		// 2. 스킬 효과 생성
		SK_Eff_Base SkillEffect = null;
		for (int i = 0; i < SkillData.SkEffectInfoList.Length; i++)
		{
			if (SkillData.SkEffectInfoList [i].Sk_Effect == SK_EFFECT.index.EMPTY)
			{
				// nothing
			}
			else
			{
				SkillEffect = (SK_Eff_Base)System.Activator.CreateInstance (System.Type.GetType (((eSKEFFECT)SkillData.SkEffectInfoList [i].Sk_Effect).ToString ()));

				SkillEffectList.Add (SkillEffect);
				eEffectTypeList.Add ((eSKEFFECT)SkillData.SkEffectInfoList [i].Sk_Effect);
			}
		}

		if (SkillData.Sk_sustainment_time == -1)
		{
			LivedATB = int.MaxValue;
		}
		else
		{
			if (BattlePlayManager.Instance != null)
			{
				LivedATB = SkillData.Sk_sustainment_time * BattlePlayManager.Instance.IncRoundTick;
			}
			else
			{
				LivedATB = SkillData.Sk_sustainment_time * 15;
			}
		}

		if (SkillData.Sk_Count != 0)
		{
			EffectCount = SkillData.Sk_Count;
		}

		// 현재 스킬 생성 된 상태 (IsSkillCreate = false : 스킬 아직 생성 까지만 됨. )
		CardInfo.IsSkillCreate = true;
	}

	/// <summary>
	/// 팀 호감도 스킬을 생성하는 메서드
	/// 본 메서드에서는 스킬 세팅만 할뿐, 스킬 발동에 대한 체크는 하지 않음.
	/// 어빌리티 스킬, 패시브 스킬에 특화된 메서드
	/// </summary>
	public void CreateTeamAffectionSkill (Card _CardInfo, Skill SkillData, User OwnUser)
	{
		// Same as CreateActiveSkill for team affection skills.
		CardInfo = _CardInfo;
		SkillId = SkillData.Sk_ID;
		Owner = OwnUser;
		CardLevel = CardInfo.data.Lv;

		// 1. 스킬 타겟 생성
		SkillTarget = (SK_Tar_Base)System.Activator.CreateInstance (System.Type.GetType (((eSKTARGET)SkillData.Sk_Target_Section).ToString ()));

		// 2. 스킬 효과 생성
		SK_Eff_Base SkillEffect = null;
		for (int i = 0; i < SkillData.SkEffectInfoList.Length; i++)
		{
			if (SkillData.SkEffectInfoList [i].Sk_Effect == SK_EFFECT.index.EMPTY)
			{
				// nothing
			}
			else
			{
				SkillEffect = (SK_Eff_Base)System.Activator.CreateInstance (System.Type.GetType (((eSKEFFECT)SkillData.SkEffectInfoList [i].Sk_Effect).ToString ()));

				SkillEffectList.Add (SkillEffect);
				eEffectTypeList.Add ((eSKEFFECT)SkillData.SkEffectInfoList [i].Sk_Effect);
			}
		}

		if (SkillData.Sk_sustainment_time == -1)
		{
			LivedATB = int.MaxValue;
		}
		else
		{
			if (BattlePlayManager.Instance != null)
			{
				LivedATB = SkillData.Sk_sustainment_time * BattlePlayManager.Instance.IncRoundTick;
			}
			else
			{
				LivedATB = SkillData.Sk_sustainment_time * 15;
			}
		}

		if (SkillData.Sk_Count != 0)
		{
			EffectCount = SkillData.Sk_Count;
		}

		// 현재 스킬 생성 된 상태 (IsSkillCreate = false : 스킬 아직 생성 까지만 됨. )
		CardInfo.IsSkillCreate = true;
	}

	/// <summary>
	/// 투기장 Buff 스킬을 생성하는 메서드
	/// 본 메서드에서는 스킬 세팅만 할뿐, 스킬 발동에 대한 체크는 하지 않음.
	/// 어빌리티 스킬, 패시브 스킬에 특화된 메서드
	/// </summary>
	public void CreateArenaBuffSkill (Card _CardInfo, Skill SkillData, User OwnUser)
	{
		// Same as CreateActiveSkill for arena buff skills.
		CardInfo = _CardInfo;
		SkillId = SkillData.Sk_ID;
		Owner = OwnUser;
		CardLevel = CardInfo.data.Lv;

		// 1. 스킬 타겟 생성
		SkillTarget = (SK_Tar_Base)System.Activator.CreateInstance (System.Type.GetType (((eSKTARGET)SkillData.Sk_Target_Section).ToString ()));

		// 2. 스킬 효과 생성
		SK_Eff_Base SkillEffect = null;
		for (int i = 0; i < SkillData.SkEffectInfoList.Length; i++)
		{
			if (SkillData.SkEffectInfoList [i].Sk_Effect == SK_EFFECT.index.EMPTY)
			{
				// nothing
			}
			else
			{
				SkillEffect = (SK_Eff_Base)System.Activator.CreateInstance (System.Type.GetType (((eSKEFFECT)SkillData.SkEffectInfoList [i].Sk_Effect).ToString ()));

				SkillEffectList.Add (SkillEffect);
				eEffectTypeList.Add ((eSKEFFECT)SkillData.SkEffectInfoList [i].Sk_Effect);
			}
		}

		if (SkillData.Sk_sustainment_time == -1)
		{
			LivedATB = int.MaxValue;
		}
		else
		{
			if (BattlePlayManager.Instance != null)
			{
				LivedATB = SkillData.Sk_sustainment_time * BattlePlayManager.Instance.IncRoundTick;
			}
			else
			{
				LivedATB = SkillData.Sk_sustainment_time * 15;
			}
		}

		if (SkillData.Sk_Count != 0)
		{
			EffectCount = SkillData.Sk_Count;
		}

		// 현재 스킬 생성 된 상태 (IsSkillCreate = false : 스킬 아직 생성 까지만 됨. )
		CardInfo.IsSkillCreate = true;
	}

	/// <summary>
	/// 스킬을 생성하는 메서드
	/// 본 메서드에서는 스킬 세팅만 할뿐, 스킬 발동에 대한 체크는 하지 않음.
	/// 어빌리티 스킬, 패시브 스킬에 특화된 메서드
	/// </summary>
	public void CreateActiveEffectCountExecuteSkill (Card _CardInfo, Skill SkillData, User OwnUser, ActiveCountExeSkill ActiveCountExeSkillInfo)
	{
		// The table duration and count are not read here. LivedATB is 0 and EffectCount stays
		// unlimited.
		CardInfo = _CardInfo;
		SkillId = SkillData.Sk_ID;
		Owner = OwnUser;
		CardLevel = CardInfo.data.Lv;

		// 1. 스킬 타겟 생성
		SkillTarget = (SK_Tar_Base)System.Activator.CreateInstance (System.Type.GetType (((eSKTARGET)SkillData.Sk_Target_Section).ToString ()));

		// 2. 스킬 효과 생성
		SK_Eff_Base SkillEffect = null;
		for (int i = 0; i < SkillData.SkEffectInfoList.Length; i++)
		{
			if (SkillData.SkEffectInfoList [i].Sk_Effect == SK_EFFECT.index.EMPTY)
			{
				// nothing
			}
			else
			{
				SkillEffect = (SK_Eff_Base)System.Activator.CreateInstance (System.Type.GetType (((eSKEFFECT)SkillData.SkEffectInfoList [i].Sk_Effect).ToString ()));

				SkillEffectList.Add (SkillEffect);
				eEffectTypeList.Add ((eSKEFFECT)SkillData.SkEffectInfoList [i].Sk_Effect);
			}
		}

		LivedATB = 0;

		// 현재 스킬 생성 된 상태 (IsSkillCreate = false : 스킬 아직 생성 까지만 됨. )
		CardInfo.IsSkillCreate = true;
	}

	/// <summary>
	/// 날씨용 스킬을 생성하는 메서드
	/// 본 메서드에서는 날씨 스킬 세팅만 할뿐, 스킬 발동에 대한 체크는 하지 않음.
	/// 어빌리티 스킬, 패시브 스킬에 특화된 메서드
	/// </summary>
	public void CreateWeatherSkill (Skill SkillData)
	{
		// Weather skills have no card or owner. CardInfo and Owner stay null, the level is fixed
		// at 1, and IsSkillCreate is not touched.
		SkillId = SkillData.Sk_ID;
		CardLevel = 1;

		// 1. 스킬 타겟 생성
		SkillTarget = (SK_Tar_Base)System.Activator.CreateInstance (System.Type.GetType (((eSKTARGET)SkillData.Sk_Target_Section).ToString ()));

		// 2. 스킬 효과 생성
		SK_Eff_Base SkillEffect = null;
		for (int i = 0; i < SkillData.SkEffectInfoList.Length; i++)
		{
			if (SkillData.SkEffectInfoList [i].Sk_Effect == SK_EFFECT.index.EMPTY)
			{
				// nothing
			}
			else
			{
				SkillEffect = (SK_Eff_Base)System.Activator.CreateInstance (System.Type.GetType (((eSKEFFECT)SkillData.SkEffectInfoList [i].Sk_Effect).ToString ()));

				SkillEffectList.Add (SkillEffect);
				eEffectTypeList.Add ((eSKEFFECT)SkillData.SkEffectInfoList [i].Sk_Effect);
			}
		}

		if (SkillData.Sk_sustainment_time == -1)
		{
			LivedATB = int.MaxValue;
		}
		else
		{
			if (BattlePlayManager.Instance != null)
			{
				LivedATB = SkillData.Sk_sustainment_time * BattlePlayManager.Instance.IncRoundTick;
			}
			else
			{
				LivedATB = SkillData.Sk_sustainment_time * 15;
			}
		}

		if (SkillData.Sk_Count != 0)
		{
			EffectCount = SkillData.Sk_Count;
		}
	}

	/// <summary>
	/// 날씨 면역 스킬을 생성하는 메서드
	/// 본 메서드에서는 스킬 세팅만 할뿐, 스킬 발동에 대한 체크는 하지 않음.
	/// 어빌리티 스킬, 패시브 스킬에 특화된 메서드
	/// </summary>
	public void CreateWeatherImmunitySkill (Card _CardInfo, Skill SkillData, User OwnUser)
	{
		// Unlike the other card variants, this one leaves IsSkillCreate false at the end.
		CardInfo = _CardInfo;
		SkillId = SkillData.Sk_ID;
		Owner = OwnUser;
		CardLevel = CardInfo.data.Lv;

		// 1. 스킬 타겟 생성
		SkillTarget = (SK_Tar_Base)System.Activator.CreateInstance (System.Type.GetType (((eSKTARGET)SkillData.Sk_Target_Section).ToString ()));

		// 2. 스킬 효과 생성
		SK_Eff_Base SkillEffect = null;
		for (int i = 0; i < SkillData.SkEffectInfoList.Length; i++)
		{
			if (SkillData.SkEffectInfoList [i].Sk_Effect == SK_EFFECT.index.EMPTY)
			{
				// nothing
			}
			else
			{
				SkillEffect = (SK_Eff_Base)System.Activator.CreateInstance (System.Type.GetType (((eSKEFFECT)SkillData.SkEffectInfoList [i].Sk_Effect).ToString ()));

				SkillEffectList.Add (SkillEffect);
				eEffectTypeList.Add ((eSKEFFECT)SkillData.SkEffectInfoList [i].Sk_Effect);
			}
		}

		if (SkillData.Sk_sustainment_time == -1)
		{
			LivedATB = int.MaxValue;
		}
		else
		{
			if (BattlePlayManager.Instance != null)
			{
				LivedATB = SkillData.Sk_sustainment_time * BattlePlayManager.Instance.IncRoundTick;
			}
			else
			{
				LivedATB = SkillData.Sk_sustainment_time * 15;
			}
		}

		if (SkillData.Sk_Count != 0)
		{
			EffectCount = SkillData.Sk_Count;
		}

		// 루프 체크 방지
		CardInfo.IsSkillCreate = false;
	}

	/// <summary>
	/// PVP 클럽전 슈트 아이템 스킬을 생성하는 메서드
	/// 본 메서드에서는 스킬 세팅만 할뿐, 스킬 발동에 대한 체크는 하지 않음.
	/// 어빌리티 스킬, 패시브 스킬에 특화된 메서드
	/// </summary>
	public void CreatePVPClubWarSuitSkill (Card _CardInfo, Skill SkillData, User OwnUser)
	{
		CardInfo = _CardInfo;
		SkillId = SkillData.Sk_ID;
		Owner = OwnUser;
		CardLevel = CardInfo.data.Lv;

		// 1. 스킬 타겟 생성
		SkillTarget = (SK_Tar_Base)System.Activator.CreateInstance (System.Type.GetType (((eSKTARGET)SkillData.Sk_Target_Section).ToString ()));

		// 2. 스킬 효과 생성
		SK_Eff_Base SkillEffect = null;
		for (int i = 0; i < SkillData.SkEffectInfoList.Length; i++)
		{
			if (SkillData.SkEffectInfoList [i].Sk_Effect == SK_EFFECT.index.EMPTY)
			{
				// nothing
			}
			else
			{
				SkillEffect = (SK_Eff_Base)System.Activator.CreateInstance (System.Type.GetType (((eSKEFFECT)SkillData.SkEffectInfoList [i].Sk_Effect).ToString ()));

				SkillEffectList.Add (SkillEffect);
				eEffectTypeList.Add ((eSKEFFECT)SkillData.SkEffectInfoList [i].Sk_Effect);
			}
		}

		if (SkillData.Sk_sustainment_time == -1)
		{
			LivedATB = int.MaxValue;
		}
		else
		{
			if (BattlePlayManager.Instance != null)
			{
				LivedATB = SkillData.Sk_sustainment_time * BattlePlayManager.Instance.IncRoundTick;
			}
			else
			{
				LivedATB = SkillData.Sk_sustainment_time * 15;
			}
		}

		if (SkillData.Sk_Count != 0)
		{
			EffectCount = SkillData.Sk_Count;
		}

		// 현재 스킬 생성 된 상태 (IsSkillCreate = false : 스킬 아직 생성 까지만 됨. )
		CardInfo.IsSkillCreate = true;
	}
#endregion Public Methods

#region Util Methods
	public bool IsSkillOwnerUserPlayer ()
	{
		// Compares references. A weather skill has no Owner, so this is false unless UserPlayer is
		// null too.
		return Owner == Singleton<BattleInfo>.Instance.UserPlayer;
	}
#endregion Util Methods
}
