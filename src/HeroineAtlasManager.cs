using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Loads the heroine atlases (bundles HeroineAtlas1, 2, ...) at login, as ThumbnailAtlasManager does
/// the thumbnails: a bundle neither stored nor in the patch list ends the run, one in the patch
/// list but not stored is downloaded and loaded when it arrives, and one failing its hash check is
/// downloaded again.
/// </summary>
public class HeroineAtlasManager : SingletonBehaviour<HeroineAtlasManager>
{
	private List<UIAtlas> m_AtlasList = new List<UIAtlas>();
	private List<AssetBundle> m_AssetBundleList = new List<AssetBundle>();

	private bool m_IsStarted = false;

	public void StartLoadAtlas()
	{
		if (m_IsStarted) return;
		m_IsStarted = true;
		StartCoroutine(LoadAtlasRoutine());
	}

	private IEnumerator LoadAtlasRoutine()
	{
		for (int idx = 1; ; idx++)
		{
			string fileName = string.Format("HeroineAtlas{0}", idx);
			if (SingletonBehaviour<AssetBundleManager>.Instance.HasAssetBundleBytes(fileName))
			{
				yield return StartCoroutine(LoadAtlas(fileName));
			}
			else if (Singleton<ResourceDownLoadManager>.Instance.IsPatchFile(fileName))
			{
				DownLoad(fileName);
			}
			else
			{
				break;
			}
		}
	}

	private void DownLoad(string fileName)
	{
		GameObject downLoadObject = new GameObject(string.Format("DownLoadObject{0}", fileName));
		DontDestroyOnLoad(downLoadObject);
		Singleton<ResourceDownLoadManager>.Instance.AddResourceDownLoadComponent(downLoadObject, fileName, EndDownLoad, true);
	}

	private void EndDownLoad(string fileName)
	{
		StartCoroutine(LoadAtlas(fileName));
	}

	private IEnumerator LoadAtlas(string fileName)
	{
		byte[] bytes = SingletonBehaviour<AssetBundleManager>.Instance.GetAssetBundleBytes(fileName);
		AssetBundleCreateRequest assetReq = AssetBundle.CreateFromMemory(bytes);
		while (!assetReq.isDone) yield return null;
		if (assetReq.assetBundle == null) yield break;

		string strResourceHash = Singleton<ResourceDownLoadManager>.Instance.GetFileHashValue(fileName);
		if (!string.IsNullOrEmpty(strResourceHash) && strResourceHash != Util.GetMD5Value(bytes))
		{
			assetReq.assetBundle.Unload(true);
			DownLoad(fileName);
			yield break;
		}

		m_AssetBundleList.Add(assetReq.assetBundle);
		Object mainAsset = assetReq.assetBundle.mainAsset;
		if (mainAsset != null)
		{
			UIAtlas atlas = ((GameObject)mainAsset).GetComponent<UIAtlas>();
			atlas.spriteMaterial.shader = Shader.Find("Custom/Combine RGB and Alpha");
			m_AtlasList.Add(atlas);
		}
	}
}
