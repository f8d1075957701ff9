/*
 * Keeps the patch file list keyed by file name and turns entries into download URLs.
 * AddResourceDownLoadComponent looks a name up, attaches ResourceDownFailComponent to the object
 * when it is unknown, and otherwise attaches a ResourceDownLoadComponent set up with the URL and
 * callback. The stored hash is read back by the asset loader to check loaded bytes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//-----------------------------------
// リソースのダウンロードを管する
//-----------------------------------
public class ResourceDownLoadManager : Singleton<ResourceDownLoadManager>
{
	public Dictionary< string, PatchFile > dicPatchFileList = new Dictionary< string, PatchFile >();

	public void Initialize()
	{
	}

	public void AddPatchFileInfo(PatchFile PatchFileInfo)
	{
		// Dictionary.Add throws on a file name that is already listed.
		dicPatchFileList.Add(PatchFileInfo.FileName, PatchFileInfo);
	}

	//--------------------------------------------
	// ゲームオブジェクトにダウンロードコンポーネントをつける
	//--------------------------------------------
	public void AddResourceDownLoadComponent(GameObject AttachObject, string filename, Action EndDownLoad, bool bCompleteDestoryObject = false)
	{
		PatchFile PatchFileInfo = null;
		dicPatchFileList.TryGetValue( filename, out PatchFileInfo );

		if(PatchFileInfo == null) {
			// The fail component destroys AttachObject on its Start, and EndDownLoad is never
			// called.
			AttachObject.AddComponent("ResourceDownFailComponent");
			return;
		}

		string DownLoadURL = GetResourceDownLoadURL( PatchFileInfo );

		ResourceDownLoadComponent ResDownCompo = (ResourceDownLoadComponent)AttachObject.AddComponent("ResourceDownLoadComponent");
		ResDownCompo.SetComponent(DownLoadURL, PatchFileInfo, EndDownLoad, bCompleteDestoryObject);
	}

	//--------------------------------------------
	// ゲームオブジェクトにダウンロードコンポーネントをつける
	//--------------------------------------------
	public void AddResourceDownLoadComponent(GameObject AttachObject, string filename, Action<string> EndDownLoadFileName, bool bCompleteDestoryObject = false)
	{
		PatchFile PatchFileInfo = null;
		dicPatchFileList.TryGetValue( filename, out PatchFileInfo );

		if(PatchFileInfo == null) {
			AttachObject.AddComponent("ResourceDownFailComponent");
			return;
		}

		string DownLoadURL = GetResourceDownLoadURL( PatchFileInfo );

		ResourceDownLoadComponent ResDownCompo = (ResourceDownLoadComponent)AttachObject.AddComponent("ResourceDownLoadComponent");
		ResDownCompo.SetComponent(DownLoadURL, PatchFileInfo, EndDownLoadFileName, bCompleteDestoryObject);
	}

	//--------------------------------------------
	// ダウンロード先のURL取得
	//--------------------------------------------
	public string GetResourceDownLoadURL( PatchFile PatchFileInfo )
	{
		// With no version and no path, a fixed Censor folder URL is built from the file name
		// alone.
		if ( string.IsNullOrEmpty( PatchFileInfo.Version ) && string.IsNullOrEmpty( PatchFileInfo.Path  ) ) return string.Format( "{0}{1}{2}/{3}.scab", UpdatePatchManager.ConnectUpdateURL, "/Android" , "/Censor", PatchFileInfo.FileName );
		// Once either field is set, Version must parse as a float; it is formatted back as a
		// number, so e.g. "2.0" becomes ver2.
		float fVersion = float.Parse( PatchFileInfo.Version, System.Globalization.CultureInfo.InvariantCulture );
        string DownLoadURL = string.Format( "{0}{1}{2}/ver{3}/{4}/{5}.scab", UpdatePatchManager.ConnectUpdateURL, "/Android", "/JP", fVersion, PatchFileInfo.Path, PatchFileInfo.FileName );
        return DownLoadURL;
	}

	//--------------------------------------------
	//	パッチファイルかどうか調べる
	//--------------------------------------------
	public bool IsPatchFile(string filename)
	{
		return dicPatchFileList.ContainsKey(filename);
	}

	//--------------------------------------------
	//	ファイルのハッシュ値を取得
	//--------------------------------------------
	public string GetFileHashValue(string filename)
	{
		PatchFile PatchInfo = null;
		if(dicPatchFileList.TryGetValue(filename, out PatchInfo))
		{
			return PatchInfo.HashValue;
		}
		// An empty result means no hash is known, which the asset loader treats as a reason to
		// skip its check.
		return string.Empty;
	}
	
}
