using System.Collections.Generic;

/// <summary>
/// A bundle file being loaded, with every object that waits for it.
/// </summary>
public class WaitTextureAssetBundleObject
{
	public string FileName { get; private set; }
	public List<WaitTextureAssetBundleChildObject> WaitList { get; private set; }

	public WaitTextureAssetBundleObject(string fileName, eASSETSHADER eShader)
	{
		FileName = fileName;
		WaitList = new List<WaitTextureAssetBundleChildObject>();
	}
}
