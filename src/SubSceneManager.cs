/*
 * Loads, tracks and unloads additive Unity scenes ("sub-scenes"), each identified by an eSUBSCENE
 * value. Awake builds a table from each value to its scene data. LoadSubScene stores the caller's
 * parent and hide object, then does one of two things. If the sub-scene is already registered, it
 * calls OnLoad on it again. Otherwise it loads the scene additively and turns the spinner on for
 * async entries. The loaded scene's SubScene is expected to call OnLoadCompleteSubScene, which
 * registers it and turns the spinner off; a polling coroutine then fires the caller's callback.
 * UnloadSubScene reverses the registration and destroys the object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class SubSceneManager : MonoBehaviour
{
	/// <summary>
	/// Optional spinner object; every read and write goes through IsLoadingSpinObjOn, so it may be
	/// left unassigned.
	/// </summary>
	public GameObject					m_LoadingSpinObject;

	/// <summary>서브씬 데이터 테이블</summary>
	protected Dictionary<eSUBSCENE, SubSceneData> m_SubSceneDataDic;
	/// <summary>로드되어진 서브씬</summary>
	protected Dictionary<eSUBSCENE, SubScene> m_LoadedSubSceneDic = new Dictionary<eSUBSCENE, SubScene>();
	/// <summary>각각의 서브씬 로드시 IParamater</summary>
	protected Dictionary<eSUBSCENE, SubSceneLoadData> m_SubSceneLoadDataDic = new Dictionary<eSUBSCENE, SubSceneLoadData>();
	/// <summary>로드될 서브씬 데이터</summary>
	protected Dictionary<eSUBSCENE, object> m_SubSceneLoadSubData = new Dictionary<eSUBSCENE, object>();


	/// <summary>
	/// 로딩 스핀 오브젝트 On/Off
	/// </summary>
	public bool IsLoadingSpinObjOn
	{
		// Reports false when no spinner is assigned, as well as when it is inactive.
		get{ return this.m_LoadingSpinObject != null && this.m_LoadingSpinObject.activeSelf; }
		set
		{ 
			// With no spinner assigned, turning it on or off does nothing.
			if(this.m_LoadingSpinObject != null)
			{
				this.m_LoadingSpinObject.SetActive(value); 
			}
		}
	}
		
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so sub-scenes that read it while this manager is not
	/// alive get null.
	/// </summary>
	public static SubSceneManager Instance{get; protected set;}
	
	protected virtual void Awake()
	{
		// The table is only built when it is still null, so a table already assigned before Awake
		// runs is kept as is.
		if(m_SubSceneDataDic == null)
		{
			m_SubSceneDataDic = new Dictionary<eSUBSCENE, SubSceneData>();
			// LoadSubScene and OnLoadCompleteSubScene both index this table directly, so a kind
			// missing here makes them throw KeyNotFoundException; adding the same kind twice
			// throws ArgumentException here.
			m_SubSceneDataDic.Add(eSUBSCENE.MAIL, new SubSceneData(eSUBSCENE.MAIL,						"mail",						typeof(SubScene_Mail),						false));
			m_SubSceneDataDic.Add(eSUBSCENE.COLLECTION, new SubSceneData(eSUBSCENE.COLLECTION,			"collection",				typeof(SubScene_Collection),				false));
			m_SubSceneDataDic.Add(eSUBSCENE.TRANSFER_MARKET, new SubSceneData(eSUBSCENE.TRANSFER_MARKET, "transfer_market",			typeof(SubScene_TransferMarket),			false));
			m_SubSceneDataDic.Add(eSUBSCENE.FRIEND, new SubSceneData(eSUBSCENE.FRIEND,					"friend",					typeof(SubScene_Friend),					false));
			m_SubSceneDataDic.Add(eSUBSCENE.PROFILE, new SubSceneData(eSUBSCENE.PROFILE,				"profile",					typeof(SubScene_Profile),					false));
			m_SubSceneDataDic.Add(eSUBSCENE.SPONSOR, new SubSceneData(eSUBSCENE.SPONSOR,				"sponsor",					typeof(SubScene_Sponsor),					false));
			m_SubSceneDataDic.Add(eSUBSCENE.MANAGEMENT, new SubSceneData(eSUBSCENE.MANAGEMENT,			"management",				typeof(SubScene_Management),				false));
			m_SubSceneDataDic.Add(eSUBSCENE.MANAGEMENT_SELECTION, new SubSceneData(eSUBSCENE.MANAGEMENT_SELECTION,		"management_selection",		typeof(SubScene_ManagementSelection),		true));
			m_SubSceneDataDic.Add(eSUBSCENE.ALLSTAR, new SubSceneData(eSUBSCENE.ALLSTAR,				"allstar",					typeof(SubScene_AllStar),					false));
			m_SubSceneDataDic.Add(eSUBSCENE.CARDMANAGE, new SubSceneData(eSUBSCENE.CARDMANAGE,			"CardManage",				typeof(SubScene_CardManage),				true));
			m_SubSceneDataDic.Add(eSUBSCENE.GACHA, new SubSceneData(eSUBSCENE.GACHA,					"Gacha",					typeof(SubScene_Gacha),						false));
			m_SubSceneDataDic.Add(eSUBSCENE.TEAM_PREVIEW, new SubSceneData(eSUBSCENE.TEAM_PREVIEW,		"team_preview",				typeof(SubScene_TeamPreview),				false));
			m_SubSceneDataDic.Add(eSUBSCENE.PACKAGE_BONUS, new SubSceneData(eSUBSCENE.PACKAGE_BONUS,	"package_bonus",			typeof(SubScene_BonusPackage),				false));
			m_SubSceneDataDic.Add(eSUBSCENE.PACKAGE_MONTHLY, new SubSceneData(eSUBSCENE.PACKAGE_MONTHLY,	"package_monthly",			typeof(SubScene_MonthlyPackage),			false));
			m_SubSceneDataDic.Add(eSUBSCENE.PACKAGE_DAILY, new SubSceneData(eSUBSCENE.PACKAGE_DAILY,	"package_daily",			typeof(SubScene_DailyPackage),				false));
			m_SubSceneDataDic.Add(eSUBSCENE.PVP, new SubSceneData(eSUBSCENE.PVP,						"pvp",						typeof(SubScene_PVP),						true));
			m_SubSceneDataDic.Add(eSUBSCENE.SPECIAL_SCHEDULE, new SubSceneData(eSUBSCENE.SPECIAL_SCHEDULE, "special_schedule",		typeof(SubScene_SpecialSchedule),			true));
			m_SubSceneDataDic.Add(eSUBSCENE.MATCHINFO, new SubSceneData(eSUBSCENE.MATCHINFO,			"matchinfo",				typeof(SubScene_MatchInfo),					true));
			m_SubSceneDataDic.Add(eSUBSCENE.PACKAGE_1YEAR, new SubSceneData(eSUBSCENE.PACKAGE_1YEAR,	"package_1year",			typeof(SubScene_1YearPackage),				false));
			m_SubSceneDataDic.Add(eSUBSCENE.PACKAGE_30DAYS, new SubSceneData(eSUBSCENE.PACKAGE_30DAYS,	"package_30days",			typeof(SubScene_30DaysPackage),				false));
			m_SubSceneDataDic.Add(eSUBSCENE.SKIN_STORE, new SubSceneData(eSUBSCENE.SKIN_STORE,			"skin_store",				typeof(SubScene_SkinStore),					false));
			m_SubSceneDataDic.Add(eSUBSCENE.CLUB, new SubSceneData(eSUBSCENE.CLUB,						"club",						typeof(SubScene_Club),						false));
			m_SubSceneDataDic.Add(eSUBSCENE.RECALL, new SubSceneData(eSUBSCENE.RECALL,					"recall",					typeof(SubScene_Recall),					false));
			m_SubSceneDataDic.Add(eSUBSCENE.MAIN_STORE, new SubSceneData(eSUBSCENE.MAIN_STORE,			"main_store",				typeof(SubScene_MainStore),					false));
			m_SubSceneDataDic.Add(eSUBSCENE.SELECT_ITEM, new SubSceneData(eSUBSCENE.SELECT_ITEM,			"select_item",				typeof(SubScene_SelectItem),				true));
			m_SubSceneDataDic.Add(eSUBSCENE.PACKAGE_BEGINNER, new SubSceneData(eSUBSCENE.PACKAGE_BEGINNER,	"package_beginner",			typeof(SubScene_BeginnerPackage),			false));
			m_SubSceneDataDic.Add(eSUBSCENE.SUIT_EQUIP_SELECTION, new SubSceneData(eSUBSCENE.SUIT_EQUIP_SELECTION, "suit_equip_selection",	typeof(SubScene_SuitEquipSelection),		true));
			m_SubSceneDataDic.Add(eSUBSCENE.PACKAGE_RELEASE, new SubSceneData(eSUBSCENE.PACKAGE_RELEASE,	"package_release",			typeof(SubScene_ReleasePackage),			false));
		}

		// Instance is published only after the table exists, so code reaching the manager through
		// it never sees an empty table.
		Instance = this;
	}

	protected void OnDestroy()
	{
		// Only the bookkeeping is cleared; loaded sub-scenes get no OnUnload call and their
		// objects are not destroyed here.
		this.m_LoadedSubSceneDic.Clear();
		this.m_SubSceneLoadDataDic.Clear();
		this.m_SubSceneLoadSubData.Clear();
		Instance = null;
	}

	/// <summary>
	/// Returns null for a kind that was never loaded or that has since been unloaded.
	/// </summary>
	public SubSceneLoadData GetSubSceneLoadData(eSUBSCENE eSubScene)
	{
		SubSceneLoadData loadData = null;
		this.m_SubSceneLoadDataDic.TryGetValue(eSubScene, out loadData);
		return loadData;
	}

	/// <summary>
	/// 서브씬 로드
	/// </summary>
	/// <param name="eSubScene">서브씬 타입</param>
	/// <param name="onLoadCompleteFunc">로드 완료시 콜백 함수</param>
	public void LoadSubScene(eSUBSCENE eSubScene, Transform parent, Action<SubScene> onLoadCompleteFunc = null, GameObject hideSceneObj = null)
	{
		// Card management needs the inventory's card list. If it is not ready yet, the whole load
		// is deferred: nothing is recorded or loaded until the card list reply arrives.
		if(eSubScene == eSUBSCENE.CARDMANAGE && !Singleton<Inventory>.Instance.IsInit)
		{
			// Replaces any callback already stored on the inventory. It re-enters this method with
			// the same four arguments, which then passes the check once IsInit is true.
			Singleton<Inventory>.Instance.OnRecvCardListFunc = () =>
			{
				LoadSubScene(eSubScene, parent, onLoadCompleteFunc, hideSceneObj);
			};
			CS_CardList sendMsg = new CS_CardList();
			NetworkManager.Instance.ReqSendMsg(sendMsg);
			return;
		}

		SubSceneLoadData loadData = null;
		// Reusing the stored instance keeps the object that GetSubSceneLoadData callers may
		// already hold, now carrying the latest parent and hide object.
		if(this.m_SubSceneLoadDataDic.TryGetValue(eSubScene, out loadData))
		{
			loadData.SetData(parent, hideSceneObj);
		}
		else
		{
			this.m_SubSceneLoadDataDic.Add(eSubScene, new SubSceneLoadData(parent, hideSceneObj));
		}

		// 로드 완료된 서브씬이면 OnLoad 호출
		SubScene subScene = null;
		// An already registered sub-scene is not loaded again; it gets OnLoad and the callback
		// synchronously, before this method returns.
		if(this.m_LoadedSubSceneDic.TryGetValue(eSubScene, out subScene))
		{
			subScene.OnLoad(hideSceneObj);
			if(onLoadCompleteFunc != null)
			{
				onLoadCompleteFunc.Invoke(subScene);
			}
			return;
		}

		SubSceneData subSceneData = this.m_SubSceneDataDic[eSubScene];
		bool isAsync = subSceneData.IsAsync;
		if(isAsync)
		{
			// The spinner stays on until OnLoadCompleteSubScene runs for this kind.
			this.IsLoadingSpinObjOn = true;
			Application.LoadLevelAdditiveAsync(subSceneData.Name);
		}
		else
		{
			Application.LoadLevelAdditive(subSceneData.Name);
		}

		// Without a callback no coroutine is started; the load still proceeds and registration
		// still happens through OnLoadCompleteSubScene.
		if(onLoadCompleteFunc != null)
		{
			StartCoroutine(CheckLoadCompleteRoutine(eSubScene, onLoadCompleteFunc));
		}
	}

	/// <summary>
	/// 서브씬 로드 완료
	/// </summary>
	/// <param name="eSubScene">로드된 서브씬 타입</param>
	/// <param name="subSceneObj">로드된 서브씬</param>
	public void OnLoadCompleteSubScene(eSUBSCENE eSubScene, SubScene subSceneObj)
	{
		// Indexer assignment overwrites any object already registered for this kind instead of
		// throwing.
		this.m_LoadedSubSceneDic[eSubScene] = subSceneObj;
		
		SubSceneData subSceneData = this.m_SubSceneDataDic[eSubScene];
		// Synchronous kinds never turned the spinner on, so they leave it untouched here.
		if(subSceneData.IsAsync)
		{
			this.IsLoadingSpinObjOn = false;
		}
	}

	/// <summary>
	/// 서브씬 추가 데이터 등록
	/// </summary>
	public void AddSubSceneSubData(eSUBSCENE eSubScene, object SubData)
	{
		// Dictionary.Add throws ArgumentException if data for this kind is still registered, so
		// consumers such as SubScene_Club remove it after reading.
		this.m_SubSceneLoadSubData.Add(eSubScene, SubData);
	}

	/// <summary>
	/// 서브씬 추가 데이터 지우기
	/// </summary>
	public void RemoveSubSceneSubData(eSUBSCENE eSubScene)
	{
		// Removing a kind with no data is a no-op.
		this.m_SubSceneLoadSubData.Remove(eSubScene);
	}

	/// <summary>
	/// 로드된 서브씬 반환
	/// </summary>
	/// <param name="eSubScene">서브씬 타입</param>
	/// <returns>로드되어있지않다면 null 반환</returns>
	public SubScene GetLoadedSubScene(eSUBSCENE eSubScene)
	{
		SubScene loadedSubScene = null;
		this.m_LoadedSubSceneDic.TryGetValue(eSubScene, out loadedSubScene);
		return loadedSubScene;
	}

	/// <summary>
	/// 서브씬 추가 데이터
	/// </summary>
	/// <param name="eSubScene">서브씬 타입</param>
	public object GetSubSceneSubData(eSUBSCENE eSubScene)
	{
		object param = null;
		this.m_SubSceneLoadSubData.TryGetValue(eSubScene, out param);
		return param;
	}

	/// <summary>
	/// 로드 완료될때까지 체크
	/// </summary>
	/// <param name="eSubScene">로드되야할 타입</param>
	/// <param name="onLoadCompleteFunc">로드 완료된 후 호출할 델리게이트</param>
	protected IEnumerator CheckLoadCompleteRoutine(eSUBSCENE eSubScene, Action<SubScene> onLoadCompleteFunc)
	{
		SubScene subScene = null;
		// The wait ends only when OnLoadCompleteSubScene has registered this kind. For example, if
		// registration happens two frames after the load, the callback fires after the second
		// yield.
		while(subScene == null)
		{
			yield return null;
			subScene = GetLoadedSubScene(eSubScene);
		}
	
		onLoadCompleteFunc(subScene);
	}

	/// <summary>
	/// 서브씬 언로드
	/// </summary>
	/// <param name="eSubScene">서브씬 타입</param>
	/// <param name="bDestory">삭제 여부.. 기본 false</param>
	public void UnloadSubScene(eSUBSCENE eSubScene, bool bDestory = false)
	{
		bDestory = true;

		SubScene subScene = null;
		// A kind that is not registered is ignored.
		if(this.m_LoadedSubSceneDic.TryGetValue(eSubScene, out subScene))
		{
			// The sub-scene's OnUnload runs first, while its object and the manager's entries
			// still exist.
			subScene.OnUnload();

			if(bDestory)
			{
				this.m_LoadedSubSceneDic.Remove(eSubScene);
				this.m_SubSceneLoadDataDic.Remove(eSubScene);
				this.m_SubSceneLoadSubData.Remove(eSubScene);
				
				// All three per-kind entries are gone before the object is destroyed, so a later
				// LoadSubScene for this kind loads the scene afresh.
				Destroy(subScene.gameObject);

				Resources.UnloadUnusedAssets();
			}
		}
	}
}
