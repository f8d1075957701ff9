/*
 * Blinks a target component by toggling its enabled flag every TickTime after an initial delay,
 * stepping in FixedUpdate. When it is done, it deactivates its GameObject and, if Destory is set,
 * removes only this component. StackTime caps the whole run at TotalTime, and LocalTime spaces the
 * toggles. OnEnable resets the counters but not DelayTime, so a re-enabled object skips the delay
 * unless SetSwitchOnOff runs again.
 */
using UnityEngine;

/// <summary>
/// MonoBehaviour 를 On/Off 로 상태를 바꾸어준다. 끝나면 게임오브젝트를 끈다.
/// </summary>
public class CSwitchOnOff : MonoBehaviour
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
        DelayTime -= Time.fixedDeltaTime;

        if (DelayTime < 0.0f)
        {
            if (LocalTime >= TickTime)
            {
                if (Count < SwitchCount)
                {
                    LocalTime = 0.0f;
                    // Starts from activeSelf, which is true while enabled, so the first toggle
                    // disables Target. With SwitchCount 4 the target goes off, on, off, on.
                    bActive = !bActive;
                    Count++;

                    Target.enabled = bActive;
                }
                else
                {
                    gameObject.SetActive(false);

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
            gameObject.SetActive(false);

            if (Destory)
            {
                Destroy(this);
            }
        }
    }
}
