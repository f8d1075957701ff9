using UnityEngine;

/// <summary>
/// Base of a story scene's parts (SE_ plus the part's data type name: SE_Title, SE_Background,
/// SE_BGM, SE_Caption, SE_SceneCard...), added to the story's object for each part of a scene and
/// handed its data (and, for captions, their place in the scene).
/// </summary>
public class SE_Common : MonoBehaviour
{
	public virtual void SetData(object data, int index = 0)
	{
	}
}
