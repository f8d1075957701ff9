/*
 * Animates a night sky. MoveRoutine scrolls the sky texture sideways every frame, and
 * MeteorGenRoutine rolls chances at a fixed interval to start one or two meteors from a pool of
 * inactive ones. StartMove restarts both coroutines together and runs on each enable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SkyPerformBehaviour : MonoBehaviour 
{
    public UITexture m_SkyTexture;
    public List<MeteorPerformBehaviour> m_MeteorList;

    public float m_MovSkyPixelPerSec = 20.0f;
    public float m_MeteorGenInterval = 3.0f; // 유성우 생성 간격
    public int m_MeteorGenPercent = 40;       // 유성우 생성 확률
    public int m_DoubleMeteorPercent = 25;    // 유성 두개가 이어질 확률

	void OnEnable() 
    {
        System.DateTime dateTime = System.DateTime.Now;
        // Reseeds Unity's shared random generator from the clock on every enable.
        Random.seed = dateTime.Millisecond + dateTime.Second;
        StartMove();
    }

    public void StartMove() 
    {
        // Stopping first keeps repeated StartMove calls from running duplicate routines.
        StopAllCoroutines();
        StartCoroutine(MoveRoutine());
        StartCoroutine(MeteorGenRoutine());
    }

    IEnumerator MoveRoutine()
    {
        while (true) {
            yield return null;
            Rect tmpRect = m_SkyTexture.uvRect;
            // 1138 == 총 이미지 길이
            tmpRect.x += (m_MovSkyPixelPerSec / 1138.0f) * Time.deltaTime;
            // At 20 px/s over 1138 px, x grows by about 0.0176 per second and wraps after roughly
            // 57 seconds; the modulo keeps it below 1.
            tmpRect.x %= 1.0f;
            m_SkyTexture.uvRect = tmpRect;
        }
    }

    IEnumerator MeteorGenRoutine()
    {
        while (true) {
            yield return new WaitForSeconds(m_MeteorGenInterval);

            if (Util.CheckPercent(m_MeteorGenPercent)) {
                // The double-meteor chance is rolled only after the first chance succeeds.
                if (Util.CheckPercent(m_DoubleMeteorPercent) == true) {
                    GenMeteor(2);
                }
                else {
                    GenMeteor(1);
                }
            }
        }
    }
    void GenMeteor(int cnt)
    {
        foreach (MeteorPerformBehaviour meteor in m_MeteorList) {
            // Only inactive meteors are reused; if fewer than cnt are free, fewer meteors start
            // and nothing is queued.
            if (meteor.gameObject.activeSelf == false) {
                meteor.Gen();
                cnt -= 1;
                if (cnt <= 0) {
                    return;
                }
            }
        }
    }
}
