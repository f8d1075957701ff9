// Stands in for NGUI 2.x UIFont: the font a label prints with (here a dynamic font) and its spacing.
using UnityEngine;

public class UIFont : MonoBehaviour
{
	public Font dynamicFont;
	public int horizontalSpacing = 0;
	public int verticalSpacing = 0;
}
