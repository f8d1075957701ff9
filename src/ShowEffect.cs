/*
 * Plays a chained reveal for a card or a spirit stone, each tween's onFinished starting the next
 * step. The elements' scale leads through the slot fade and slot scale, which also starts the back
 * light, to the reward and rarity text. The elements' alpha leads through zodiac scale and mid
 * light scale to the spin in Update. Rarity text waits until other code sets RarityStarEnd. The
 * end comes after m_EndDelay, or on a click when the delay is 0. Both paths run the end action
 * once, and ResetAni rewinds everything.
 */
using UnityEngine;
using System;
using System.Collections;

public class ShowEffect : MonoBehaviour 
{
    /// <summary>
    /// This is the pause between reward steps, and between the end action and the reset.
    /// </summary>
    const float gapF = 0.15f;

    public GameObject m_Elements;
    public GameObject m_Zodiacs;
    public GameObject m_MidLight;
    public GameObject m_SlotParent;
    public GameObject m_BackLight;
    public GameObject m_Reward;
    public GameObject m_StarSpread;
    public GameObject m_RarityTextParent;
    public UILocalizeSprite m_RarityText;
    public GameObject m_LegendIconParent;
    public GameObject m_LegendTextParent;
    public UILocalizeSprite m_LegendIcon;
    public UILocalizeSprite m_LegendText;
    public CCameraShakeLocal m_CameraShake;

    /// <summary>
    /// This chooses the CardSlot or StoneSlot child and the Card or Stone reward child. ResetAni
    /// reads its current value to hide the matching reward.
    /// </summary>
    bool m_CardF = false;
    GameObject m_Slot;
    int m_Rarity;
    float m_EndDelay = 0f;
    Action m_EndAction;
    Action m_EndPlayRarityTextInAction;
    /// <summary>
    /// Other code sets this to true, and PlayRarityTextIn polls it before continuing.
    /// </summary>
    public bool RarityStarEnd { get; set; }

    InvenCard m_InvenCard;
    SpiritStone m_SpiritStone;

	void OnClickEnd()
	{
		// The button is disabled first so later clicks stop calling OnClickEnd. The end action is
		// nulled after use so it runs only once.
		gameObject.GetComponent<UIButtonMessage>().enabled = false;
		if (m_EndAction != null) {
			m_EndAction();
			m_EndAction = null;
		}
		
		ResetAni();
	}

    public void StartCardAni(InvenCard card, Action endAction, Action endPlayRarityTextInAction = null, float? endDelay = null)
    {
        // A null delay becomes 0, which makes HideEffect wait for a click instead of a timer.
        m_EndDelay = endDelay == null ? 0 : endDelay.Value;
		
        gameObject.collider.enabled = true;

        m_CardF = true;
        // TotalValue for cards and It_Value for stones feed the same rarity sprite choice.
        m_Rarity = card.TotalValue;
        m_InvenCard = card;
        m_EndAction = endAction;
        m_EndPlayRarityTextInAction = endPlayRarityTextInAction;
        // m_CardF was just set, so this always finds CardSlot.
        m_Slot = m_SlotParent.transform.Find(m_CardF ? "CardSlot" : "StoneSlot").gameObject;
        RarityStarEnd = false;
        PlayElementIn();
    }

    public void StartStoneAni(Item itemInfo, Action endAction)
    {
        gameObject.collider.enabled = true;

        m_CardF = false;
        m_Rarity = itemInfo.It_Value;
        // m_EndDelay is not touched here, so the value StartCardAni last set still applies (0
        // before any card run).
        m_SpiritStone = new SpiritStone(0, itemInfo.Key);
        // m_InvenCard is null, so the legend branches are skipped for stones.
        m_InvenCard = null;
        m_EndAction = endAction;
        m_Slot = m_SlotParent.transform.Find(m_CardF ? "CardSlot" : "StoneSlot").gameObject;
        RarityStarEnd = false;
        PlayElementIn();
    }

