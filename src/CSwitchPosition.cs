/*
 * Jumps a Transform between two local positions every TickTime after DelayTime, stepping in
 * FixedUpdate. SetSwitchOnOff targets this object's own transform, and SetPosition supplies the
 * two points. Moving stops after SwitchCount jumps, and the object stays where the last jump left
 * it. With Destory set, the component removes itself after the last jump or at TotalTime.
 */
using UnityEngine;

/// <summary>
/// Position을 바꿔준다.
/// </summary>
public class CSwitchPosition : MonoBehaviour
{
    public Transform Target = null;
    
    public float DelayTime = 0.0f;
    public int SwitchCount = 0;
    public float TotalTime = 0.0f;
    public float TickTime = 0.0f;
    public Vector3 StarPosition = Vector3.zero;
    public Vector3 EndPosition = Vector3.zero;
    public bool Destory = true;

    float StackTime = 0.0f;
    float LocalTime = 0.0f;
    int Count = 0;
    bool bActive = false;

    void OnEnable()
    {
        LocalTime = 0.0f;
        Count = 0;
        // bActive starts true, so the first jump goes to EndPosition: with SwitchCount 3 the
        // sequence is End, Start, End.
        bActive = true;
        StackTime = 0.0f;
    }

    public void SetSwitchOnOff(float fDelayTime, int nCount, float fTotalTime, float fTickTime)
    {
        Target = transform;
        DelayTime = fDelayTime;
        SwitchCount = nCount;
        TotalTime = fTotalTime;
        TickTime = fTickTime;
    }

    public void SetPosition(Vector3 start, Vector3 end)
    {
        StarPosition = start;
        EndPosition = end;
    }

    void FixedUpdate()
    {
        StackTime += Time.fixedDeltaTime;
        LocalTime += Time.fixedDeltaTime;
        DelayTime -= Time.fixedDeltaTime;

        if (DelayTime < 0.0f)
        {
            if (LocalTime >= TickTime)
            {
                if (Count < SwitchCount)
                {
                    LocalTime = 0.0f;
                    bActive = !bActive;
                    Count++;

                    Target.localPosition = bActive ? StarPosition : EndPosition;                    
                }
                else
                {
                    if (Destory)
                    {
                        Destroy(this);
                        return;
                    }
                }
            }
        }

        // With Destory false this check has no effect, and the component keeps running without
        // moving anything.
        if (StackTime >= TotalTime)
        {
            if (Destory)
            {
                Destroy(this);
            }
        }
    }
}
