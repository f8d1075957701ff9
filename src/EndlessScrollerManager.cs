using UnityEngine;

/// <summary>
/// The scroller slot of GameList. The lists scroll through UIDraggablePanel2; nothing calls into
/// this component.
/// </summary>
public class EndlessScrollerManager : MonoBehaviour
{
}
