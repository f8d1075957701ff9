/*
 * Shows a collection entry in a yes/no message box. Open records the collection and the evolution
 * flag and passes the team ID and story to the base box. Render then resets the enclosing
 * draggable panel and loads the first player's card image into the texture.
 */
using UnityEngine;

public class CollectionPopupBehaviour : MsgBoxYNBehaviour
{
	public UITexture	m_CharImgTexture;

	private bool m_IsEvolutioned;

	public Collection CollectionInfo { get; private set; }

	public void Open(Collection info, bool isEvolutioned)
	{
		CollectionInfo = info;
		m_IsEvolutioned = isEvolutioned;

		base.Open(null, info.Col_Team_Id, info.Col_Team_Story);
	}

	protected override void Render()
	{
		base.Render();

		//팝업 열기 전에 리셋을 하면, 팝업 열기 후에 위치에 보여진다
		UIDraggablePanel dragPanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		if (dragPanel != null)
			dragPanel.ResetPositionOrigin();

		
		m_CharImgTexture.enabled = false;
		// Uses the evolved character ID when the popup was opened with isEvolutioned, and the
		// normal ID otherwise.
		Character charInfo = SingletonBehaviour<DBManager>.Instance.GetCharacter(m_IsEvolutioned ? CollectionInfo.Col_Player1_E : CollectionInfo.Col_Player1_N);
		string path = Singleton<ResourceManager>.Instance.GetCardImageCSName(charInfo);
		SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(m_CharImgTexture.gameObject, path, typeof(UITexture), eASSETSHADER.NONE);
	}
}
