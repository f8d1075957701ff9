/*
 * Loops both background list tweens by replaying each one when it ends. The first tween runs
 * DisableSweat at action 0 and EnableSweat at action 1, toggling the sweat effects, which start
 * hidden.
 */
using UnityEngine;

public class BattleWeatherEffHOT : BattleWeatherEffBase
{
	public GameObject ParentEffects;

	public CListTween[] arBGListTween = new CListTween[2];

    // Use this for initialization
    void Awake()
    {
		for(int i = 0; i < arBGListTween.Length; i++)
		{
			arBGListTween[i].EndListTween = EndBGListTween;
		}

		arBGListTween[0].AddAction(0, DisableSweat);
		arBGListTween[0].AddAction(1, EnableSweat);

        ParentEffects.SetActive(false);
	}

	void EndBGListTween(CListTween listtween)
	{
		listtween.Replay();
	}

	void DisableSweat()
	{
		ParentEffects.SetActive (false);
	}

	void EnableSweat()
	{
		ParentEffects.SetActive (true);
	}
}
