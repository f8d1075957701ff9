/*
 * Switches the goalkeeper guard visuals by toggling this object and its front and back child
 * groups, and records the matching eSTATE. Awake hides everything. Reserve and auto modes show the
 * object and both groups, and StopGoalKeeperGuard hides all three again.
 */
using System;

using UnityEngine;
using Random = UnityEngine.Random;

public class CActiveGoalKeeperGuard : MonoBehaviour
{
    private enum eSTATE
    {
        NOTHING = 0,
        READY,
        START,
        AUTO,
        RESERVE_DURING_SKILL,
        MAX
    }

    public Transform ParentFront;
    public Transform ParentBack;

    /// <summary>
    /// This is set to the state matching the last setter called, and Awake starts it at NOTHING.
    /// </summary>
    private eSTATE State;
    void Awake()
    {
        gameObject.SetActive(false);
        ParentFront.gameObject.SetActive(false);
        ParentBack.gameObject.SetActive(false);

        State = eSTATE.NOTHING;
    }

    public void SetGuardStartEffect()
    {
        // Unlike the other setters, this call activates neither this object nor the front group.
        // The back group therefore becomes visible only if this object is already active.
        ParentBack.gameObject.SetActive(true);
        State = eSTATE.START;
    }

    public void SetReserveGuardEffect() 
    {
        gameObject.SetActive(true);
        ParentFront.gameObject.SetActive(true);
        ParentBack.gameObject.SetActive(true);
        State = eSTATE.RESERVE_DURING_SKILL;
    }

    public void SetAutoGuardEffect()
    {
        gameObject.SetActive(true);
        ParentFront.gameObject.SetActive(true);
        ParentBack.gameObject.SetActive(true);
        State = eSTATE.AUTO;
    }

    public void StopGoalKeeperGuard()
    {
        gameObject.SetActive(false);
        ParentFront.gameObject.SetActive(false);
        ParentBack.gameObject.SetActive(false);

        State = eSTATE.NOTHING;
    }

}
