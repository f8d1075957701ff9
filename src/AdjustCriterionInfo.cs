using UnityEngine;

/// <summary>
/// How UIGridExt.Adjust picks the child to settle on after a drag: the child focused before the
/// drag, how far (in panel units) the content must have moved to go to a neighbour, and whether
/// that child is the first or last one the caller allows.
/// </summary>
public class AdjustCriterionInfo
{
	public GameObject CurObj { get; private set; }
	public float Distance { get; private set; }
	public bool IsFirst { get; private set; }
	public bool IsLast { get; private set; }

	public AdjustCriterionInfo(GameObject curObj, float distance, bool isFirst, bool isLast)
	{
		CurObj = curObj;
		Distance = distance;
		IsFirst = isFirst;
		IsLast = isLast;
	}
}
