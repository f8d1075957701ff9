/*
 * Drives a looping gate animation made of a door, a spinning disk, a blinking disk pattern, a
 * background that moves between fixed points, and sparks that reappear at random. Awake collects
 * the sparks from the children of "Sparks". Every public Start method first calls ResetAni, which
 * stops all tweens and coroutines and hides the sparks, so calling them again never stacks
 * effects. StartCommon then starts the shared disk, spark and background animation. The background
 * tween sets its own onFinished to StartBounceNext, so it keeps playing until ResetAni clears that
 * callback.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ClubGateEffect : MonoBehaviour
{
    /// <summary>
    /// Number of sparks each generator routine owns: routine n drives the sparks at indices n*10 up
    /// to but not including (n+1)*10.
    /// </summary>
    const int PerWave = 10;

    public GameObject m_Door;

    public GameObject m_Disk;
    // Disk Pattern
    public GameObject m_DiskPattern;

    /// <summary>
    /// Replaced in Awake by the SparkEffect components of the "Sparks" children, in child order. It
    /// needs at least 3 * PerWave entries, because StartCommon starts three generator routines.
    /// </summary>
    public SparkEffect[] m_Sparks;
    public Transform[] m_BackPoints;
    public GameObject m_Back;
    public GameObject m_BackEff;

    public float m_SparkMinScale = 0.25f;
    public float m_SparkMaxScale = 1f;
    public float m_SparkMinX = -200f;
    public float m_SparkMaxX = 200f;
    public float m_SparkMinY = -200f;
    public float m_SparkMaxY = 0f;
    public float m_SparkGenTermSec = 2f;
    public int m_SparkGenMinCnt = 10;
    public int m_SparkGenMaxCnt = 20;

    /// <summary>
    /// Index into m_BackPoints of the point the background tween moves from next; it is set back to
    /// 0 in StartBackBounce.
    /// </summary>
    int m_BouncePoint = 0;

    void Awake()
    {
        Transform parent = transform.Find("Sparks");
        int sparkCount = parent.childCount;
        // Child order sets each spark's slot, and so which generator routine uses it.
        m_Sparks = new SparkEffect[sparkCount];
        for (int i = 0; i < sparkCount; i++)
        {
            SparkEffect spark = parent.GetChild(i).GetComponent<SparkEffect>();
            // Finish callback of Play 해제
            spark.OnPlayFinishedFunc = null;

            m_Sparks[i] = spark;
        }
    }

    void StartCommon()
    {
        // Disk rotation
        m_Disk.GetComponent<Tween360Rotation>().Reset();
        m_Disk.GetComponent<Tween360Rotation>().Play(true);

        // Disk Pattern blinking
        m_DiskPattern.GetComponent<TweenAlpha>().Reset();
        m_DiskPattern.GetComponent<TweenAlpha>().Play(true);

        // random Spark generation
        StartCoroutine(GenSparkRoutine(0));
        // The three routines share no sparks because each one works on its own slice of m_Sparks;
        // they differ only in their start delay.
        StartCoroutine(GenSparkRoutine(1));
        StartCoroutine(GenSparkRoutine(2));

        StartBackBounce();

    }

    // Normal 조우시 전투 후 Door 열리는 연출
    public void StartNormal()
    {

        // 다른 연출 Reset
        ResetAni();

        m_Door.SetActive(true);

        m_Door.GetComponent<TweenScale>().Reset();
        m_Door.GetComponent<TweenScale>().Play(true);

        m_Door.transform.Find("EfViolet").gameObject.SetActive(true);

        StartCommon();
    }

    // 조우 전 Door가 닫혀있는 상태
    public void StartPre()
    {
        ResetAni();

        m_Door.SetActive(true);

        m_Door.GetComponent<TweenScale>().Reset();

        m_Door.transform.Find("EfViolet").gameObject.SetActive(false);
    }

    // Search 연출
    public void StartSearch()
    {
        ResetAni();

        m_Door.SetActive(false);

        StartCommon();
    }

    // BattleResult가 승리인 경우
    public void StartWinResult(bool win)
    {
        ResetAni();

        m_Door.SetActive(false);

        if (win)
        {
            StartCommon();
        }
    }

    void StartBackBounce()
    {
        // start Back Bg Alpha Tween
        m_BackEff.GetComponent<TweenAlpha>().Reset();
        m_BackEff.GetComponent<TweenAlpha>().Play(true);

        // start back move
        TweenTransform tw = m_Back.GetComponent<TweenTransform>();
        // Setting the tween's own callback makes each finished move start the next one, so the
        // background cycles with no coroutine.
        tw.onFinished = StartBounceNext;

        // Starting at 0 makes the first move go from point 0 to point 1.
        m_BouncePoint = 0;
        StartBounceNext(tw);
    }

    void StartBounceNext(UITweener tw)
    {
        // With 3 points, calls move 0→1, 1→2, then 2→0 when the index wraps, and repeat.
        Transform prvPoint = m_BackPoints[m_BouncePoint];
        m_BouncePoint++;
        if (m_BouncePoint >= m_BackPoints.Length)
        {
            m_BouncePoint = 0;
        }

        Transform nextPoint = m_BackPoints[m_BouncePoint];
        TweenTransform ttw = tw.GetComponent<TweenTransform>();
        ttw.from = prvPoint;
        ttw.to = nextPoint;
        ttw.Reset();
        ttw.Play(true);
    }

    IEnumerator GenSparkRoutine(int term)
    {
        int start = (term * PerWave);
        int end = ((term + 1) * PerWave);

        if (term == 1)
        {
            yield return new WaitForSeconds(1f);
        }
        if (term == 2)
        {
            yield return new WaitForSeconds(3f);
        }

        while (true)
        {
            // The int overload of Random.Range excludes its upper bound, so the +1 makes
            // m_SparkGenMaxCnt a possible result.
            int cnt = UnityEngine.Random.Range(m_SparkGenMinCnt, m_SparkGenMaxCnt+1);

            for (int i = start; i < end; i++)
            {
                // count check
                if (i > start + cnt)
                {
                    m_Sparks[i].gameObject.SetActive(false);
                    continue;
                }

                m_Sparks[i].gameObject.SetActive(true);

                Transform sparkT = m_Sparks[i].transform;
                float x = UnityEngine.Random.Range(m_SparkMinX, m_SparkMaxX);
                float y = UnityEngine.Random.Range(m_SparkMinY, m_SparkMaxY);
                sparkT.localPosition = new Vector3(x, y, 0f);

                float scale = UnityEngine.Random.Range(m_SparkMinScale, m_SparkMaxScale);
                sparkT.localScale = new Vector3(scale, scale, 1f);

                m_Sparks[i].StartPlay();
            }

            // After the first wave, each routine lays out its sparks again every m_SparkGenTermSec
            // seconds until StopAllCoroutines ends it.
            yield return new WaitForSeconds(m_SparkGenTermSec);
        }
    }

    public void ResetAni()
    {
        m_Door.GetComponent<TweenScale>().ResetAndStop();

        m_Disk.GetComponent<Tween360Rotation>().ResetAndStop();

        m_DiskPattern.GetComponent<TweenAlpha>().ResetAndStop();

        m_BackEff.GetComponent<TweenAlpha>().ResetAndStop();

        // The callback is cleared before the stop so the StartBounceNext chain ends and cannot
        // start another move.
        m_Back.GetComponent<TweenTransform>().onFinished = null;
        m_Back.GetComponent<TweenTransform>().ResetAndStop();

        foreach (SparkEffect spark in m_Sparks)
        {
            spark.gameObject.SetActive(false);
        }

        // This ends the spark routines. Without it, each Start call would add three more
        // generators.
        StopAllCoroutines();
    }
}
