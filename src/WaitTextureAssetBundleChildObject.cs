using UnityEngine;

/// <summary>
/// One object waiting for a bundle file, with the shader to apply when it arrives.
/// </summary>
public class WaitTextureAssetBundleChildObject
{
	public GameObject WaitObject { get; private set; }
	public eASSETSHADER shader { get; private set; }
	public string FileName { get; private set; }

	public WaitTextureAssetBundleChildObject(GameObject waitObject, eASSETSHADER eShader, string fileName)
	{
		WaitObject = waitObject;
		shader = eShader;
		FileName = fileName;
	}
}
