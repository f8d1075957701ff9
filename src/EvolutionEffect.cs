/*
 * Plays a chained evolution animation for either a character card or a spirit stone. Each step
 * starts tweens and gives one of them a finish callback that starts the next step: wheel, before
 * item, materials, rotating dummies with flashes and cross lights, swap to the after item, wheel
 * bounce, then star particles. m_charEvolf is set by whichever StartEvolutionEffect overload was
 * called and picks the character or stone objects at every branch. ResetEffect stops every tween
 * and hides everything, and it runs at the start of each effect. The caller's onFinish runs once,
 * when the after item's scale tween ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class EvolutionEffect : MonoBehaviour
{
    public GameObject m_befCha;
    public GameObject m_aftCha;
    public GameObject m_befSS;
    public GameObject m_aftSS;
    public GameObject m_Chars;
    public GameObject m_CharSlots;
    public GameObject m_SSs;
    /// <summary>
    /// Material slots for the character branch. Slots past the given material count stay active but
    /// have their sprite atlas cleared.
    /// </summary>
    public List<GameObject> m_mats = new List<GameObject>();
    public List<GameObject> m_matSSs = new List<GameObject>();
    public GameObject m_wheel;
    public GameObject m_wheel_in;
    public GameObject m_Flash;
    /// <summary>
    /// Dummies fade in, rotate and shrink after the materials appear, each through its own
    /// TweenAlphaGroup, Tween360Rotation and TweenScale. Only the one whose name ends in "1" drives
    /// the rest of the chain.
    /// </summary>
    public List<GameObject> m_dummyMats = new List<GameObject>();
    public GameObject m_StarSpread;
    public List<CrossLightEffect> m_CrossLights = new List<CrossLightEffect>();
    /// <summary>
    /// Set when the cross light coroutine starts. Several dummies reach StartDummyRotation, and
    /// this flag lets only the first one start it. ResetEffect clears it.
    /// </summary>
    private bool m_lightEffectF = false;
    /// <summary>
    /// Loop condition for StartCrossLight. StopCrossLight or ResetEffect sets it true, which stops
    /// new cross lights from starting.
    /// </summary>
    private bool m_lightEffectEnd = false;
    public GameObject m_DummyAft;
    public GameObject m_DummyAft_in;

    /// <summary>
    /// Each cross light start draws its rotation from rotMin to rotMax and its scale from scaleMin
    /// to scaleMax.
    /// </summary>
    public float rotMin = 0;
    public float rotMax = 90;
    public float scaleMin = 0.1f;
    public float scaleMax = 1.0f;

    /// <summary>
    /// True for the character branch and false for the spirit stone branch. Every later step of the
    /// chain reads it.
    /// </summary>
    private bool m_charEvolf = true;

    private Action m_onFinish = null;

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void StartEvolutionEffect(InvenCard bef, InvenCard aft, List<InvenCard> mats, Action onFinish)
    {
        // Resetting first keeps tweens and objects from an interrupted effect from carrying over.
        // It deactivates all slot groups, which is why they are turned back on right after.
        ResetEffect();
        m_charEvolf = true;
        m_Chars.SetActive(true);
        m_CharSlots.SetActive(true);

        m_onFinish = onFinish;

        // The before object is activated ahead of the lookup because GetComponentInChildren
        // without an argument skips inactive objects. The after object stays hidden, so its sprite
        // is found with includeInactive set to true.
        m_befCha.SetActive(true);
        Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(m_befCha.GetComponentInChildren<UISprite>(), bef);
        Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(m_aftCha.GetComponentsInChildren<UISprite>(true)[0], aft);

        for (int i = 0; i < m_mats.Count; i++)
        {
            m_mats[i].SetActive(true);

            // Example: with three slots and two materials, slots 0 and 1 get thumbnails and slot 2
            // stays active with no atlas.
            if (i < mats.Count)
            {
                Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(m_mats[i].GetComponentInChildren<UISprite>(), mats[i]);
            }
            else
            {
                m_mats[i].GetComponentInChildren<UISprite>().atlas = null;
            }
        }

        ShowWheel();
    }

    public void StartEvolutionEffect(SpiritStone bef, SpiritStone aft, List<SpiritStone> mats, Action onFinish)
    {
        ResetEffect();
        m_charEvolf = false;
        m_SSs.SetActive(true);

        m_onFinish = onFinish;

        m_befSS.SetActive(true);
        m_befSS.GetComponentInChildren<SpiritStoneBehaviour>().StoneInfo = bef;
        // The after stone is still inactive here, so includeInactive is needed to reach its
        // behaviour.
        m_aftSS.GetComponentsInChildren<SpiritStoneBehaviour>(true)[0].StoneInfo = aft;

        for (int i = 0; i < m_matSSs.Count; i++)
        {
            m_matSSs[i].SetActive(true);
            
            if (i < mats.Count)
            {
                m_matSSs[i].GetComponentsInChildren<SpiritStoneBehaviour>(true)[0].StoneInfo = mats[i];
            }
            else
            {
                m_matSSs[i].GetComponentsInChildren<SpiritStoneBehaviour>(true)[0].StoneInfo = null;
            }
        }

        ShowWheel();
    }

    void ShowWheel()
    {
        TweenScale ts = m_wheel.GetComponent<TweenScale>();
        // The wheel's scale finish starts the next step, while the alpha tween runs alongside with
        // no callback.
        ts.onFinished = ShowBefMat;
        ts.Reset(); ts.Play(true);

        TweenAlpha ta = m_wheel.GetComponent<TweenAlpha>();
        ta.Reset(); ta.Play(true);
    }

    void ShowBefMat(UITweener tw)
    {
        CSoundManager.Instance.PlaySound("snd_info_evolution", true);

        // Picks the before object for the current branch. Its scale finish moves on to the
        // materials.
        GameObject bbb = m_charEvolf ? m_befCha : m_befSS;
        TweenScale ts = bbb.GetComponent<TweenScale>();
        ts.onFinished = ShowMats;
        ts.Reset(); ts.Play(true);

        TweenAlpha ta = bbb.GetComponent<TweenAlpha>();
        ta.Reset(); ta.Play(true);

    }

    void ShowMats(UITweener tw)
    {
        // Only the first material gets the ShowDummy callback, so the next step starts once rather
        // than once per slot. With an empty slot list the chain stops here.
        bool bFirst = true;

        List<GameObject> mats = m_charEvolf ? m_mats : m_matSSs;

        foreach (GameObject m in mats)
        {
            m.SetActive(true);

            TweenScale ts = m.GetComponent<TweenScale>();
            if(bFirst)
            {
                ts.onFinished = ShowDummy;
                bFirst = false;
            }
            ts.Reset(); ts.Play(true);

            TweenAlpha ta = m.GetComponent<TweenAlpha>();
            ta.Reset(); ta.Play(true);
        }

    }

    /// <summary>
    /// Replays the flash fade. ShowDummy calls it by name through Invoke, so renaming it breaks the
    /// delayed call.
    /// </summary>
    void ShowFlash()
    {
        TweenAlpha ta = m_Flash.GetComponent<TweenAlpha>();
        ta.Reset(); ta.Play(true);
    }

    void ShowDummy(UITweener tw)
    {
        foreach (GameObject m in m_dummyMats)
        {
            TweenAlphaGroup ta = m.GetComponent<TweenAlphaGroup>();
            // Each dummy's own fade finish starts its rotation, so StartDummyRotation runs once
            // per dummy.
            ta.onFinished = StartDummyRotation;
            ta.Reset(); ta.Play(true);
        }

        // The flash starts 0.1 seconds after the dummies begin to fade in.
        Invoke("ShowFlash", 0.1f);
        
    }

    void StartDummyRotation(UITweener tw)
    {
        // Hides the material slots now that the dummies cover them, blanking only slots that are
        // still active. Later calls from other dummies find them already inactive and only
        // deactivate them again.
        List<GameObject> hideArr = m_charEvolf ? m_mats : m_matSSs;
        foreach(GameObject obj in hideArr)
        {
            if (obj.activeSelf)
            {
                if (m_charEvolf)
                {
                    obj.GetComponentInChildren<UISprite>().atlas = null;
                }
                else
                {
                    obj.GetComponentInChildren<SpiritStoneBehaviour>().StoneInfo = null;
                }
            }
            obj.SetActive(false);
        }

        // tw is the alpha group of the dummy that finished, so each dummy rotates itself and then
        // goes on to StartDummyHide.
        Tween360Rotation tr = tw.gameObject.GetComponent<Tween360Rotation>();
        tr.onFinished = StartDummyHide;
        tr.Reset(); tr.Play(true);

        if (!m_lightEffectF)
        {
            m_lightEffectF = true;
            m_lightEffectEnd = false;
            StartCoroutine(StartCrossLight());
        }
    }

    void StopCrossLight()
    {
        // Ends the cross light loop, hides the stars and hands control back to the caller.
        // onFinish is cleared after the call so it cannot fire twice.
        m_lightEffectEnd = true;

        m_StarSpread.gameObject.SetActive(false);
        m_StarSpread.particleSystem.Stop();

        if (m_onFinish != null)
        {
            m_onFinish();
            m_onFinish = null;
        }
    }

    IEnumerator StartCrossLight()
    {
        // Every 0.1 seconds, each inactive cross light is restarted with a random rotation and
        // scale, with another 0.1 second wait before each start. Lights that are still active are
        // left to run.
        while (!m_lightEffectEnd)
        {
            yield return new WaitForSeconds(0.1f);

            foreach (CrossLightEffect e in m_CrossLights)
            {
                if (!e.gameObject.activeSelf)
                {
                    yield return new WaitForSeconds(0.1f);
                    e.StartCrossLight(UnityEngine.Random.RandomRange(rotMin, rotMax), UnityEngine.Random.RandomRange(scaleMin, scaleMax));
                }
            }
        }

        // After the loop ends, the coroutine waits in 0.1 second steps until every light is
        // inactive. i-- makes the same index be checked again after each wait.
        for (int i = 0; i < m_CrossLights.Count; i++)
        {
            if (m_CrossLights[i].gameObject.activeSelf)
            {
                yield return new WaitForSeconds(0.1f);
                i--;
            }
        }
    }

    void StartDummyHide(UITweener tw)
    {
        ShowFlash();
        TweenScale ts = tw.gameObject.GetComponent<TweenScale>();
        // Every dummy shrinks, but only the one whose name ends in "1" continues the chain, so the
        // later steps run once.
        if (tw.gameObject.name.EndsWith("1"))
        {
            ts.onFinished = StartWheelBounce;
        }
        ts.Reset(); ts.Play(true);
    }

    void StartWheelBounce(UITweener tw)
    {
        // Swaps in the after object while the inner wheel bounces. The star particles start when
        // the bounce ends.
        StartEvolAfter();

        TweenScale ts = m_wheel_in.GetComponent<TweenScale>();
        ts.onFinished = StartStarSpread;
        ts.Reset(); ts.Play(true);
    }

    void StartStarSpread(UITweener tw)
    {
        m_StarSpread.gameObject.SetActive(true);
        m_StarSpread.particleSystem.Play();
    }

    void StartEvolAfter()
    {
        if (m_charEvolf)
        {
            m_befCha.SetActive(false);
            m_aftCha.SetActive(true);
        }
        else
        {
            m_befSS.SetActive(false);
            m_aftSS.SetActive(true);
        }
        // ResetEffect hid the inner after dummy, so it is activated here. Its scale finish leads
        // to StartDummyAftHide.
        m_DummyAft_in.SetActive(true);

        TweenScale ts = m_DummyAft_in.GetComponent<TweenScale>();
        ts.onFinished = StartDummyAftHide;
        ts.Reset(); ts.Play(true);
    }

    void StartDummyAftHide(UITweener tw)
    {
        // The outer after dummy scales and fades with no callback. The after object's scale end
        // closes the effect through StopCrossLight.
        TweenScale ts = m_DummyAft.GetComponent<TweenScale>();
        ts.Reset(); ts.Play(true);


        GameObject objTw = m_charEvolf ? m_aftCha : m_aftSS;
        ts = objTw.GetComponent<TweenScale>();
        ts.onFinished = (t) =>
        {
            StopCrossLight();
        };
        ts.Reset(); ts.Play(true);



        TweenAlpha ta = m_DummyAft.GetComponent<TweenAlpha>();
        ta.Reset(); ta.Play(true);
    }
    
    public void ResetEffect()
    {
        m_lightEffectF = false;
        // Setting this true stops any cross light loop still running from an earlier effect.
        m_lightEffectEnd = true;

        m_befCha.SetActive(false);
        m_aftCha.SetActive(false);
        m_befSS.SetActive(false);
        m_aftSS.SetActive(false);

        m_StarSpread.gameObject.SetActive(false);
        m_StarSpread.particleSystem.Stop();
        m_DummyAft_in.SetActive(false);

        // Every tween the chain replays is reset and stopped so a new run starts from the first
        // frame.
        m_wheel.GetComponent<TweenScale>().ResetAndStop();
        m_befCha.GetComponent<TweenScale>().ResetAndStop();
        m_aftCha.GetComponent<TweenScale>().ResetAndStop();
        m_befSS.GetComponent<TweenScale>().ResetAndStop();
        m_aftSS.GetComponent<TweenScale>().ResetAndStop();
        m_wheel_in.GetComponent<TweenScale>().ResetAndStop();
        m_DummyAft_in.GetComponent<TweenScale>().ResetAndStop();
        m_DummyAft.GetComponent<TweenScale>().ResetAndStop();

        m_wheel.GetComponent<TweenAlpha>().ResetAndStop();
        m_befCha.GetComponent<TweenAlpha>().ResetAndStop();
        m_befSS.GetComponent<TweenAlpha>().ResetAndStop();
        m_Flash.GetComponent<TweenAlpha>().ResetAndStop();
        m_DummyAft.GetComponent<TweenAlpha>().ResetAndStop();
        
        foreach (GameObject obj in m_mats)
        {
            obj.SetActive(false);
            obj.GetComponent<TweenScale>().ResetAndStop();
            obj.GetComponent<TweenAlpha>().ResetAndStop();
        }

        foreach (GameObject obj in m_matSSs)
        {
            obj.SetActive(false);
            obj.GetComponent<TweenScale>().ResetAndStop();
            obj.GetComponent<TweenAlpha>().ResetAndStop();
        }
        
        foreach (GameObject obj in m_dummyMats)
        {
            obj.GetComponent<TweenAlphaGroup>().ResetAndStop();
            obj.GetComponent<Tween360Rotation>().ResetAndStop();
            obj.GetComponent<TweenScale>().ResetAndStop();
        }
        
        // Cross lights are hidden so the next coroutine finds them all inactive and restarts each.
        foreach (CrossLightEffect cl in m_CrossLights)
        {
            cl.gameObject.SetActive(false);
        }

        m_Chars.SetActive(false);
        m_CharSlots.SetActive(false);
        m_SSs.SetActive(false);

    }

    void OnClickEnd()
    {

    }
}
