using UnityEngine;

/// <summary>
/// Idle state while an event runs; it only logs on Awake.
/// </summary>
public class BattleState_Wait : BattleState
{  //event 대기상태
   //아무것도 하지않음
    void Awake()
    {
        Debug.Log("BattleState_Wait");
    }

    // Use this for initialization
    void Start()
    {
    }
}
