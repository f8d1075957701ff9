/*
 * Stores a pause index set through SetPauseIndex and caches its transform; Update has an empty
 * body.
 */
using UnityEngine;

public class PauseSprAnimByFindIndex : MonoBehaviour 
{
    Transform m_transform;
    public int m_PauseIndex;

    void Awake()
    {
        m_transform = transform;
    }

    public void SetPauseIndex(int index)
    {
        m_PauseIndex = index;
    }

    void Update()
    {
    }
}
