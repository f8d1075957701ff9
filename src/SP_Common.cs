using UnityEngine;

/// <summary>
/// Base of the objects a story (or the tutorial) shows: title, captions, cards.
/// </summary>
public class SP_Common : MonoBehaviour
{
}
