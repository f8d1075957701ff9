// Stands in for NGUI 2.x UIAnchor: it would keep its object at a side or corner of the screen. The
// game only looks for the active anchors to hang objects under them, so it holds nothing.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
}
