using UnityEngine;

/// <summary>
/// One line of a scene: kept in the manager's caption log and shown by a caption object. The
/// objects wait hidden in the manager's list; ShowNextCaption shows them in turn. The very first
/// line of a story has no line before it to move on from, so it is shown at once.
/// </summary>
public class SE_Caption : SE_Common
{
	public override void SetData(object data, int index = 0)
	{
		Caption CaptionData = (Caption)data;
		StoryEventManager Manager = SingletonBehaviour<StoryEventManager>.Instance;

		Manager.AddCaption(CaptionData);

		GameObject CaptionObject = Manager.AddPrefabObject(Resources.Load("Prefab/StoryEvent/StoryEventCaption") as GameObject);
		CaptionObject.transform.localPosition = Vector3.back * 5;
		CaptionObject.GetComponent<SP_Caption>().SetCaption(CaptionData);

		CaptionObject.SetActive(Manager.m_SceneCaptionList.Count == 0);
		Manager.AddSceneCaptionObject(CaptionObject);
	}
}
