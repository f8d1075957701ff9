/*
 * Maps scene enum values to Unity scene names and routes every scene change through an
 * intermediate scene named loading. LoadScene records the target in eLoadScene, hides and detaches
 * tutorial objects and singleton children, and then loads that scene. GetCurLoadSceneName returns
 * the name of the recorded target.
 */
using UnityEngine;
using System.Collections.Generic;

// ▲ GUI Classes ===============================================
public class SceneData
{
	public eSCENE eScene;
	public string Name;
	
	public SceneData(eSCENE scene, string name)
	{
		this.eScene = scene;
		this.Name = name;
	}
};

// ▲ GUI Classes ===============================================
public class LoadSceneManager : SingletonBehaviour<LoadSceneManager>
{
	public Dictionary<eSCENE, SceneData> SceneDataDic;
	public eSCENE eLoadScene;
	
	//=============================================================
	public LoadSceneManager()
	{
		// LOGIN is the default target before any call to LoadScene.
		eLoadScene = eSCENE.LOGIN;
		
		SceneDataDic = new Dictionary<eSCENE, SceneData>();
		SceneDataDic.Add(eSCENE.LOGIN, new SceneData(eSCENE.LOGIN, "Login"));
		SceneDataDic.Add(eSCENE.MAIN, new SceneData(eSCENE.MAIN, "main"));
		SceneDataDic.Add(eSCENE.BATTLE, new SceneData(eSCENE.BATTLE, "Battle"));
	}

	//=============================================================
	public void LoadScene(eSCENE Scene)
	{
		this.eLoadScene = Scene;

        if(TutorialManager.Instance.GetCurState() != null)
            TutorialManager.Instance.GetCurState().ShowState(false);
        TutorialManager.Instance.SetActiveCurrentObject(false);
        TutorialManager.Instance.DetachNGUIAnchor();
        // These calls run before Application.LoadLevel, while the current scene's objects still
        // exist.
        SingletonBehaviourChildList.DetachParent();

        Application.LoadLevel("loading");
	}

	//=============================================================
	public string GetCurLoadSceneName()
	{
		SceneData data = null;
		if (SceneDataDic.TryGetValue(this.eLoadScene, out data))
		{
			return data.Name;
		}//if

		// An unmapped value gives an empty string rather than null.
		return string.Empty;
	}
	
	public string GetLoadSceneName(eSCENE Scene)
	{
		SceneData data = null;
		if (SceneDataDic.TryGetValue(Scene, out data))
		{
			return data.Name;
		}//if
		
		return string.Empty;
	}
};
