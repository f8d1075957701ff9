using UnityEngine;

/// <summary>
/// A card of a scene. A card already on screen (same ID) stays and takes the new data when the
/// line is typed; a new one takes the place of the card standing at its position and comes on when
/// the line is typed (StoryEventManager.EndActionCaptionTypeWirterEffect). Either way this is its
/// first line of the scene (ShowTime 1).
/// </summary>
public class SE_SceneCard : SE_Common
{
	private const float c_fPosX = 248.0f;

	public override void SetData(object data, int index = 0)
	{
		SceneCard CardData = (SceneCard)data;
		StoryEventManager Manager = SingletonBehaviour<StoryEventManager>.Instance;

		SP_SceneCard spSceneCard = Manager.GetSameIDSceneCard(CardData.ID);
		if (spSceneCard != null)
		{
			spSceneCard.IsNewSceneCard = false;
			spSceneCard.UpdateData(CardData, false);
		}
		else
		{
			SP_SceneCard PrevSceneCard = Manager.GetSamePosSceneCard(CardData.Pos);
			if (PrevSceneCard != null)
				Destroy(PrevSceneCard.gameObject);

			GameObject CardObject = Manager.AddPrefabObject(Resources.Load("Prefab/StoryEvent/StoryEventSceneCard") as GameObject);
			CardObject.transform.localPosition = GetPosition(CardData.Pos);

			spSceneCard = CardObject.GetComponent<SP_SceneCard>();
			spSceneCard.m_SceneCardData = CardData;
			spSceneCard.Pos = CardData.Pos;
			spSceneCard.IsNewSceneCard = true;

			Character CharacterInfo = SingletonBehaviour<DBManager>.Instance.GetCharacter(CardData.ID);
			SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(spSceneCard.TexCard.gameObject, Singleton<ResourceManager>.Instance.GetCardImageCSName(CharacterInfo), typeof(UITexture));

			CardObject.SetActive(false);
		}

		spSceneCard.ShowTime = 1;
	}

	/// <summary>
	/// LEFT gives (-248, 0, 0), RIGHT (248, 0, 0), and CENTER the origin.
	/// </summary>
	private Vector3 GetPosition(eSE_SCENECARD_POS ePos)
	{
		if (ePos == eSE_SCENECARD_POS.LEFT)
			return Vector3.left * c_fPosX;
		if (ePos == eSE_SCENECARD_POS.RIGHT)
			return Vector3.right * c_fPosX;
		return Vector3.zero;
	}
}
