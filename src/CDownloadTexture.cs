/*
 * Downloads a card's high-resolution texture, which is packaged as an asset bundle, and puts it on
 * the required UITexture through a new material. Success or failure is reported through the
 * callbacks. SetDownLoad builds the URL and starts the coroutine. On failure the component
 * destroys itself, and OnDestroy unloads the bundle together with the assets loaded from it.
 */
using System;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(UITexture))]
public class CDownloadTexture : MonoBehaviour
{
	private const string UpdateURL = "https://cdn.example/assets";
	private const string DeviceURL = "/Android/HighTextures";
	
	public string FileName;
	
	private string m_URL;
	private Material m_Mat;
	private Texture2D m_Tex;
	private Action m_ActDownLoad;
	private Action m_ActException;
	
	private AssetBundleCreateRequest CreateAsset;

	public void SetDownLoad( string filename, Action EndActionDownload, Action ActionException )
	{
		// The ID is the numeric text before "_CS", so "1203_CS..." gives 1203; Substring and
		// Int32.Parse throw when the marker is absent or the prefix is not a number.
		int nIndex = filename.IndexOf( "_CS" );
		int n_ID = Int32.Parse( filename.Substring( 0, nIndex ) );
		
		// The character's season selects the folder, giving a path of base, folder, season, "/",
		// filename and ".scab".
		int nSeason = SingletonBehaviour<DBManager>.Instance.GetHighTextureSeason( n_ID );
		
		m_URL = UpdateURL + "/Android/HighTexturesJP/" + nSeason + "/"
			+ filename + ".scab";

		m_ActDownLoad = EndActionDownload;
		m_ActException = ActionException;
		FileName = filename;
		
		StartCoroutine( StartDownload() );
	}
	
	private IEnumerator StartDownload()
	{
		using( var www = new WWW( m_URL ))
		{
			yield return www;
			
			// On a network error only the exception callback runs, and then the component removes
			// itself.
			if( www.error != null )
			{
				if( m_ActException != null )
				{
					m_ActException();
				}
				Debug.Log( www.error );
				www.Dispose();
				DestroyImmediate( this );
				
				yield break;
			}
			
			// The bytes are turned into a bundle asynchronously, and the loop waits one frame at a
			// time until that finishes.
			CreateAsset = AssetBundle.CreateFromMemory( www.bytes );
			
			while( !CreateAsset.isDone )
			{
				yield return null;
			}

			if( CreateAsset.assetBundle == null )
			{
				if( m_ActException != null )
				{
					m_ActException();
				}
				DestroyImmediate( this );
				Debug.Log( "m_ActException" );
				yield break;
			}
			
			m_Tex = CreateAsset.assetBundle.mainAsset as Texture2D;
			m_Tex.filterMode = FilterMode.Trilinear;
			
			if( m_Tex != null )
			{
				var TexCompo = GetComponent<UITexture>();
				// A new material is always made, either from the named shader or as a copy of the
				// widget's own material, so assigning the texture leaves the original material
				// untouched.
				if( TexCompo.material == null )
				{
					m_Mat = new Material( Shader.Find("Unlit/Transparent Colored") );
				}
				else
				{
					m_Mat = new Material( TexCompo.material );
				}

				TexCompo.material = m_Mat;
				m_Mat.mainTexture = m_Tex;
				

				if( m_ActDownLoad != null )
				{
					m_ActDownLoad();
				}
				Debug.Log( "Complete m_ActDownLoad" );
			}

			www.Dispose();
		}
	}
	
	private void OnDestroy()
	{
		// Unload(true) also destroys the assets loaded from the bundle, including the texture, so
		// the widget loses its image when this component goes away.
		if( CreateAsset != null && CreateAsset.assetBundle != null)
		{
			CreateAsset.assetBundle.Unload(true);	
		}
		else
		{
			CreateAsset = null;
		}
		
		if( m_Mat != null )
		{
			m_Mat = null;
		}
		
		if( m_Tex != null )
		{
			m_Tex = null;
		}
	}
}
