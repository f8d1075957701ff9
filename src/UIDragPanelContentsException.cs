/*
 * Turns a list of objects on or off every frame, depending on whether this object lies inside the
 * clip area of its parent draggable panel along the panel's drag axis. The bounds are widened by
 * half of the collider's size.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIDragPanelContentsException : MonoBehaviour
{
    private Transform m_transform;

    public UIDraggablePanel draggablePanel;

    public BoxCollider m_collider;
    public List<GameObject> SwichObjectList = new List<GameObject>();

    private float CheckSize;

    UIDraggablePanel2.EArrangement eArrangement;

    void Start()
    {
        if (draggablePanel == null)
        {
            // The drag axis is derived only when the panel is looked up here: positive x scale
            // means horizontal, otherwise positive y scale means vertical.
            draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
            
            if (draggablePanel.scale.x > 0.0f)
            {
                eArrangement = UIDraggablePanel2.EArrangement.Horizontal;
            }
            else if(draggablePanel.scale.y > 0.0f)
            {
                eArrangement = UIDraggablePanel2.EArrangement.Vertical;
            }
        }

        m_transform = transform;
    }

    void Update()
    {
        if (draggablePanel == null || m_transform == null || this.m_collider == null)
            return;

        // clipRange x and y give the clip center; z and w give its width and height.
        Vector3 ClipOffSet = new Vector3(draggablePanel.panel.clipRange.x, draggablePanel.panel.clipRange.y);

        Vector3 CurPosition = m_transform.localPosition;

        if (eArrangement == UIDraggablePanel2.EArrangement.Vertical)
        {
            CheckSize = this.m_collider.size.y * 0.5f;

            // Example: center y 0, height 400 and collider height 100 give a CheckSize of 50, so
            // the band runs from -250 to 250. At y 260 the objects switch off.
            if ( CurPosition.y > ClipOffSet.y + (draggablePanel.panel.clipRange.w * 0.5f) + CheckSize
                || CurPosition.y < ClipOffSet.y + (-(draggablePanel.panel.clipRange.w * 0.5f)) - CheckSize)
            {
                SetSwitchObjectList(false);
            }
            else
            {
                SetSwitchObjectList(true);
            }
        }
        else if ( eArrangement == UIDraggablePanel2.EArrangement.Horizontal)
        {
            // Same test on x, with the clip width and the collider width.
            CheckSize = this.m_collider.size.x * 0.5f;

            if (CurPosition.x > ClipOffSet.x + (draggablePanel.panel.clipRange.z * 0.5f) + CheckSize
               || CurPosition.x < ClipOffSet.x + (-(draggablePanel.panel.clipRange.z * 0.5f)) - CheckSize)
            {
                SetSwitchObjectList(false);
            }
            else
            {
                SetSwitchObjectList(true);
            }
        }

    }

    private void SetSwitchObjectList(bool bActive)
    {
        foreach(GameObject obj in SwichObjectList)
        {
            obj.SetActive(bActive);
        }
    }
}
