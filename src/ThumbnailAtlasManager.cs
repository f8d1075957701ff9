/*
 * Loads UI atlases from asset-bundle bytes and returns them through getters: numbered season
 * thumbnail atlases, three single icon atlases and a loading-guide atlas, plus a battle atlas that
 * callers pass in. Each loader builds the bundle from memory and compares an MD5 of the bytes with
 * the hash ResourceDownLoadManager reports. On a mismatch it unloads the bundle and queues a new
 * download, and the download's completion callback restarts the same loader. A file with no local
 * bytes is downloaded first, and the loader runs once the bytes arrive. Atlas getters can return
 * null until their load finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ThumbnailAtlasManager : SingletonBehaviour<ThumbnailAtlasManager> {

	/// <summary>
	/// Thumbnail atlases are kept sorted by name. The dictionary maps each file name to its atlas
	/// for season lookup, and the bundle list lets DestroyThumbnailAtlas unload them.
	/// </summary>
	private List<UIAtlas> m_ThumbnailAtlasList = new List<UIAtlas>();
	private List<AssetBundle> m_ThumbnailAtlasAssetBundles = new List<AssetBundle>();
	private Dictionary<string, UIAtlas> m_ThumbnailAtlasByFile = new Dictionary<string, UIAtlas>();

	public bool IsLoaded { get; private set; }
	public bool IsReloaded { get; private set; }

	/// <summary>
	/// IsLoaded turns true only at the end of LoadAtlasRoutine.
	/// </summary>
	public void StartLoadAtlas()
	{
		if(!IsLoaded)
			StartCoroutine(LoadAtlasRoutine());
	}

	private IEnumerator LoadAtlasRoutine()
	{
		// Thumbnails are awaited first. Each icon below is awaited only when its bytes are already
		// stored; otherwise a download is queued and the routine moves on without waiting.
		yield return StartCoroutine(LoadAllThumbnailRoutine());

		// load boss icon
		string BossIconName = "BossIcon";
		if(SingletonBehaviour<AssetBundleManager>.Instance.HasAssetBundleBytes(BossIconName))
		{
			yield return StartCoroutine(LoadBossIcon(BossIconName));
		}
		else
		{
			// The download component sits on its own GameObject kept across scene loads, and
			// EndBossIcon runs LoadBossIcon when the download completes.
			GameObject DownLoadObject = new GameObject(string.Format("DownLoadObject{0}", BossIconName));
			DontDestroyOnLoad(DownLoadObject);
			Singleton<ResourceDownLoadManager>.Instance.AddResourceDownLoadComponent(DownLoadObject, BossIconName, EndBossIcon, true);
		}
		
		// load skill icon
		string SkillIconName = "SkillIcon";
		if(SingletonBehaviour<AssetBundleManager>.Instance.HasAssetBundleBytes(SkillIconName))
		{
			yield return StartCoroutine(LoadSkillIcon(SkillIconName));
		}
		else
		{
			GameObject DownLoadObject = new GameObject(string.Format("DownLoadObject{0}", SkillIconName));
			DontDestroyOnLoad(DownLoadObject);
			Singleton<ResourceDownLoadManager>.Instance.AddResourceDownLoadComponent(DownLoadObject, SkillIconName, EndSkillIcon, true);
		}

		// Event Box Icon (이벤트 상자 관련 Atlas 파일)
		string EventBoxIconName = "EventBoxIcon";
		if(SingletonBehaviour<AssetBundleManager>.Instance.HasAssetBundleBytes(EventBoxIconName))
		{
			yield return StartCoroutine(LoadEventBoxIcon(EventBoxIconName));
		}
		else
		{
			GameObject DownLoadObject = new GameObject(string.Format("DownLoadObject{0}", EventBoxIconName));
			DontDestroyOnLoad(DownLoadObject);
			Singleton<ResourceDownLoadManager>.Instance.AddResourceDownLoadComponent(DownLoadObject, EventBoxIconName, EndEventBoxIcon, true);
		}


		// This is set once the local loads finish, even if downloads are still pending, so the
		// icon getters can still return null after IsLoaded is true.
		IsLoaded = true;
	}

	private IEnumerator LoadAllThumbnailRoutine()
	{
		m_ThumbnailAtlasList.Clear();
		m_ThumbnailAtlasByFile.Clear();
		int idx = 1;
		// Checks jp_ThumbnailSeason1, 2 and onward in order. A file stored locally is loaded and
		// awaited. A missing file that ResourceDownLoadManager calls a patch file is queued for
		// download and skipped. The first file that is neither ends the scan. For example, with
		// seasons 1 and 2 stored and 3 a patch file, 1 and 2 load, 3 downloads, and the scan stops
		// at 4 unless 4 is also a patch file.
		while (true)
		{
			string FileName = string.Format("jp_ThumbnailSeason{0}", idx);
			if(!SingletonBehaviour<AssetBundleManager>.Instance.HasAssetBundleBytes(FileName))
			{
				if(Singleton<ResourceDownLoadManager>.Instance.IsPatchFile(FileName))
				{
					GameObject DownLoadObject = new GameObject(string.Format("DownLoadObject{0}", FileName));
					DontDestroyOnLoad(DownLoadObject);
					Singleton<ResourceDownLoadManager>.Instance.AddResourceDownLoadComponent(DownLoadObject, FileName, EndThumbnailDownLoad, true);
					idx++;
					continue;
				}
				break;
			}
			yield return StartCoroutine(LoadThumbnail(FileName));
			idx++;
		}
	}

	private IEnumerator LoadThumbnail(string filename)
	{
		byte[] bytes = SingletonBehaviour<AssetBundleManager>.Instance.GetAssetBundleBytes(filename);
		AssetBundleCreateRequest assetReq = AssetBundle.CreateFromMemory(bytes);
		while(!assetReq.isDone) yield return null;
		if(assetReq.assetBundle == null) yield break;

		// The bundle is recorded right after it is created, so DestroyThumbnailAtlas can unload it
		// even when it has no main asset.
		m_ThumbnailAtlasAssetBundles.Add(assetReq.assetBundle);
		Object obj = assetReq.assetBundle.mainAsset;
		if(obj == null) yield break;

		string strHashValue = Util.GetMD5Value(bytes);
		string strResourceHash = Singleton<ResourceDownLoadManager>.Instance.GetFileHashValue(filename);
		// A missing or empty expected hash skips the check, and only a known, different hash
		// triggers a new download. The bundle is removed and unloaded first so the next load can
		// create it again.
		if(!string.IsNullOrEmpty(strResourceHash) && strResourceHash != strHashValue)
		{
			m_ThumbnailAtlasAssetBundles.Remove(assetReq.assetBundle);
			assetReq.assetBundle.Unload(true);
			assetReq = null;

			GameObject DownLoadObject = new GameObject(string.Format("DownLoadObject{0}", filename));
			DontDestroyOnLoad(DownLoadObject);
			Singleton<ResourceDownLoadManager>.Instance.AddResourceDownLoadComponent(DownLoadObject, filename, EndThumbnailDownLoad, true);
			yield break;
		}

		UIAtlas atlas = ((GameObject)obj).GetComponent<UIAtlas>();
		atlas.spriteMaterial.shader = Shader.Find("Custom/Combine RGB and Alpha");
		m_ThumbnailAtlasList.Add(atlas);
		// Assigning by indexer rather than Add means that loading the same file again after a
		// download replaces its entry instead of throwing.
		m_ThumbnailAtlasByFile[filename] = atlas;
		// The list is sorted again after each insert because downloads can finish in any order.
		m_ThumbnailAtlasList.Sort(SortByName);

	}

	/// <summary>
	/// This download callback reruns the whole load, including the hash check, so a file that still
	/// mismatches queues another download.
	/// </summary>
	private void EndThumbnailDownLoad(string filename)
	{
		StartCoroutine(LoadThumbnail(filename));
	}

	private IEnumerator LoadBossIcon(string filename)
	{
		byte[] bytes = SingletonBehaviour<AssetBundleManager>.Instance.GetAssetBundleBytes(filename);
		AssetBundleCreateRequest assetReq = AssetBundle.CreateFromMemory(bytes);		
		while(!assetReq.isDone) yield return null;
		if(assetReq.assetBundle == null) yield break;

		string strHashValue = Util.GetMD5Value(bytes);
		string strResourceHash = Singleton<ResourceDownLoadManager>.Instance.GetFileHashValue(filename);
		if(!string.IsNullOrEmpty(strResourceHash) && strResourceHash != strHashValue)
		{
			assetReq.assetBundle.Unload(true);
			assetReq = null;

			GameObject DownLoadObject = new GameObject(string.Format("DownLoadObject{0}", filename));
			DontDestroyOnLoad(DownLoadObject);
			Singleton<ResourceDownLoadManager>.Instance.AddResourceDownLoadComponent(DownLoadObject, filename, EndBossIcon, true);
			yield break;
		}

		// Unlike the thumbnail loader, the hash is checked before the main asset is read, and the
		// bundle is not kept for later unloading.
		Object obj = assetReq.assetBundle.mainAsset;
		if(obj != null)
		{
			UIAtlas atlas = ((GameObject)obj).GetComponent<UIAtlas>();
			atlas.spriteMaterial.shader = Shader.Find("Custom/Combine RGB and Alpha");
			m_BossIconAtlas = atlas;
		}
		yield return null;
	}

	private void EndBossIcon(string filename)
	{
		StartCoroutine(LoadBossIcon(filename));
	}

	UIAtlas m_BossIconAtlas = null;
	/// <summary>
	/// Null until LoadBossIcon finishes with a main asset.
	/// </summary>
	public UIAtlas GetBossIconAtlas()
	{
		return m_BossIconAtlas;
	}

	private IEnumerator LoadSkillIcon(string filename)
	{
		byte[] bytes = SingletonBehaviour<AssetBundleManager>.Instance.GetAssetBundleBytes(filename);
		AssetBundleCreateRequest assetReq = AssetBundle.CreateFromMemory(bytes);
		while(!assetReq.isDone) yield return null;
		if(assetReq.assetBundle == null) yield break;

		string strHashValue = Util.GetMD5Value(bytes);
		string strResourceHash = Singleton<ResourceDownLoadManager>.Instance.GetFileHashValue(filename);
		if(!string.IsNullOrEmpty(strResourceHash) && strResourceHash != strHashValue)
		{
			assetReq.assetBundle.Unload(true);
			assetReq = null;
			
			GameObject DownLoadObject = new GameObject(string.Format("DownLoadObject{0}", filename));
			DontDestroyOnLoad(DownLoadObject);
			Singleton<ResourceDownLoadManager>.Instance.AddResourceDownLoadComponent(DownLoadObject, filename, EndSkillIcon, true);
			yield break;
		}

		Object obj = assetReq.assetBundle.mainAsset;
		if(obj != null)
		{
			UIAtlas atlas = ((GameObject)obj).GetComponent<UIAtlas>();
			atlas.spriteMaterial.shader = Shader.Find("Custom/Combine RGB and Alpha");
			m_SkillIconAtlas = atlas;
		}
		yield return null;
	}

	private void EndSkillIcon(string filename)
	{
		StartCoroutine(LoadSkillIcon(filename));
	}

	UIAtlas m_SkillIconAtlas = null;
	/// <summary>
	/// Null until LoadSkillIcon finishes with a main asset.
	/// </summary>
	public UIAtlas GetSkillIconAtlas()
	{
		return m_SkillIconAtlas;
	}
	
	private IEnumerator LoadEventBoxIcon(string filename)
	{
		byte[] bytes = SingletonBehaviour<AssetBundleManager>.Instance.GetAssetBundleBytes(filename);
		AssetBundleCreateRequest assetReq = AssetBundle.CreateFromMemory(bytes);		
		while(!assetReq.isDone) yield return null;
		if(assetReq.assetBundle == null) yield break;
		
		string strHashValue = Util.GetMD5Value(bytes);
		string strResourceHash = Singleton<ResourceDownLoadManager>.Instance.GetFileHashValue(filename);
		if(!string.IsNullOrEmpty(strResourceHash) && strResourceHash != strHashValue)
		{
			assetReq.assetBundle.Unload(true);
			assetReq = null;
			
			GameObject DownLoadObject = new GameObject(string.Format("DownLoadObject{0}", filename));
			DontDestroyOnLoad(DownLoadObject);
			Singleton<ResourceDownLoadManager>.Instance.AddResourceDownLoadComponent(DownLoadObject, filename, EndEventBoxIcon, true);
			yield break;
		}

		Object obj = assetReq.assetBundle.mainAsset;
		if(obj != null)
		{
			UIAtlas atlas = ((GameObject)obj).GetComponent<UIAtlas>();
			atlas.spriteMaterial.shader = Shader.Find("Custom/Combine RGB and Alpha");
			m_EventBoxIconAtlas = atlas;
		}
		yield return null;
	}
	
	private void EndEventBoxIcon(string filename)
	{
		StartCoroutine(LoadEventBoxIcon(filename));
	}
	
	UIAtlas m_EventBoxIconAtlas = null;
	/// <summary>
	/// Null until LoadEventBoxIcon finishes with a main asset.
	/// </summary>
	public UIAtlas GetEventBoxIconAtlas()
	{
		return m_EventBoxIconAtlas;
	}

	public UIAtlas GetThumbnailAtlas(int season)
	{
		// season is 1-based and matches the file number: season 3 reads jp_ThumbnailSeason3, and
		// null is returned while that atlas is not loaded.
		UIAtlas atlas;
		return m_ThumbnailAtlasByFile.TryGetValue(string.Format("jp_ThumbnailSeason{0}", season), out atlas) ? atlas : null;
	}

	UIAtlas m_BattleAtlas = null;

	public UIAtlas GetBattleAtlas()
	{
		return m_BattleAtlas;
	}

	public void SetBattleAtlas(UIAtlas atlas)
	{
		// Setting a new battle atlas destroys the old one first.
		if(m_BattleAtlas != null) 
		{
			DestroyBattleAtlas();
		}

		m_BattleAtlas = atlas;
		// Parents the atlas under this manager's transform.
		atlas.transform.parent = transform;
	}

	public void DestroyBattleAtlas()
	{
		if(m_BattleAtlas != null) 
		{
			GameObject gameObject = m_BattleAtlas.gameObject;
			// The material's texture and the atlas's material reference are cleared before the
			// component and its GameObject are destroyed.
			m_BattleAtlas.spriteMaterial.mainTexture = null;
			m_BattleAtlas.spriteMaterial = null;
			Destroy(m_BattleAtlas);
			Destroy(gameObject);

			m_BattleAtlas = null;
		}
	}

	public void DestroyThumbnailAtlas()
	{
		foreach (AssetBundle atlasAssetBundle in m_ThumbnailAtlasAssetBundles)
		{
			atlasAssetBundle.Unload(true);
		}
		
		m_ThumbnailAtlasAssetBundles.Clear();
		m_ThumbnailAtlasList.Clear();
		m_ThumbnailAtlasByFile.Clear();
	}

	public void ReloadThumbnailAtlas()
	{
		// Reloads only after the first load has finished and DestroyThumbnailAtlas has emptied
		// both lists. In any other state IsReloaded is set to true at once, so a caller polling it
		// sees completion immediately.
		if(IsLoaded && m_ThumbnailAtlasAssetBundles.Count == 0 && m_ThumbnailAtlasList.Count == 0)
		{
			IsReloaded = false;
			StartCoroutine(ReloadThumbnailRoutine());
		}
		else IsReloaded = true;
	}

	private IEnumerator ReloadThumbnailRoutine()
	{
		yield return StartCoroutine(LoadAllThumbnailRoutine());

		IsReloaded = true;
	}

	private int SortByName(UIAtlas A, UIAtlas B)
	{
		// Compares atlas object names with string.CompareTo, so when names end in numbers, one
		// ending in 10 sorts before one ending in 2.
		return A.name.CompareTo(B.name);
	}

	AssetBundle m_LoadingGuideAtlasAssetBundle;
	UIAtlas m_LoadingGuideAtlas;

	public void DestroyLoadingGuideAtlas()
	{
		// Unloads the bundle together with its loaded objects; the bundle field itself keeps its
		// reference.
		if(m_LoadingGuideAtlasAssetBundle != null) 
		{
			m_LoadingGuideAtlasAssetBundle.Unload(true);
		}
		m_LoadingGuideAtlas = null;
	}

	public void LoadLoadingGuideAtlas(int num, bool bLoc = false)
	{
		string filename = string.Format("LoadingGuideAtlas{0}", num);
		
		if(m_LoadingGuideAtlas != null)
		{
			// The check compares the file name with the atlas object's name, so a repeated request
			// is skipped only when the asset carries its file's name.
			if(filename == m_LoadingGuideAtlas.name) return;
			DestroyLoadingGuideAtlas();
		}

		if(SingletonBehaviour<AssetBundleManager>.Instance.HasAssetBundleBytes(filename))
		{
			StartCoroutine(LoadLoadingGuideAtlasRoutine(filename));
		}
		else
		{
			GameObject DownLoadObject = new GameObject(string.Format("DownLoadObject{0}", filename));
			DontDestroyOnLoad(DownLoadObject);
			Singleton<ResourceDownLoadManager>.Instance.AddResourceDownLoadComponent(DownLoadObject, filename, OnEndDownloadLoadingGuideAtlas, true);
		}
	}

	private void OnEndDownloadLoadingGuideAtlas(string filename)
	{
		StartCoroutine(LoadLoadingGuideAtlasRoutine(filename));
	}

	private IEnumerator LoadLoadingGuideAtlasRoutine(string filename)
	{
		byte[] bytes = SingletonBehaviour<AssetBundleManager>.Instance.GetAssetBundleBytes(filename);
		AssetBundleCreateRequest assetReq = AssetBundle.CreateFromMemory(bytes);
		while(!assetReq.isDone) yield return null;
		if(assetReq.assetBundle == null) yield break;
		
		// Stored before the hash check so that DestroyLoadingGuideAtlas can unload it, and cleared
		// again on a mismatch.
		m_LoadingGuideAtlasAssetBundle = assetReq.assetBundle;
		Object obj = assetReq.assetBundle.mainAsset;
		if(obj == null) yield break;

		string strHashValue = Util.GetMD5Value(bytes);
		string strResourceHash = Singleton<ResourceDownLoadManager>.Instance.GetFileHashValue(filename);
		if(!string.IsNullOrEmpty(strResourceHash) && strResourceHash != strHashValue)
		{
			m_LoadingGuideAtlasAssetBundle = null;
			assetReq.assetBundle.Unload(true);
			assetReq = null;
			
			GameObject DownLoadObject = new GameObject(string.Format("DownLoadObject{0}", filename));
			DontDestroyOnLoad(DownLoadObject);
			Singleton<ResourceDownLoadManager>.Instance.AddResourceDownLoadComponent(DownLoadObject, filename, OnEndDownloadLoadingGuideAtlas, true);
			yield break;
		}
		
		UIAtlas atlas = ((GameObject)obj).GetComponent<UIAtlas>();
		atlas.spriteMaterial.shader = Shader.Find("Custom/Combine RGB and Alpha");
		// Set only after the hash check passes, so GetLoadingGuideAtlas returns null while loading
		// or downloading.
		m_LoadingGuideAtlas = atlas;
	}

	public UIAtlas GetLoadingGuideAtlas()
	{
		return m_LoadingGuideAtlas;
	}
}
