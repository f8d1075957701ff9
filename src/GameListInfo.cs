using UnityEngine;

/// <summary>
/// The strip above a game list. It holds one child per content type, named after it, and only the
/// list's own content shows, its match button info (the story modes, the colosseum rank ...) set
/// up again each time.
/// </summary>
public class GameListInfo : MonoBehaviour
{
	public void SetGameListInfo(eCONTENT eContentType)
	{
		UIUtil.ActivateChildWithName(transform, eContentType.ToString());

		Transform shown = transform.Find(eContentType.ToString());
		MatchButtonInfo buttonInfo = shown == null ? null : shown.GetComponent<MatchButtonInfo>();
		if (buttonInfo != null)
			buttonInfo.Reset();
	}
}
