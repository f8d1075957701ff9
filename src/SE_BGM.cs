using UnityEngine;

/// <summary>
/// A scene's music: plays the named clip (SetFirstScene stopped the page's music).
/// </summary>
public class SE_BGM : SE_Common
{
	public override void SetData(object data, int index = 0)
	{
		CSoundManager.Instance.PlayTitleBGM(((BGM)data).ID);
	}
}
