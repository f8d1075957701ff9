using UnityEngine;

/// <summary>
/// One row object of a UIDraggablePanel2 list. The panel reuses the row for whichever data entry
/// scrolls into its place: it sets Index and dataObject, then calls UpdateScrollItem.
/// </summary>
public class UIScrollListItemBase : MonoBehaviour
{
	protected Transform m_transform;

	/// <summary>
	/// Position of the shown entry in the panel's DataObjectList.
	/// </summary>
	public int Index { get; set; }

	public object dataObject { get; set; }

	/// <summary>
	/// Shows dataObject.
	/// </summary>
	public virtual void UpdateScrollItem()
	{
	}
}
