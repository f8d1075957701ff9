using UnityEngine;

/// <summary>
/// An extra effect sprite of a scene, from the StoryEventAddition atlases the manager loaded. It
/// lasts as long as its scene: the manager removes the scene's SE_ parts when the next one comes.
/// </summary>
public class SE_Addition : SE_Common
{
	private GameObject m_AdditionObject;

	public override void SetData(object data, int index = 0)
	{
		Addition AdditionData = (Addition)data;

		// An atlas still downloading has no sprite yet; the effect is then left out.
		UIAtlas atlas = SingletonBehaviour<StoryEventManager>.Instance.GetAtlas(AdditionData.ID);
		if (atlas == null)
			return;

		m_AdditionObject = new GameObject(AdditionData.ID);
		m_AdditionObject.layer = gameObject.layer;
		m_AdditionObject.transform.parent = SingletonBehaviour<StoryEventManager>.Instance.m_ParentCurObject.transform;
		m_AdditionObject.transform.localPosition = new Vector3(AdditionData.PosX, AdditionData.PosY, -2.0f);
		m_AdditionObject.transform.localScale = Vector3.one;

		UISprite sprite = m_AdditionObject.AddComponent<UISprite>();
		sprite.atlas = atlas;
		sprite.spriteName = AdditionData.ID;
		sprite.MakePixelPerfect();
	}

	void OnDestroy()
	{
		if (m_AdditionObject != null)
			Destroy(m_AdditionObject);
	}
}
