/*
 * Shows a spirit stone during a reveal effect. Assigning StoneInfo turns the object on and draws
 * the stone sprite, an element-coloured rune, and an optional element icon and rarity label, then
 * plays the rarity stars. The stars use a chain of ShowStar coroutines, and each one is started
 * when the previous star's scale tween finishes. The camera keeps shaking until the last star
 * starts; then RarityStarEnd is set on the shared ShowEffect and a glow loops from star to star.
 * showingStar is the shared progress index.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ShowEffectStone : MonoBehaviour {
    // 코어
    public UISprite         m_StoneSpr          = null;
    public UISprite         m_RuneSpr           = null;
    public GameObject       m_RarityStars       = null;
    public GameObject       m_RarityElementObj  = null;

    // 카메라 흔들림
    public CCameraShakeLocal    m_CameraL       = null;


    /// <summary>
    /// The table is static, so every instance shares it, and it is filled on first use.
    /// </summary>
    static Dictionary<eChElement, Color> m_RuneColorDic = new System.Collections.Generic.Dictionary<eChElement, Color>();

    public ShowEffect m_Effect = null;
    bool m_bStarted = false;
    float m_WidthPerStar = 20.25f;
    int showingStar = -1;

    SpiritStone m_StoneInfo;
    public SpiritStone StoneInfo
    {
        get { return m_StoneInfo; }
        set { 
            m_StoneInfo = value;
            // The object is turned on before Render because StartCoroutine in SetRarityStar needs
            // an active object; a null value just hides it.
            gameObject.SetActive(value != null);
            if (value != null)
                Render();
        }
    }

    void Start()
    {
        if (m_bStarted)
            return;
        m_bStarted = true;

        m_WidthPerStar = 20.25f;

        // Inactive stars are included; StartStarGlow later replaces the handlers on the Eff glows.
        UISpriteAnimationInstant[] comps = m_RarityStars.GetComponentsInChildren<UISpriteAnimationInstant>(true);
        foreach (UISpriteAnimationInstant ani in comps) 
        {
            UISpriteAnimationInstant thisAni = ani;
            ani.OnFinished = () => {
                thisAni.Invoke("Reset", 0.5f);
            };
        }
    }

    void Render()
    {
        m_StoneSpr.spriteName = StoneInfo.ItemInfo.It_Icon_image;

        string rune = StoneInfo.ItemInfo.It_Icon_word_Name;
        // A null rune name hides the rune sprite.
        m_RuneSpr.gameObject.SetActive(rune != null);
        if (rune != null)
        {
            m_RuneSpr.spriteName = rune;
            m_RuneSpr.color = GetRuneColor(StoneInfo.ItemInfo.It_Element);
        }
        
        // This object is optional; when set, it needs children named "ElementIcon" and
        // "RarityLabel".
        if (m_RarityElementObj != null)
        {
            m_RarityElementObj.transform.Find("ElementIcon").GetComponent<UISprite>().spriteName = ResourceManager.Instance.GetElementIconSprName(StoneInfo.ItemInfo.It_Element);
            m_RarityElementObj.transform.Find("RarityLabel").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText(StoneInfo.ItemInfo.RarityTxtID);
        }

        SetRarityStar(StoneInfo.ItemInfo.It_Value);
    }

    Color GetRuneColor(eChElement element)
    {
        // The table is filled once. Callers must pass one of these five elements, because the
        // dictionary indexer throws for a missing key.
        if ( m_RuneColorDic.Count == 0 )
        {
            m_RuneColorDic.Add( eChElement.fire,       new Color(1f, 0f, 0f) );
            m_RuneColorDic.Add( eChElement.wind,       new Color(0.72156864f, 1f, 0.1254902f) );
            m_RuneColorDic.Add( eChElement.electric,   new Color(0.12156863f, 0.8235294f, 1f) );
            m_RuneColorDic.Add( eChElement.light,      new Color(1f, 0.7294118f, 0f) );
            m_RuneColorDic.Add( eChElement.darkness,   new Color(0.75686276f, 0.1764706f, 1f) );
        }
        return m_RuneColorDic [element];
    }

    void SetRarityStar(int rarity)
    {
        // A stone with no star row skips the star sequence, so this object never sets
        // RarityStarEnd.
        if (m_RarityStars == null)
            return;

        showingStar = -1;

        Transform starRoot = m_RarityStars.transform;
        for (int i = 0; i < starRoot.childCount; ++i)
        {
            Transform star = starRoot.GetChild(i);
            star.gameObject.SetActive(false);
        }

        if (rarity > 0)
        {
            Vector3 localPos = starRoot.localPosition;
            // Stars are 20.25 apart, e.g. with 5 stars x = -20.25 × 4 = -81.
            localPos.x = -1f * m_WidthPerStar * (rarity - 1);
            starRoot.localPosition = localPos;
            StartCoroutine(ShowStar(rarity));
        }
    }

    IEnumerator ShowStar(int rarity)
    {
        // Each star waits 0.2 s before it appears.
        yield return new WaitForSeconds(0.2f);
        showingStar++;
        if (showingStar >= rarity)
            yield break;

        // With more than four stars, the special sounds and the stronger first shake are used.
        bool IsSpecialRarity = rarity > 4;

        // Children must be named "0", "1", … and each needs a TweenScale and a "Bg" child that
        // holds a TweenAlpha.
        GameObject star = m_RarityStars.transform.Find(showingStar.ToString()).gameObject;
        TweenScale sc = star.GetComponent<TweenScale>();
        if (showingStar == (rarity-1)) // 마지막 별 연출
        {
            // Writes to the shared ShowEffect, so m_Effect must be assigned before any star is
            // shown.
            sc.onFinished = (UITweener tw) => {
                CSoundManager.Instance.PlaySound(IsSpecialRarity ? "snd_show_effect_special_starfall" : "snd_show_effect_normal_starfall", true);
                m_Effect.RarityStarEnd = true;
                StartStarGlow();
            };
        }
        else
        {
            sc.onFinished = (UITweener tw) => {
                CSoundManager.Instance.PlaySound(IsSpecialRarity ? "snd_show_effect_special_starfall" : "snd_show_effect_normal_starfall", true);
                StartCoroutine(ShowStar(rarity));
            };
        }
        
        sc.Reset();
        sc.Play(true);

        // The shake is set up on the first star only. Its end callback repeats a normal shake
        // while showingStar is below rarity - 1; e.g. with rarity 2 it shakes again only while
        // star 0 is the newest.
        if (showingStar == 0)
        {
            m_CameraL.SetEndCameraShakeAction(()=>{
                if (showingStar < rarity-1)
                {
                    m_CameraL.enabled = true;
                    m_CameraL.Shake(false);
                }
            });
            m_CameraL.enabled = true;
            m_CameraL.Shake(IsSpecialRarity);
        }
        TweenAlpha al = star.transform.Find("Bg").gameObject.GetComponent<TweenAlpha>();
        al.Reset();
        al.Play(true);

        star.SetActive(true);

        yield return null;
    }

    void StartStarGlow()
    {
        GameObject eff = null;
        UISpriteAnimationInstant stAni = null;
        // This is called after the last star, so the loop covers every shown star.
        for (int i=0; i<=showingStar; i++) {
            eff = m_RarityStars.transform.Find(i.ToString()).Find("Eff").gameObject;
            UISpriteAnimationInstant ani = eff.GetComponent<UISpriteAnimationInstant>();
            if (i == 0) 
                stAni = ani;
            // Each glow hands off to the next star when it finishes, and the last hands back to
            // the first; this loop is started by the Reset below.
            if (i != showingStar) {
                GameObject nextEff = m_RarityStars.transform.Find((i + 1).ToString()).Find("Eff").gameObject;
                ani.OnFinished = new System.Action(() => {
                    nextEff.GetComponent<UISpriteAnimationInstant> ().Reset ();
                });
            }
            else {
                ani.OnFinished = new System.Action(() => {
                    stAni.Reset();
                });
            }
            eff.SetActive(true);
        }
        stAni.Reset();
    }



}
