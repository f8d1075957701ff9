using UnityEngine;

/// <summary>
/// A card shown in a story scene: where it stands, how many captions it has been shown for
/// (ShowTime, 1 on the scene's first caption), whether it came with this scene, and its data. It is
/// greyed while another card speaks.
/// </summary>
public class SP_SceneCard : SP_Common
{
	public UITexture TexCard;
	public UISprite SprCardBlack;

	public SceneCard m_SceneCardData;

	public eSE_SCENECARD_POS Pos { get; set; }
	public int ShowTime { get; set; }
	public bool IsNewSceneCard { get; set; }

	public void InitSceneCardByNextCaption()
	{
		ShowTime++;
	}

	public void SetCurrentCaptionSceneCard(bool isCurrent)
	{
		SprCardBlack.gameObject.SetActive(!isCurrent);
	}

	/// <summary>
	/// Takes the card's data again; with bShow it shows the card.
	/// </summary>
	public void UpdateData(SceneCard data, bool bShow)
	{
		m_SceneCardData = data;
		if (bShow) gameObject.SetActive(true);
	}
}
