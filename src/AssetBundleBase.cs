using UnityEngine;

/// <summary>
/// One loaded bundle kept by AssetBundleManager under the hash of its name.
/// </summary>
public class AssetBundleBase
{
	public string BundleName { get; set; }
	public AssetBundle ThisAssetBundle { get; set; }

	/// <summary>
	/// Frees the bundle and everything loaded from it.
	/// </summary>
	public void Unload()
	{
		if (ThisAssetBundle != null)
		{
			ThisAssetBundle.Unload(true);
			ThisAssetBundle = null;
		}
	}
}
