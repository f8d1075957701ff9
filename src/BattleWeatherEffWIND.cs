/*
 * Shows three wind effect groups one after another. Group 0 appears at Start, group 1 one second
 * later and group 2 one second after that, all run by a single coroutine.
 */
using UnityEngine;
using System.Collections;

public class BattleWeatherEffWIND : BattleWeatherEffBase
{
    public GameObject EffectGroup0;
    public GameObject EffectGroup1;
    public GameObject EffectGroup2;
	// Use this for initialization
	void Start ()
    {
        EffectGroup0.SetActive(true);
        EffectGroup1.SetActive(false);
        EffectGroup2.SetActive(false);

        StartCoroutine(EnableGroup1());
	}

    private IEnumerator EnableGroup1()
    {
        yield return new WaitForSeconds(1f);

        EffectGroup1.SetActive(true);

        // This wait starts after group 1 is shown, so group 2 appears two seconds after Start.
        yield return new WaitForSeconds(1f);

        EffectGroup2.SetActive(true);
    }
}
