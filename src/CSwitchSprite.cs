/*
 * Shows one sprite of SwitchList at a time and moves to the next each TickTime. Once TotalTime has
 * passed it deactivates the GameObject. OnEnable restarts both clocks and hides every sprite.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 오브젝트의 스프라이트를 TotalTime 동안 tick 마다 On / Off 해준다.
/// </summary>
public class CSwitchSprite : MonoBehaviour
{
    public float TotalTime = 0.0f;
    public float TickTime = 0.0f;
    public List<UISprite> SwitchList = new List<UISprite>();

    private float LocalTickTime = 0.0f;
    private float LocalTotalTime = 0.0f;
    private int EnableIndex = 0;

    void OnEnable()
    {
        LocalTickTime = 0.0f;
        LocalTotalTime = 0.0f;
        EnableIndex = 0;

        InitSwitchList();
    }

    private void InitSwitchList()
    {
        for (int i = 0; i < SwitchList.Count; ++i)
        {
            SwitchList[i].enabled = false;
        }
    }
    
    private void Update()
    {
        LocalTickTime += Time.deltaTime;
        LocalTotalTime += Time.deltaTime;

        if (LocalTotalTime >= TotalTime)
        {
            gameObject.SetActive(false);
            return;
        }

        if (LocalTickTime >= TickTime)
        {
            LocalTickTime = 0.0f;

            InitSwitchList();

            // The index advances before enabling, so with three sprites the order is 1, 2, 0, 1.
            // All the sprites stay hidden until the first tick.
            EnableIndex += 1;
            if (EnableIndex >= SwitchList.Count)
            {
                EnableIndex = 0;
            }

            SwitchList[EnableIndex].enabled = true;
        }
    }
}
