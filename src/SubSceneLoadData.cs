/*
 * Holds where one sub-scene load should attach and which scene object it hides; SetData lets the
 * manager reuse one instance across later loads of the same sub-scene.
 */
using UnityEngine;
public class SubSceneLoadData
{
	public SubSceneLoadData(Transform parent, GameObject hideSceneObj)
	{
		SetData(parent, hideSceneObj);
	}

	public Transform	Parent{get; private set;}
	public GameObject	HideSceneObj{get; private set;}

	public void SetData(Transform parent, GameObject hideSceneObj)
	{
		Parent = parent;
		HideSceneObj = hideSceneObj;
	}
}
