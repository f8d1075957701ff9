using UnityEngine;

/// <summary>
/// A story's title: keeps its text ids on the manager and shows the title object, whose alpha tween
/// the manager waits on before the first scene.
/// </summary>
public class SE_Title : SE_Common
{
	public override void SetData(object data, int index = 0)
	{
		Title TitleData = (Title)data;
		SingletonBehaviour<StoryEventManager>.Instance.SetTitle(TitleData.ID1, TitleData.ID2);

		GameObject TitleObject = SingletonBehaviour<StoryEventManager>.Instance.AddPrefabObject(Resources.Load("Prefab/StoryEvent/StoryEventTitle") as GameObject);
		TitleObject.transform.localPosition = Vector3.back * 5;

		SP_Title spTitle = TitleObject.GetComponent<SP_Title>();
		spTitle.LabelMainTitle.text = SingletonBehaviour<DBManager>.Instance.GetText(TitleData.ID1);
		spTitle.LabelSubTitle.text = SingletonBehaviour<DBManager>.Instance.GetText(TitleData.ID2);
	}
}
