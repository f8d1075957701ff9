/*
 * Plays two looping background effects while enabled. Every 8 seconds the blink objects turn on in
 * order and then off from the last one back. Every 3.5 seconds, 5 or 6 randomly chosen star
 * animations restart. OnEnable hides everything and starts both coroutines, and OnDisable stops
 * them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FullSizeCardBgEffectPlayer : MonoBehaviour
{
    private const float BlinkTerm = 0.025f;

	public List<GameObject> m_BlinkObjs;
	public List<UISpriteAnimationInstant> m_StarAniList;

    private List<int> m_StarAniIdxList = new List<int>();

    void Start()
    {
        // Seeds Unity's random generator from the time since startup, in milliseconds.
        Random.seed = (int)(Time.time * 1000f);
    }

    void OnEnable()
    {
        foreach (GameObject ob in m_BlinkObjs)
            ob.SetActive(false);
        StartCoroutine(BlinkRoutine());

        m_StarAniIdxList.Clear();
        foreach (UISpriteAnimationInstant ani in m_StarAniList)
        {
            ani.enabled = false;
            ani.gameObject.SetActive(false);
        }
        StartCoroutine(StarAniRoutine());
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

	IEnumerator StarAniRoutine()
	{
        int cnt = 0;
        int idxOfIdx = 0;

		while(true)
		{
			yield return new WaitForSeconds(3.5f);

            m_StarAniIdxList.Clear();
            for (int i = 0; i < m_StarAniList.Count; ++i)
            {
                m_StarAniIdxList.Add(i);
            }

            // The integer Random.Range excludes its upper bound, so cnt is 5 or 6. Each picked
            // index is removed, so no star restarts twice in one round, and m_StarAniList needs at
            // least six entries.
            cnt = Random.Range(5, 7);
            for (int i = 0; i < cnt; ++i)
            {
                idxOfIdx = Random.Range(0, m_StarAniIdxList.Count);
                m_StarAniList[m_StarAniIdxList[idxOfIdx]].Reset();
                m_StarAniIdxList.RemoveAt(idxOfIdx);
            }
		}
	}

    IEnumerator BlinkRoutine()
    {
		bool isActive = false;

        while(true)
        {
            yield return new WaitForSeconds(8f);

            float tm = Time.time;

            for (int i = 0; i < m_BlinkObjs.Count; ++i)
            {
				// Object i turns on once i BlinkTerm intervals have passed; until then the loop
				// waits a fixed-update step and retries the same i. For example, object 4 lights
				// after 0.1 s.
				isActive = (int)((Time.time - tm) / BlinkTerm) >= i;

                m_BlinkObjs[i].SetActive(isActive);

                if (!isActive)
                {
                    yield return new WaitForFixedUpdate();
                    --i;
                }
            }

            tm = Time.time;

            for (int i = 0; i < m_BlinkObjs.Count; ++i)
            {
				// Objects turn off from the last one back: object Count-1-i goes off once i
				// intervals have passed. With 10 objects, index 0 goes off after 0.225 s.
				isActive = (int)((Time.time - tm) / BlinkTerm) < i;

                m_BlinkObjs[m_BlinkObjs.Count - 1 - i].SetActive(isActive);

                if (isActive)
                {
                    yield return new WaitForFixedUpdate();
                    --i;
                }
            }
        }
    }
}
