/*
 * Flashes an element icon after SetElement. FixedUpdate toggles between the base sprite and its
 * "_s" variant every 0.08 s for ten toggles, about 0.8 s in all. It then settles on the base
 * sprite and stops.
 */
using UnityEngine;

public class CBattleElementSmall : MonoBehaviour 
{
    private const float c_fTickTime = 0.08f;
    private const int c_nMaxTick = 10;

    private bool bEnable;
    private bool bSwitch;
    private float m_fTickTime;
    private int m_nTickCount;

    private string m_strIcon;

    private UISprite SprIcon;

	// Use this for initialization
	void Awake () 
    {
        SprIcon = transform.Find("Icon").GetComponent<UISprite>();
        SprIcon.gameObject.SetActive(false);
	}

    void FixedUpdate()
    {
        if (!bEnable)
        {
            return;
        }

        // SetElement does not clear m_nTickCount, so once ten ticks have run, later SetElement
        // calls set the icon without flashing.
        if (bEnable && m_nTickCount >= c_nMaxTick)
        {
            return;
        }

        m_fTickTime += Time.fixedDeltaTime;
        if (m_fTickTime >= c_fTickTime)
        {
            m_fTickTime = 0.0f;
            bSwitch = !bSwitch;
            m_nTickCount += 1;

            // Odd toggles show the base name and even toggles show "_s". The tenth toggle
            // therefore lands on "_s", and the block below replaces it with the base name.
            string strIcon = bSwitch ? m_strIcon : m_strIcon + "_s";
            SprIcon.spriteName = strIcon;

        }

        if (m_nTickCount >= c_nMaxTick)
        {
            SprIcon.spriteName = m_strIcon;
            bEnable = false;
            m_fTickTime = 0.0f;
        }
    }

    public void SetElement(eChElement element)
    {
        SprIcon.gameObject.SetActive(true);
        m_strIcon = CardPanelManager.Instance.GetBattleElement(element);
        SprIcon.spriteName = m_strIcon;

        bEnable = true;
        m_fTickTime = 0.0f;
    }	
}
