/*
 * Downloads one patch file from a URL in a coroutine, saves the bytes under the patch file's name
 * and then calls whichever completion callback was given. SetComponent must be called before Start
 * runs, because Start begins the download from the stored fields. The object survives scene loads,
 * and at the end either it or just this component is destroyed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResourceDownLoadComponent : MonoBehaviour
{
	[SerializeField]
	private string	m_DownLoadURL;

	[SerializeField]
	private PatchFile	m_PatchFileInfo;

	private Action	m_CompleteDownLoad;
	private Action<string>	m_CompleteDownLoadFileName;
	
	private bool	m_bCompleteDestoryObject = false;		//	完了後にオブジェクトを削除
	
	void Awake()
	{
		DontDestroyOnLoad(gameObject);	
	}
	
	void Start()
	{
		StartCoroutine(DownLoadCoroutine());
	}
	
	public void SetComponent(string DownLoadURL, PatchFile PatchFileInfo, Action ActComplete, bool _CompleteDestoryObject)
	{
		m_DownLoadURL	= DownLoadURL;
		m_PatchFileInfo	= PatchFileInfo;
		m_CompleteDownLoad = ActComplete;
		m_bCompleteDestoryObject = _CompleteDestoryObject;
	}
	
	public void SetComponent(string DownLoadURL, PatchFile PatchFileInfo, Action<string> ActCompleteFileName, bool _CompleteDestoryObject)
	{
		m_DownLoadURL	= DownLoadURL;
		m_PatchFileInfo	= PatchFileInfo;
		m_CompleteDownLoadFileName = ActCompleteFileName;
		m_bCompleteDestoryObject = _CompleteDestoryObject;
	}
	
	private IEnumerator DownLoadCoroutine()
	{
		using (var Asset = new WWW(m_DownLoadURL))
		{
			yield return Asset;
			// On error only the log is written; neither callback runs, so a waiting caller gets no
			// notice.
			if (Asset.error != null)
			{
				Debug.Log(Asset.error);
				Debug.Log(m_PatchFileInfo.FileName);
			}
			else
			{
				NGUITools.Save(m_PatchFileInfo.FileName, Asset.bytes );
				if(m_CompleteDownLoad != null) m_CompleteDownLoad();
				if(m_CompleteDownLoadFileName != null) m_CompleteDownLoadFileName(m_PatchFileInfo.FileName);
			}
			Asset.Dispose();
		}
		yield return null;
		if(m_bCompleteDestoryObject)
		{
			Destroy(gameObject);
		}
		else
		{
			Destroy(this);
		}
	}
}
