/*
 * Switches a mileage slot between its off and on objects, starting the gate effect's search when
 * turned on.
 */
using UnityEngine;

public class MileageGachaSlot : MonoBehaviour {

    public GameObject m_OffObj;
    public GameObject m_OnObj;

    public ClubGateEffect m_OnGateEffect;

    public void TurnOn(bool flag)
    {
        m_OffObj.SetActive(!flag);
        m_OnObj.SetActive(flag);

        if (flag)
        {
            m_OnGateEffect.StartSearch();
        }
    }
}
