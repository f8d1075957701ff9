/*
 * Blinks a UITexture by toggling its enabled flag each tick, then removes itself. SetParam must
 * come after AddComponent, because Awake sets the 0.05 s, 4-count defaults.
 */
using UnityEngine;

public class CFlashActive : MonoBehaviour
{
    Transform m_transform;

    float m_fTickTime;
    int   m_nTotalCount;
    int   m_nCount;

    float m_fLocalTime;

    UITexture  m_Texture;
    bool m_bFlag = true;

	// Use this for initialization
	void Awake () 
    {   
        m_transform = this.transform;

         m_Texture = m_transform.GetComponent< UITexture>();

        m_fTickTime = 0.05f;
        m_nTotalCount = 4;
	}

    public void SetParam(float fTickTime, int nCount, bool bFlag)
    {
        m_fTickTime = fTickTime;
        m_nTotalCount = nCount;
        m_bFlag = bFlag;
    }
	
	/// <summary>
	/// The count is checked after toggling, so the defaults give 5 toggles starting from true and
	/// leave the texture disabled.
	/// </summary>
	void FixedUpdate() 
    {
        m_fLocalTime += Time.fixedDeltaTime;
        if (m_fLocalTime > m_fTickTime)
        {
            m_nCount++;
            m_fLocalTime = 0;
            m_bFlag = !m_bFlag;
            m_Texture.enabled = m_bFlag;
        }
        if (m_nCount > m_nTotalCount)
        {
            GameObject.Destroy(this);
        }
	}
}
