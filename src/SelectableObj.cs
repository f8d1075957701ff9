/*
 * A selectable icon. SetData stores its sprite name, a focus marker and a shared SelectedObj. A
 * click moves the marker onto this item and writes the name into that SelectedObj.
 */
using UnityEngine;

public class SelectableObj : MonoBehaviour
{
    private SelectedObj m_SelectedObj;
    public UISprite m_Select;
    public string SelectedName { get; set; }
    private GameObject m_FocusObj;

    public void SetData(string spriteName, GameObject focusObj = null, SelectedObj obj = null)
    {
        // The name is stored before the null check, so a null sprite hides the item and clears
        // SelectedName but keeps the earlier focus object and target.
        SelectedName = spriteName;

        if (spriteName == null)
        {
            gameObject.SetActive(false);
            return;
        }

        m_Select.spriteName = spriteName;

        m_FocusObj = focusObj;
        m_SelectedObj = obj;
    }

    public void OnClickSelectable()
    {
        if (m_FocusObj != null)
        {
            // Copying localPosition places the marker on this item only when both share the same
            // parent space.
            m_FocusObj.transform.localPosition = transform.localPosition;
        }

        // Records the selection only when a SelectedObj was given through SetData.
        if (m_SelectedObj != null)
        {
            m_SelectedObj.SelectedName = SelectedName;
        }
    }
}
