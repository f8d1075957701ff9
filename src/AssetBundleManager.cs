/*
 * Caches loaded asset bundles by integer key and applies their atlas materials to NGUI textures or
 * their clips to audio sources. A request first checks the cache. On a miss it is parked in a wait
 * entry for that file name while a persistent loader object with ResourceLoadAssetCompo fetches
 * the bundle. RemoveCreatingAssetBundle later applies the result to each waiting object and drops
 * the entry. Name lookups use string.GetHashCode, so a bundle is only found by name when stored
 * under that hash. Copied materials for non-default shaders are cached per name and shader and
 * destroyed along with the bundles.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using System;


public class AssetBundleManager : SingletonBehaviour<AssetBundleManager>
{
    /// <summary>
    /// Loaded bundles; name-based lookups use bundleName.GetHashCode() as the key.
    /// </summary>
    private Dictionary<int,AssetBundleBase> assetBundles = new Dictionary<int,AssetBundleBase>();

	//해당 형식 bundle이 생성되었는지 체크
	private List<WaitTextureAssetBundleObject> CreatingAssetBundles = new List<WaitTextureAssetBundleObject>();

	//assetBundle의 shader 변경시 material 복제
	private Dictionary<int, Material> 	CopyAlphaMaterials = new Dictionary<int, Material>();

	//destroy 되지 않을 bundle name
	private List<int> DontDestroyBundles = new List<int>();


    private void Awake()
    {
        // Keeps the manager, and so its caches, alive across scene loads.
        DontDestroyOnLoad(this.gameObject);
    }

    void Start()
    {
       
    }

	public void AddDontDestroyBundle(int bundleKey)
	{
		DontDestroyBundles.Add (bundleKey);
	}

    public void AddBundle(int bundleKey, string bundleName, AssetBundle assetBundle, GameObject instantiatedObject)
    {
		// An existing key is left as it is, so the first bundle added under a key wins and later
		// ones are not stored.
		if (false == assetBundles.ContainsKey (bundleKey)) {
			AssetBundleBase addbase = new AssetBundleBase ();
			addbase.ThisAssetBundle = assetBundle;
			addbase.BundleName = bundleName;
			
			assetBundles.Add (bundleKey, addbase);
		}
    }

    public AssetBundleBase GetAssetBundle(string bundleName)
    {
        AssetBundleBase AssetBase = null;
		// Returns null when nothing is stored under the name's hash.
		int findBundleKey = bundleName.GetHashCode ();
		assetBundles.TryGetValue (findBundleKey, out AssetBase);
        return AssetBase;
    }

	public AssetBundleBase GetAssetBundle(int nBundleKey)
	{
		AssetBundleBase AssetBase = null;
		assetBundles.TryGetValue (nBundleKey, out AssetBase);
		return AssetBase;
	}

	public void DestroyAssetBundle(string bundleName)
	{
		AssetBundleBase AssetBase = null;
		int findBundleKey = bundleName.GetHashCode ();
		assetBundles.TryGetValue (findBundleKey, out AssetBase);
		if (AssetBase != null) {
			// Nothing happens when the name is not cached.
			AssetBase.Unload();
			assetBundles.Remove (findBundleKey);
		}
	}

	public void DestroyAllBundles()
	{
		// Kept bundles are set aside so the whole dictionary can be cleared and then refilled with
		// only them.
		Dictionary<int, AssetBundleBase> DontDestroyAssetBundles = new Dictionary<int, AssetBundleBase> ();

		foreach (var pair in assetBundles) {
			//UnloadAssetBundle(false) : 미리 로드한 오브젝트들은 메모리에서 unload 되지만 현재 생성중인 object , 이전에 생성했던 object 들에는 영향이 없다.
			//UnloadAssetBundle(true )   : 미리 로드된 오브제이틀 뿐만아니라 이전에 생성된 오브젝트까지도 모두 메모리에서 unload 된다. 참조하던 개체들은 missing 되기에 주의해야한다.
			if(DontDestroyBundles.Contains(pair.Key))
			{
				DontDestroyAssetBundles.Add(pair.Key, pair.Value);
			}
			else
			{
				pair.Value.Unload();
			}
		}
		assetBundles.Clear ();


		//쉐이더 설정때문에 카피했던 마테리얼을 적절한 시점에 명시적으로 파괴
		foreach(var pair in CopyAlphaMaterials)
		{
			// Every copied material is destroyed, including copies made from kept bundles; a later
			// ApplyAssetBundle misses the cache and builds a new copy.
			UnityEngine.Object.Destroy(pair.Value);
		}
		CopyAlphaMaterials.Clear ();

		//DontDestroyBundles는 항상 보존해준다.
		foreach(var pair in DontDestroyAssetBundles)
		{
			assetBundles.Add(pair.Key, pair.Value);
		}

		DontDestroyAssetBundles.Clear ();
		DontDestroyAssetBundles = null;
	}

	//인자로 넘어온 애들을 제외하고 bundle 을 destroy 한다.
	public void DestroyBundlesExceptSome(List<string> exceptBundleNames)
	{
		//bundlekey 로 변환해둔다.
		List<int> exceptHashBundlenames = new List<int> ();
		// Names are hashed the same way as dictionary keys, so only bundles stored under a name
		// hash can be spared by name.
		foreach (var i in exceptBundleNames) {
			exceptHashBundlenames.Add(i.GetHashCode());
		}

		//셋팅이 유지되어야하는 bundle 추가
		foreach (var i in DontDestroyBundles) {
			if(exceptHashBundlenames.Contains(i) == false)
			{
				exceptHashBundlenames.Add(i);
			}
		}

		//그리고 없애야할 목록을 만든다.
		List<int> destroyAssetBundleKeys = new List<int> ();
		// Keys are gathered first and removed in a second loop, because removing from a Dictionary
		// while enumerating it throws.
		bool bchk = true;
		foreach (var pair in assetBundles) {

			bchk = true;
			foreach(var j in exceptHashBundlenames)
			{
				if(j == pair.Key )
				{
					bchk = false;
					break;
				}
			}

			if(bchk)
			{
				destroyAssetBundleKeys.Add(pair.Key);
			}
		}


		//없앨바은 없앤다.
		foreach (var key in destroyAssetBundleKeys) {
			AssetBundleBase destroyBase = assetBundles[key];
			List<string> copyNames = new List<string> ();
			// The bundle name and its main asset's name are both collected before Unload.
			// ApplyAssetBundle keys copies by the file name when applied after a load and by the
			// main asset name when applied from the cache.
			copyNames.Add (destroyBase.BundleName);
			if(destroyBase.ThisAssetBundle != null && destroyBase.ThisAssetBundle.mainAsset != null)
				copyNames.Add (destroyBase.ThisAssetBundle.mainAsset.name);
			destroyBase.Unload();
			assetBundles.Remove(key);

			//copy material 도 제거
			foreach (string copyName in copyNames) {
				// Tries every shader value to rebuild the name-plus-shader keys made in
				// ApplyAssetBundle; keys with no cached copy are skipped.
				foreach (eASSETSHADER copyShader in Enum.GetValues(typeof(eASSETSHADER))) {
					int copyKey = string.Concat(copyName, copyShader.ToString()).GetHashCode ();
					Material existCopyMat = GetCopyAlphaMaterial (copyKey);
					if(existCopyMat != null)
					{
						UnityEngine.Object.Destroy(existCopyMat);
						CopyAlphaMaterials.Remove (copyKey);
					}
				}
			}
		}
	}

	public UnityEngine.Material GetCopyAlphaMaterial(int nKey)
	{
		UnityEngine.Material retMat = null;
		CopyAlphaMaterials.TryGetValue (nKey, out retMat);

		return retMat;
	}

	public void ExecutePlayTextureAssetLoad(GameObject LoadObject, string FileName, System.Type type, eASSETSHADER eShader = eASSETSHADER.NONE)
	{
		// A null name does nothing; a cached bundle is applied at once, otherwise the object waits
		// for a load.
		if (FileName == null)
			return;

		AssetBundleBase Assetbase = GetAssetBundle (FileName);
		if (Assetbase == null) {
			LoadTextureAssetObject(FileName, type, LoadObject, eShader);
		} else {
			ExecuteTextureAsset (Assetbase, type, LoadObject, eShader);
		}
	}

	void ExecuteTextureAsset(AssetBundleBase assetbundleBase, System.Type type, GameObject LoadObject, eASSETSHADER eShader)
	{
		if (!Application.isPlaying)
			return;

		// Only UITexture requests whose main asset is a GameObject with a UIAtlas are applied;
		// other types are ignored.
		if(type.Equals(typeof(UITexture)))
		{
			GameObject gameObjectAsset = assetbundleBase.ThisAssetBundle.mainAsset as GameObject;
			if(gameObjectAsset!=null)
			{
				UIAtlas kAtlasComponent = gameObjectAsset.GetComponent<UIAtlas>();
				if(kAtlasComponent != null)
				{
					ApplyAssetBundle (assetbundleBase.ThisAssetBundle.mainAsset.name, LoadObject, kAtlasComponent, eShader);
				}
			}
		}
	}

	public void ExecutePlaySoundAssetLoad(AudioSource AudioSrc, string FileName, System.Type type, bool OneShot = true)
	{
		// Outside play mode nothing is played or loaded.
		if (!Application.isPlaying)
			return;

		AssetBundleBase Assetbase = GetAssetBundle (FileName);
		if (Assetbase == null) {
			LoadSoundAssetObject(AudioSrc, FileName, type, OneShot);
		} else {
			ExecuteSoundAsset (AudioSrc, Assetbase, type, OneShot);
		}
	}


	void ExecuteSoundAsset(AudioSource AudioSrc, AssetBundleBase assetbundleBase, System.Type type, bool OneShot)
	{
		// Only AudioClip requests reach the sound manager.
		if(type.Equals(typeof(AudioClip)))
		{
			CSoundManager.Instance.PlaySoundAssetBundle(AudioSrc, assetbundleBase.ThisAssetBundle, OneShot);
		}
	}
	
	public void LoadTextureAssetObject(string FileName, System.Type type, GameObject LoadObject, eASSETSHADER eShader)
	{
		// A load already pending for this name is reused, so a second request only joins its wait
		// list instead of starting another load.
		WaitTextureAssetBundleObject addWaitObject = GetCreateingAssetBundle(FileName);
		if(addWaitObject == null)
		{
			//같은 이름의 bundle 로드가 없다
			addWaitObject = new WaitTextureAssetBundleObject(FileName, eShader);
			SingletonBehaviour<AssetBundleManager>.Instance.AddCreatingAssetBundle(addWaitObject);
			
			// The loader sits on its own persistent object so it outlives scene changes while
			// loading.
			GameObject NewLoadObject = new GameObject("TextureLoadObject" + FileName);
			MonoBehaviour.DontDestroyOnLoad(NewLoadObject);
			ResourceLoadAssetCompo assetLoadCompo = (ResourceLoadAssetCompo)NewLoadObject.AddComponent("ResourceLoadAssetCompo");
			assetLoadCompo.CreateLoadCompo(type, FileName, eShader);
			
			WaitTextureAssetBundleChildObject addChildWaitObject = new WaitTextureAssetBundleChildObject(LoadObject, eShader, FileName);
			addWaitObject.WaitList.Add(addChildWaitObject);

			ResourceLoadAssetCheck loadCheck = LoadObject.GetComponent<ResourceLoadAssetCheck>();
			if(loadCheck == null)
				loadCheck = (ResourceLoadAssetCheck)LoadObject.AddComponent("ResourceLoadAssetCheck");
			// Records the latest requested name on the target. RemoveCreatingAssetBundle skips a
			// waiter whose recorded name has changed, so if an object asks for A and then B, only
			// B is applied to it.
			loadCheck.LoadFileName = FileName;
			
		}
		else
		{
			WaitTextureAssetBundleChildObject addChildWaitObject = new WaitTextureAssetBundleChildObject(LoadObject, eShader, FileName);
			addWaitObject.WaitList.Add(addChildWaitObject);

			ResourceLoadAssetCheck loadCheck = LoadObject.GetComponent<ResourceLoadAssetCheck>();
			if(loadCheck == null)
				loadCheck = (ResourceLoadAssetCheck)LoadObject.AddComponent("ResourceLoadAssetCheck");
			loadCheck.LoadFileName = FileName;
		}
	}

	public void LoadSoundAssetObject(AudioSource AudioSrc, string FileName, System.Type type, bool OneShot)
	{
		WaitTextureAssetBundleObject addWaitObject = GetCreateingAssetBundle(FileName);
		// When a load for this name is already pending, the call does nothing and this audio
		// source gets no waiter entry.
		if(addWaitObject == null)
		{
			//같은 이름의 bundle 로드가 없다
			addWaitObject = new WaitTextureAssetBundleObject(FileName, eASSETSHADER.NONE);
			SingletonBehaviour<AssetBundleManager>.Instance.AddCreatingAssetBundle(addWaitObject);
			
			GameObject NewLoadObject = new GameObject("SoundLoadObject" + FileName);
			MonoBehaviour.DontDestroyOnLoad(NewLoadObject);
			ResourceLoadAssetCompo assetLoadCompo = (ResourceLoadAssetCompo)NewLoadObject.AddComponent("ResourceLoadAssetCompo");
			assetLoadCompo.CreateLoadCompo(type, FileName, eASSETSHADER.NONE);
			assetLoadCompo.SetAudioSource(AudioSrc, OneShot);
			
			// The loader object itself is the waiter here, not the audio source's object.
			WaitTextureAssetBundleChildObject addChildWaitObject = new WaitTextureAssetBundleChildObject(NewLoadObject, eASSETSHADER.NONE, FileName);
			addWaitObject.WaitList.Add(addChildWaitObject);
		}
	}

	public void LoadSoundAssetObject(string FileName, System.Action<string, AudioClip> endAction)
	{
		WaitTextureAssetBundleObject addWaitObject = GetCreateingAssetBundle(FileName);
		// No wait entry is added here, so repeated calls while a load runs each create a new
		// loader; endAction is handed to that loader.
		if(addWaitObject == null)
		{
			GameObject NewLoadObject = new GameObject("SoundLoadObject" + FileName);
			MonoBehaviour.DontDestroyOnLoad(NewLoadObject);
			ResourceLoadAssetCompo assetLoadCompo = (ResourceLoadAssetCompo)NewLoadObject.AddComponent("ResourceLoadAssetCompo");
			assetLoadCompo.CreateLoadCompo(typeof(AudioClip), FileName, eASSETSHADER.NONE);

			assetLoadCompo.SetAudioclipLoadCompleteAction(endAction);
		}
	}

    public byte[] GetAssetBundleBytes(string FileName)
    {
        // Reads the file through NGUITools.Load.
        return NGUITools.Load(FileName);
    }

    public bool HasAssetBundleBytes(string fileName)
    {
        // Without file access the file is reported missing; otherwise it checks
        // persistentDataPath/fileName.
        if (NGUITools.fileAccess == false)
            return false;

        string path = Application.persistentDataPath + "/" + fileName;

        if (File.Exists(path))
            return true;

        return false;
    }
    
	public void AddCreatingAssetBundle(WaitTextureAssetBundleObject CreatingAsset)
	{
		CreatingAssetBundles.Add(CreatingAsset);
	}

	public WaitTextureAssetBundleObject GetCreateingAssetBundle(string FileName)
	{
		// Linear search; the first entry with an exactly equal name is returned.
		foreach(WaitTextureAssetBundleObject TextureObject in CreatingAssetBundles)
		{
			if(TextureObject.FileName.Equals(FileName))
			{
				return TextureObject;
			}
		}
		
		return null;
	}

	public void RemoveCreatingAssetBundle(string CreateCompleteName, eASSETSHADER eShader)
	{
		WaitTextureAssetBundleObject TextureObject = GetCreateingAssetBundle(CreateCompleteName);
		if(TextureObject != null)
		{
			// Expects the finished bundle to be stored under the name's hash; each waiter is
			// applied with the shader it requested.
			int HashKey = CreateCompleteName.GetHashCode();
			AssetBundleBase Assetbase =GetAssetBundle(HashKey);
			foreach(WaitTextureAssetBundleChildObject ChildObject in TextureObject.WaitList)
			{
                // Waiters destroyed before the load finished are skipped.
                if (ChildObject == null || ChildObject.WaitObject == null)
                    continue;

				//만약 destroy되거나 waitObject가 제거되었을 경우 이미 다른 이름이 있으면 그 bundle 적용은 패스
				ResourceLoadAssetCheck LoadCheck = ChildObject.WaitObject.GetComponent<ResourceLoadAssetCheck>();
				if(LoadCheck!=null)
				{
					if(LoadCheck.LoadFileName != ChildObject.FileName)
						continue;
				}

				GameObject gameObjectAsset = Assetbase.ThisAssetBundle.mainAsset as GameObject;
				if(gameObjectAsset!=null)
				{
					UIAtlas kAtlasComponent = gameObjectAsset.GetComponent<UIAtlas>();
					if(kAtlasComponent != null)
					{
						ApplyAssetBundle (CreateCompleteName, ChildObject.WaitObject, kAtlasComponent, ChildObject.shader);
					}
				}
			}
			
			// The entry is cleared and removed only after all waiters are served, so a later
			// request for the name goes to the cache or to a fresh load.
			TextureObject.WaitList.Clear();
			CreatingAssetBundles.Remove(TextureObject);
		}
	}
	
	void ApplyAssetBundle(string name, GameObject TargetObject, UIAtlas SrcAtlas, eASSETSHADER eShader)
	{
		// Non-default shaders get a cached copy of the atlas material per name and shader; NONE
		// uses the atlas's sprite material without copying.
		if (eShader != eASSETSHADER.NONE) 
		{
			int CreateAlphaHashKey = string.Concat(name, eShader.ToString()).GetHashCode ();
			Material CopyAlphaMaterial = GetCopyAlphaMaterial(CreateAlphaHashKey);
			if(CopyAlphaMaterial  == null)
			{
				CopyAlphaMaterial = new Material(SrcAtlas.spriteMaterial);
				// DontSave stops Unity from destroying the copy on scene load, so the copy must be
				// destroyed explicitly, as the Destroy methods do.
				CopyAlphaMaterial.hideFlags = HideFlags.DontSave;
				
				CopyAlphaMaterial.shader = GetShader (eShader);
				if(CopyAlphaMaterial.mainTexture != null)
				{
					CopyAlphaMaterial.mainTexture.filterMode = FilterMode.Trilinear;
				}
				
				// Properties are copied after the shader swap so the new shader receives the atlas
				// material's texture and values.
				CopyAlphaMaterial.CopyPropertiesFromMaterial(SrcAtlas.spriteMaterial);
				
				CopyAlphaMaterials.Add(CreateAlphaHashKey, CopyAlphaMaterial);
			}
			
			UITexture TargetTexture = TargetObject.GetComponent<UITexture>();
			if(TargetTexture != null)
			{
				TargetTexture.enabled = true;
			
				TargetTexture.material = CopyAlphaMaterial;
				// The shader is set on both the material and the UITexture, and the texture gets
				// trilinear filtering.
				TargetTexture.material.shader = GetShader(eShader);

				TargetTexture.shader = GetShader(eShader);
				if(TargetTexture.material.mainTexture != null)
				{
					TargetTexture.material.mainTexture.filterMode = FilterMode.Trilinear;
				}
			}
		} 
		else 
		{
			UITexture TargetTexture = TargetObject.GetComponent<UITexture>();
			if(TargetTexture != null)
			{
				TargetTexture.enabled = true;
			
				TargetTexture.material = SrcAtlas.spriteMaterial;
				TargetTexture.material.shader = GetShader(eShader);
		
				TargetTexture.shader = GetShader(eShader);
				if(TargetTexture.material.mainTexture != null)
				{
					TargetTexture.material.mainTexture.filterMode = FilterMode.Trilinear;
				}
			}
		}

		// A ResourceLoadAssetCheckComplete on the target, if there is one, is told the asset has
		// been applied.
		ResourceLoadAssetCheckComplete CompleteCheck = TargetObject.GetComponent<ResourceLoadAssetCheckComplete>();
		if(CompleteCheck != null)
		{
			CompleteCheck.CompleteResourceLoadAsset();
		}
	}

	/// <summary>
	/// Maps each shader option to a custom shader by name; other values give null, as does a name
	/// Shader.Find cannot find.
	/// </summary>
	Shader GetShader(eASSETSHADER eShader)
	{
		switch(eShader)
		{
		case eASSETSHADER.NONE:
			return Shader.Find("Custom/Combine RGB and Alpha");
		case eASSETSHADER.WHITE:
			return Shader.Find("Custom/Combine RGB and Alpha (White)");
		case eASSETSHADER.BLACK:
			return Shader.Find("Custom/Combine RGB and Alpha (Black)");
		case eASSETSHADER.BLUR:
			return Shader.Find("Custom/Combine RGB and Alpha (Blur)");
		}
		return null;
	}

}
