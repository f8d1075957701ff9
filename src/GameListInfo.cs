using UnityEngine;

/// <summary>
/// The strip above a game list. It holds one child per content type, named after it, and only the
/// list's own content shows.
/// </summary>
public class GameListInfo : MonoBehaviour
{
	public void SetGameListInfo(eCONTENT eContentType)
	{
		UIUtil.ActivateChildWithName(transform, eContentType.ToString());
	}
}