    IEnumerator HideEffect()
    {
		// With zero delay, the root's UIButtonMessage is armed to call OnClickEnd and this
		// coroutine ends. The player's click finishes the effect.
		if (m_EndDelay == 0f) {
			gameObject.GetComponent<UIButtonMessage>().enabled = true;
			gameObject.GetComponent<UIButtonMessage>().functionName = "OnClickEnd";
			yield break;
		}

        // For example, a delay of 1.5 runs the end action after 1.5 s and resets at about 1.65 s.
        yield return new WaitForSeconds(m_EndDelay);
        if (m_EndAction != null) {
            m_EndAction();
            m_EndAction = null;
        }
        yield return new WaitForSeconds(gapF);
        ResetAni();
    }

    IEnumerator PlayRarityTextIn()
    {
        // Checks once per fixed update until RarityStarEnd is true.
        while (true) {

            if(RarityStarEnd) break;

            yield return new WaitForFixedUpdate();
        }

        TweenScale sc = m_RarityTextParent.GetComponent<TweenScale>();

        // Legend cards follow the rarity text pop with the legend effect, and others with the
        // flashing text. Both branches start HideEffect and fire the rarity-text action once.
        if(m_InvenCard != null && m_InvenCard.CharInfo.Ch_Legend == 1) {

            sc.onFinished = (tw) =>
            {
                StartCoroutine(PlayLegendEffect());
                StartCoroutine(HideEffect());

                if (m_EndPlayRarityTextInAction != null)
                {
                    m_EndPlayRarityTextInAction();
                    m_EndPlayRarityTextInAction = null;
                }
            };

        }
        else {
            sc.onFinished = (tw) =>
            {
                StartCoroutine(PlayRarityTextFlip());
                StartCoroutine(HideEffect());

                if (m_EndPlayRarityTextInAction != null)
                {
                    m_EndPlayRarityTextInAction();
                    m_EndPlayRarityTextInAction = null;
                }
            };
        }

        sc.Reset();
        sc.Play(true);

        string img = "newCard_normal";
        // Rarity 1 or 2 shows normal, 3 rare and 4 super rare. Any other value, 0 and 5 or more
        // included, shows ultra super rare.
        switch (m_Rarity) {
            case 1:
            case 2:
                img = "newCard_normal";
                break;
            case 3:
                img = "newCard_rare";
                break;
            case 4:
                img = "newCard_superRare";
                break;
            default:
                img = "newCard_ultraSuperRare";
                break;
        }
		
        m_RarityText.spriteName = img;
		// Stones still run the scale tween, but their rarity text stays hidden.
		m_RarityText.gameObject.SetActive(m_CardF);

        if (m_InvenCard != null && m_InvenCard.CharInfo.Ch_Legend == 1)
        {
            // Legend sprites are set up front so they are correct before PlayLegendEffect starts
            // alternating them.
            m_LegendIcon.spriteName = "legend_icon";
            m_LegendText.spriteName = "package_legend_maintitle";
        }
    }

    IEnumerator PlayRarityTextFlip()
    {
        // This loop never ends by itself. Only StopAllCoroutines in ResetAni stops it, about 0.1 s
        // per shade.
        while (true) {
            yield return new WaitForSeconds(0.1f);
            m_RarityText.color = new Color(0.7f, 0.7f, 0.7f);
            yield return new WaitForSeconds(0.1f);
            m_RarityText.color = Color.white;
        }
    }

