/*
 * Holds loading-scene objects and scene-check flags as settable singleton state, with no behaviour
 * of its own.
 */
using UnityEngine;

public class QACheatManager : Singleton<QACheatManager>
{
	public Loading LoadingSceneInfo
	{
		get;
		set;
	}

	public GameObject HideLoginObject
	{
		get;
		set;
	}

	public GameObject LoadingPanelObject
	{
		get;
		set;
	}

	public bool CheckLoadScene
	{
		get;
		set;
	}

	public int CheckLoadSceneType
	{
		get;
		set;
	}

	public int[] CheckLoadSceneIndex = new int[3];
}
