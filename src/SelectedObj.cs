/*
 * Holds the sprite name that a SelectableObj writes when clicked.
 */
using UnityEngine;

public class SelectedObj : MonoBehaviour
{
    public string SelectedName;
}
