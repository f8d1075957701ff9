/*
 * Loads an asset bundle by name for a UITexture or an AudioClip target: bytes come from
 * AssetBundleManager, and when they are missing or a texture bundle's MD5 differs from the patch
 * list hash, the file is downloaded and the load restarts. A loaded bundle is cached under the
 * hash code of its name if not already cached. CreateLoadCompo must be called before Start, which
 * begins the load. Cleanup is deferred through m_bDestroy to FixedUpdate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResourceLoadAssetCompo : MonoBehaviour
{
	private Transform	m_transform;
	
	public Type		m_Type;
	public string	m_LoadName;
	private bool	m_bDestroy	= false;
	
	private AudioSource	m_AudioSource;
	private bool	m_bOneShot = true;
	
	public eASSETSHADER	m_eColor;
	
	private Action<string, AudioClip>	m_EndActionLoadComplete;
	
	void Start()
	{
		m_bDestroy = false;
		StartCoroutine(AssetLoadCoroutine());
	}
	
	void FixedUpdate()
	{
		if(m_bDestroy)
		{
			m_bDestroy = false;
			// Destroy is deferred to the end of the frame, so m_transform can still be read after
			// Destroy(this); the whole object goes only when it has no UITexture.
			if (m_Type.Equals(typeof(UITexture))) 
			{
				Destroy(this);
				UITexture tempTexture = m_transform.GetComponent<UITexture>();
				if(tempTexture == null)
				{
					Destroy( gameObject );	// 設定されていない
				}
			} 
			else if (m_Type.Equals(typeof(AudioClip))) 
			{
				Destroy(this);
				Destroy( gameObject );
			}
		}
	}

	public void CreateLoadCompo(Type type, string FileName, eASSETSHADER eColor)
	{
		m_transform	= transform;
		m_Type		= type;
		m_LoadName	= FileName;
		
		m_eColor	= eColor;
	}

	public void SetAudioSource(AudioSource AudioSrc, bool OneShot)
	{
		m_AudioSource	= AudioSrc;
		m_bOneShot	= OneShot;
	}

	public void SetAudioclipLoadCompleteAction(Action<string, AudioClip> endAction)
	{
		m_EndActionLoadComplete = endAction;
	}
	

	IEnumerator AssetLoadCoroutine()
	{
		byte[] AssetBytes = SingletonBehaviour<AssetBundleManager>.Instance.GetAssetBundleBytes(m_LoadName);

		if (AssetBytes == null)
		{
			Singleton<ResourceDownLoadManager>.Instance.AddResourceDownLoadComponent(gameObject,m_LoadName, EndResourceDownLoad);

			yield break;
		}
		AssetBundleCreateRequest CreateAsset = AssetBundle.CreateFromMemory(AssetBytes);
		// Polls each frame until the asynchronous bundle creation finishes.
		while (CreateAsset.isDone == false)
		{
			yield return null;
		}
		
		if (CreateAsset.assetBundle == null) 
		{
			// AssetBundleが読み込みに失敗したとき
			Destroy(gameObject);		// オブジェクト削除する
			yield break;
		}
		else
		{
			if (m_Type.Equals(typeof(UITexture))) 
			{
				// ハッシュ値を比較する
				string strHashValue = Util.GetMD5Value(AssetBytes);
				string strResourceHash = Singleton<ResourceDownLoadManager>.Instance.GetFileHashValue(m_LoadName);

				// An empty stored hash skips the check; on a mismatch the bundle and its loaded
				// objects are unloaded before downloading again.
				if(string.IsNullOrEmpty(strResourceHash) == false && strResourceHash != strHashValue)
				{
					CreateAsset.assetBundle.Unload(true);
					CreateAsset = null;
					
					// ファイル名で検索して,Null だったらファイルを削除して再ダウンロードする
					Singleton<ResourceDownLoadManager>.Instance.AddResourceDownLoadComponent(gameObject, m_LoadName, EndResourceDownLoad);
					// ダウンロード開始
					
					yield break;
				}
			}
			
			int nKey = m_LoadName.GetHashCode();
			if( SingletonBehaviour<AssetBundleManager>.Instance.GetAssetBundle(nKey) == null )
			{
				// キャッシュしていないので、新規でキャッシュに入れる
				SingletonBehaviour<AssetBundleManager>.Instance.AddBundle(nKey, m_LoadName, CreateAsset.assetBundle, null);
			}
			
			// ロードの構築
			SingletonBehaviour<AssetBundleManager>.Instance.RemoveCreatingAssetBundle(m_LoadName, m_eColor);
			ExecuteLoadAsset(CreateAsset.assetBundle);
		}
	}
	
	private void ExecuteLoadAsset(AssetBundle assetbundle)
	{
		if (m_Type.Equals(typeof(UITexture))) 
		{
			m_bDestroy = true;
		} 
		else if (m_Type.Equals(typeof(AudioClip))) 
		{
			if(m_EndActionLoadComplete != null)
			{
				// With a callback the clip goes to it; otherwise the bundle is played through
				// CSoundManager on the stored AudioSource.
				m_EndActionLoadComplete(m_LoadName, (AudioClip)assetbundle.mainAsset);
			}
			else
			{
				CSoundManager.Instance.PlaySoundAssetBundle(m_AudioSource, assetbundle, m_bOneShot);
			}
			m_bDestroy = true;
		}
	}

	void EndResourceDownLoad()
	{
		// Called by the download component after a successful save, so the load starts over from
		// the new bytes.
		StartCoroutine(AssetLoadCoroutine());
	}

}
