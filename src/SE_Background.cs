using UnityEngine;

/// <summary>
/// A scene's background: the story's background object is made on the first one and kept; each
/// background puts its picture in it.
/// </summary>
public class SE_Background : SE_Common
{
	public override void SetData(object data, int index = 0)
	{
		Background BackgroundData = (Background)data;

		SP_Background spBackground = SingletonBehaviour<StoryEventManager>.Instance.GetCurComponent<SP_Background>();
		if (spBackground == null)
		{
			GameObject BackgroundObject = SingletonBehaviour<StoryEventManager>.Instance.AddPrefabObject(Resources.Load("Prefab/StoryEvent/StoryEventBackground") as GameObject);
			// Behind the cards and captions.
			BackgroundObject.transform.localPosition = Vector3.forward * 10;
			spBackground = BackgroundObject.GetComponent<SP_Background>();
		}

		SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(spBackground.TexBackground.gameObject, BackgroundData.ID, typeof(UITexture));
	}
}
