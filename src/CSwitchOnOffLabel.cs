/*
 * Blinks a UILabel by toggling Target's enabled flag each TickTime after DelayTime, timed per
 * frame with deltaTime. With Destory set, reaching SwitchCount removes the component at once,
 * leaving the label in its last toggled state. Otherwise the TotalTime branch disables the label.
 */
using UnityEngine;

/// <summary>
/// UILabel 을 On/Off 로 상태를 바꾸어준다.
/// </summary>
public class CSwitchOnOffLabel : MonoBehaviour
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

    /// <summary>
    /// Restarts the counters without touching DelayTime or bActive, so toggling resumes from the
    /// current on/off phase with no new delay.
    /// </summary>
    public void Reset()
    {
        LocalTime = 0.0f;
        Count = 0;
        StackTime = 0.0f;
    }

    public void SetSwitchOnOff(float fDelayTime, int nCount, float fTotalTime, float fTickTime)
    {
        Target = transform.GetComponent<UILabel>();
        DelayTime = fDelayTime;
        SwitchCount = nCount;
        TotalTime = fTotalTime;
        TickTime = fTickTime;
    }

    //Update is called once per frame
    void Update()
    {
        StackTime += Time.deltaTime;
        LocalTime += Time.deltaTime;
        DelayTime -= Time.deltaTime;

        if (DelayTime < 0.0f)
        {
            if (LocalTime >= TickTime)
            {
                // The first toggle turns the label off, because bActive starts from activeSelf,
                // which is true while enabled. With SwitchCount 3 the label goes off, on, off.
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
