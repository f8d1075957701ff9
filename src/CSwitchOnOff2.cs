/*
 * Blinks a target component by toggling its enabled flag each TickTime after DelayTime, but never
 * deactivates the GameObject. After SwitchCount toggles it stops toggling and, with Destory set,
 * removes only this component, leaving Target in its last state. Otherwise the TotalTime branch
 * finally switches Target off.
 */
using UnityEngine;

/// <summary>
/// MonoBehaviour 의 MonoBehaviour 상태를 바꾼다. 게임오브젝트가 사라지진 않는다. Alert이나 이펙트같이 깜빡거릴 때 사하면 좋다
/// </summary>
public class CSwitchOnOff2 : MonoBehaviour
{
    public MonoBehaviour Target = null;
    public float DelayTime = 0.0f;
    public int SwitchCount = 0;
    public float TotalTime = 0.0f;
    public float TickTime = 0.0f;
    public bool Destory = true;

    float StackTime = 0.0f;
    float LocalTime = 0.0f;
    int Count = 0;
    bool bActive = false;

    void OnEnable()
    {
        LocalTime = 0.0f;
        Count = 0;
        bActive = gameObject.activeSelf;
        StackTime = 0.0f;
    }

    public void SetSwitchOnOff(float fDelayTime, int nCount, float fTotalTime, float fTickTime)
    {
        Target = transform.GetComponent<UISprite>();
        DelayTime = fDelayTime;
        SwitchCount = nCount;
        TotalTime = fTotalTime;
        TickTime = fTickTime;
    }

    void FixedUpdate()
    {
        StackTime += Time.fixedDeltaTime;
        LocalTime += Time.fixedDeltaTime;
        // DelayTime keeps counting below zero and is restored only by SetSwitchOnOff, so after a
        // re-enable toggling starts at once.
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

                    Target.enabled = bActive;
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

        // With Destory false this runs on every step after TotalTime, switching Target off again
        // each time.
        if (StackTime >= TotalTime)
        {
            Target.enabled = false;

            if (Destory)
            {
                Destroy(this);
            }
        }
    }
}
