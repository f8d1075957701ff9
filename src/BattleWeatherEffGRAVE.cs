/*
 * Hides every child effect on Awake, then from the frame after Start turns on random children with
 * random gaps of 0 to 0.5 s. It stops once all children are active, and a pick that lands on an
 * already active child just adds another round.
 */
using UnityEngine;
using System.Collections;

public class BattleWeatherEffGRAVE : BattleWeatherEffBase
{
    public Transform ParentEffects;

	void Awake()
    {
        foreach (Transform curTransform in ParentEffects)
            curTransform.gameObject.SetActive(false);
	}
	
	// Use this for initialization
	void Start()
    {
        StartCoroutine(EnableChildObject());
	}

    IEnumerator EnableChildObject()
    {
        yield return null;

        while (true)
        {
            // The int overload of Random.Range excludes the maximum, so every child index can be
            // picked.
            int nIndex = Random.Range(0, ParentEffects.childCount);
            ParentEffects.GetChild(nIndex).gameObject.SetActive(true);
            float fDelay = Random.Range(0f, 0.5f);
            yield return new WaitForSeconds(fDelay);

            /// 몽땅 활성화 되었나 조사
            bool bAllActive = true;
            for (int i = 0; i < ParentEffects.childCount; i++)
            {
                if (ParentEffects.GetChild(i).gameObject.activeSelf == false)
                {
                    bAllActive = false;
                    break;
                }
            }

            if(bAllActive == true)
                break;
        }
    }
}
