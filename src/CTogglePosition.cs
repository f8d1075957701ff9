/*
 * SetToggle moves this object's local position to vecOn or vecOff, using the transform cached in
 * Awake.
 */
using UnityEngine;

public class CTogglePosition : MonoBehaviour {

    Transform m_transform;
    public Vector3 vecOff;
    public Vector3 vecOn;

    void Awake()
    {
        m_transform = transform;
    }

    public void SetToggle(bool bOn)
    {
        m_transform.localPosition = (bOn ? vecOn : vecOff);
    }
}