    IEnumerator PlayLegendEffect()
    {
		m_CameraShake.enabled = true;
        // The shake starts first, and the legend sound and graphics follow 0.4 s later.
        m_CameraShake.StartShake(100f);
        yield return new WaitForSeconds(0.4f);
        CSoundManager.Instance.PlaySound("snd_card_legend");
		m_LegendIconParent.SetActive(m_CardF);
		m_LegendText.gameObject.SetActive(m_CardF);

        // This expects two TweenScale components: the first one's finish plays the second.
        TweenScale[] scLegendText = m_LegendTextParent.GetComponents<TweenScale>();
        scLegendText[0].onFinished = (tw) =>
        {
            scLegendText[1].Play(true);
        };
        scLegendText[0].Reset();
        scLegendText[0].Play(true);

        TweenScale[] scLegendIcon = m_LegendIconParent.GetComponents<TweenScale>();
        scLegendIcon[0].onFinished = (tw) =>
        {
            scLegendIcon[1].Play(true);
        };
        scLegendIcon[0].Reset();
        scLegendIcon[0].Play(true);

        // A one-frame wait comes before and after starting the rarity text move.
        yield return null;
        TweenPosition posRarityTextParent = m_RarityTextParent.GetComponent<TweenPosition>();
        posRarityTextParent.Reset();
        posRarityTextParent.Play(true);
        yield return null;

        // Alternates the two legend sprite pairs every 0.1 s until ResetAni stops the coroutine.
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            m_LegendIcon.spriteName = "legend_icon";

            m_LegendText.spriteName = "package_legend_maintitle";
            yield return new WaitForSeconds(0.1f);
            m_LegendIcon.spriteName = "legend_icon02";
            m_LegendText.spriteName = "package_legend_maintitle02";
        }
    }

    void PlayElementIn()
    {
        CSoundManager.Instance.PlaySound("snd_show_effect_get");

        // The two tweens on m_Elements start two parallel branches of the chain.
        TweenScale ScE = m_Elements.GetComponent<TweenScale>();
        ScE.onFinished = PlaySlotIn;
        ScE.Reset();
        ScE.Play(true);

        TweenAlpha TaE = m_Elements.GetComponent<TweenAlpha>();
        TaE.onFinished = PlayZodiacIn;
        TaE.Reset();
        TaE.Play(true);
    }

    void PlayZodiacIn(UITweener tw)
    {
        TweenScale ScZ = m_Zodiacs.GetComponent<TweenScale>();
        ScZ.onFinished = PlayMidLightIn;
        ScZ.Reset();
        ScZ.Play(true);
    }

    void PlayMidLightIn(UITweener tw)
    {
        TweenScale ScM = m_MidLight.GetComponent<TweenScale>();
        ScM.onFinished = PlayRotate;
        ScM.Reset();
        ScM.Play(true);
    }

    void PlayRotate(UITweener tw)
    {
        PlayMidLightRotate();
        PlayZodiacRotate();
    }

    bool MidLightRotateStart = false;
    /// <summary>
    /// Both spins start at 0.01 and speed up in Update.
    /// </summary>
    const float c_startRotation = 0.01f;
    float dLightRotation;
    void PlayMidLightRotate()
    {
        MidLightRotateStart = true;
        dLightRotation = c_startRotation;
    }
    float dZodiacRotation;
    bool ZodiacRotateStart = false;
    void PlayZodiacRotate()
    {
        ZodiacRotateStart = true;
        dZodiacRotation = c_startRotation;
    }
    const float c_deltaLimit = 190f;
    const float c_deltaIncrease = 100f;

    void Update()
    {
        if (ZodiacRotateStart)
        {
            m_Zodiacs.transform.Rotate(Vector3.back * Time.deltaTime, dZodiacRotation);
            // Lerp(0, d, t) with t clamped to 1 gives d·t. At 60 fps t is about 1.67, so clamped
            // to 1, and the speed doubles each frame (0.01, 0.02, 0.04…) up to 190.
            dZodiacRotation += Mathf.Lerp(0, dZodiacRotation, c_deltaIncrease * Time.deltaTime);
            dZodiacRotation = Mathf.Min(dZodiacRotation, c_deltaLimit);
        }
        if (MidLightRotateStart)
        {
            // The mid light turns opposite to the zodiacs. At 60 fps, 50·dt ≈ 0.83, so the speed
            // grows about 1.83 times per frame up to 95.
            m_MidLight.transform.Rotate(Vector3.back * Time.deltaTime, -1 * dLightRotation);
            dLightRotation += Mathf.Lerp(0, dLightRotation, 50 * Time.deltaTime);
            dLightRotation = Mathf.Min(dLightRotation, 95f);
        }
    }

    void PlaySlotIn(UITweener tw)
    {
        // The slot is switched on here because ResetAni leaves it inactive.
        m_Slot.SetActive(true);
        TweenAlpha TaS = m_Slot.GetComponent<TweenAlpha>();
        TaS.onFinished = PlaySlotScale;
        TaS.Reset();
        TaS.Play(true);
    }

    void PlaySlotScale(UITweener tw)
    {
        TweenScale ScS = m_Slot.GetComponent<TweenScale>();
        ScS.onFinished = ShowReward;
        ScS.Reset();
        ScS.Play(true);
        PlayBackLightIn();
    }

    void ShowReward(UITweener tw)
    {
        StartCoroutine(PlaySlotOut());
    }

    IEnumerator PlaySlotOut()
    {
        yield return new WaitForSeconds(gapF);

        GameObject reward = m_Reward.transform.Find(m_CardF ? "Card" : "Stone").gameObject;
        reward.SetActive(true);

        if(m_CardF) {
            reward.GetComponent<ShowEffectCard>().CardInfo = m_InvenCard;
        }
        else {
            reward.GetComponent<ShowEffectStone>().StoneInfo = m_SpiritStone;
        }

        m_StarSpread.gameObject.SetActive(true);
        m_StarSpread.particleSystem.Play();
        yield return new WaitForSeconds(gapF);
        TweenAlpha TaSOut = m_Slot.GetComponent<TweenAlpha>();
        // The callback is cleared before playing in reverse, so the fade-out does not start
        // PlaySlotScale again.
        TaSOut.onFinished = null;
        TaSOut.Reset();
        TaSOut.Play(false);

        StartCoroutine(PlayRarityTextIn());
    }

    void PlayBackLightIn()
    {
        TweenScale ScB = m_BackLight.GetComponent<TweenScale>();
        ScB.onFinished = PlayBackLightFlip;
        ScB.Reset();
        ScB.Play(true);
    }

    void PlayBackLightFlip(UITweener tw)
    {
        TweenScale ScBL = m_BackLight.transform.Find("BackLightBG").GetComponent<TweenScale>();
        ScBL.Reset();
        ScBL.Play(true);
    }

    public void ResetAni()
    {
        // Callbacks are dropped first so nothing pending runs after the reset.
        m_EndAction = null;
        m_EndPlayRarityTextInAction = null;


        

        // Each tween is rewound, has its onFinished cleared and is disabled, so the next Start
        // begins a fresh chain.
        TweenScale ScE = m_Elements.GetComponent<TweenScale>();
        ScE.Reset();
        ScE.onFinished = null;
        ScE.enabled = false;
        TweenAlpha TaE = m_Elements.GetComponent<TweenAlpha>();
        TaE.Reset();
        TaE.onFinished = null;
        TaE.enabled = false;
        ScE = m_Zodiacs.GetComponent<TweenScale>();
        ScE.Reset();
        ScE.onFinished = null;
        ScE.enabled = false;
        ScE = m_MidLight.GetComponent<TweenScale>();
        ScE.Reset();
        ScE.onFinished = null;
        ScE.enabled = false;
        MidLightRotateStart = false;
        dLightRotation = 0;
        ZodiacRotateStart = false;
        dZodiacRotation = 0;

        m_MidLight.transform.localRotation.Set(0, 0, 0, 0);
        m_Zodiacs.transform.localRotation.Set(0, 0, 0, 0);

        // m_Slot is null until an animation has started.
        if (m_Slot != null)
        {
            m_Slot.GetComponent<TweenScale>().Reset();
            m_Slot.SetActive(false);
        }

        ScE = m_BackLight.GetComponent<TweenScale>();
        ScE.Reset();
        ScE.onFinished = null;
        ScE.enabled = false;
        ScE = m_BackLight.transform.Find("BackLightBG").GetComponent<TweenScale>();
        ScE.Reset();
        ScE.onFinished = null;
        ScE.enabled = false;

        m_Reward.transform.Find(m_CardF ? "Card" : "Stone").gameObject.SetActive(false);
        m_StarSpread.particleSystem.Stop();
        m_StarSpread.gameObject.SetActive(false);

        ScE = m_RarityTextParent.GetComponent<TweenScale>();
        ScE.Reset();
        ScE.onFinished = null;
        ScE.enabled = false;
        m_RarityText.gameObject.SetActive(false);
        m_LegendIconParent.SetActive(false);
        m_LegendText.gameObject.SetActive(false);

        // The collider stays off until the next Start call turns it on.
        gameObject.collider.enabled = false;

        // Ends every running coroutine, including the endless flash loops, HideEffect and the
        // RarityStarEnd polling.
        StopAllCoroutines();
    }
}
