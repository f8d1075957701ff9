/*
 * Shows a card during a reveal effect. Assigning CardInfo fills in the name, cost, image, frame
 * and background, then starts the rarity stars. Stars appear one at a time through a chain of
 * ShowStar coroutines, and each one is started when the previous star's scale tween finishes. Each
 * star plays a sound, and the camera keeps shaking until the last star begins. When the last star
 * lands, RarityStarEnd is set on the shared ShowEffect and a glow starts that passes from star to
 * star in a loop. showingStar is shared by the coroutine chain, the shake callback and the glow.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class ShowEffectCard : MonoBehaviour {

    // 카드
    public UILabel          m_NameLabel           = null;
    public GameObject       m_RarityStarObj       = null;
    public UILabel          m_CostLabel           = null;
    public UITexture        m_ImgTexture          = null;    
    public UISprite         m_FrameTexture        = null; // 카드 프레임 텍스쳐
    public GameObject       m_Season2Obj          = null; // 시즌2에서 추가된 REC 마크
    public UISprite m_SprBG;
    public UISprite m_CostBarSpr;
    // 레어
    public GameObject       m_RareEffLayerObj     = null; // 레어카드 외곽 연출 레이어
    public GameObject       m_RareEffLayerPlayerObj = null; // SS레어카드 외곽 연출 레이어
    public GameObject       m_RareEffLayerManagerObj = null; // 매니져 SS레어카드 외곽 연출 레이어

    // 카메라 흔들림
    public CCameraShakeLocal    m_CameraL           = null;



    public ShowEffect m_Effect;
    float m_WidthPerStar;
    bool  m_bStarted = false;
    int showingStar = -1;
    InvenCard m_CardInfo;
    /// <summary>
    /// Setting this renders at once, and a null value clears the card.
    /// </summary>
    public InvenCard CardInfo 
    {
        get { return m_CardInfo; }
        set { 
            m_CardInfo = value;
            RenderCard();
        }
    }

    void Start()
    {
        // The guard lets RenderCard run this early when CardInfo is set before Unity calls Start,
        // so the later call does nothing.
        if (m_bStarted)
            return;
        m_bStarted = true;

        m_WidthPerStar = 42f;

        // Inactive children are included, so the Eff glow animations under each star get these
        // handlers too, until StartStarGlow replaces them.
        UISpriteAnimationInstant[] comps = m_RarityStarObj.GetComponentsInChildren<UISpriteAnimationInstant>(true);
        foreach (UISpriteAnimationInstant ani in comps)
        {
            UISpriteAnimationInstant thisAni = ani;
            ani.OnFinished = () => {
                // Schedules the component's own Reset method half a second after each finish.
                thisAni.Invoke("Reset", 0.5f);
            };
        }

        Clear();
    }

    public void Clear() {
        m_ImgTexture.gameObject.SetActive(false);
        m_NameLabel.text = string.Empty;
        // With zero stars, every star is hidden and no coroutine starts.
        SetRarityStar(0, 0);
        m_CostLabel.text = string.Empty;
        // Only the first layer is null-checked, so the player and manager layers must be assigned
        // whenever it is.
        if (m_RareEffLayerObj != null) {
            m_RareEffLayerObj.SetActive(false);
            m_RareEffLayerPlayerObj.SetActive(false);
            m_RareEffLayerManagerObj.SetActive(false);
        }
    }

    void SetRarityStar(int cnt, int evolStep)
    {
        // Sets the index back so the next ShowStar begins at star "0".
        showingStar = -1;

        string spr = ResourceManager.Instance.GetFullSizeCardStarSprName(evolStep);
        Transform starRoot = m_RarityStarObj.transform;
        for (int i = 0; i < starRoot.childCount; ++i)
        {
            Transform star = starRoot.GetChild(i);
            // Every star gets the background sprite for this evolution step before it is hidden.
            star.Find("Bg").GetComponent<UISprite>().spriteName = spr;
            star.gameObject.SetActive(false);
        }

        if (cnt > 0)
        {
            Vector3 localPos = starRoot.localPosition;
            // Moves the row left by one star width for each extra star, e.g. with 3 stars x = -42
            // × 2 = -84.
            localPos.x = -1f * m_WidthPerStar * (cnt - 1);
            starRoot.localPosition = localPos;
            StartCoroutine(ShowStar(cnt));
        }
    }

    IEnumerator ShowStar(int rarity)
    {
        // Each star waits 0.2 s after the previous one finished before it appears.
        yield return new WaitForSeconds(0.2f);
        showingStar++;
        if (showingStar >= rarity)
            yield break;

        // With more than four stars, the special sounds and a stronger first shake are used.
        bool IsSpecialRarity = rarity > 4;

        // Stars must be children named by index ("0", "1", …), each with a TweenScale and a "Bg"
        // child that carries a TweenAlpha.
        GameObject star = m_RarityStarObj.transform.Find(showingStar.ToString()).gameObject;
        TweenScale sc = star.GetComponent<TweenScale>();
        if (showingStar == (rarity-1)) // 마지막 별 연출
        {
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

        // The shake is set up only for the first star. Its end callback shakes again, non-special,
        // while another star is still to come; e.g. with 3 stars it shakes again while showingStar
        // is 0 or 1.
        if (showingStar == 0)
        {
            m_CameraL.SetEndCameraShakeAction(()=>{
                if (showingStar<rarity-1) {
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

        // This runs after the last star, so showingStar is the last index and every shown star
        // gets a glow.
        for (int i=0; i<=showingStar; i++) {
            eff = m_RarityStarObj.transform.Find(i.ToString()).Find("Eff").gameObject;
            UISpriteAnimationInstant ani = eff.GetComponent<UISpriteAnimationInstant>();
            if (i == 0) 
                stAni = ani;
            // Each glow's finish resets the next star's glow, and the last one resets the first,
            // so the glow circles the row; the Reset on the first after the loop sets it going.
            if (i != showingStar) {
                GameObject nextEff = m_RarityStarObj.transform.Find((i + 1).ToString()).Find("Eff").gameObject;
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

    void RenderCard()
    {
        if (CardInfo == null) {
            Clear();
            return;
        }

        // CardInfo may be set before Unity's Start runs, so Start is called now to set the star
        // width and register the star callbacks.
        if (!m_bStarted)
            Start();

        bool isManager = CardInfo.CharInfo.Ch_Position.IsManager();

        // 코스트
        if (isManager) {
            m_CostLabel.text = string.Empty;
            m_CostBarSpr.gameObject.SetActive(false);
        } else {
            m_CostLabel.text = CardInfo.CharInfo.Ch_Cost.ToString();
            m_CostBarSpr.gameObject.SetActive(true);
        }

        // 카드 이미지
        m_ImgTexture.gameObject.SetActive(true);
        // The texture stays hidden while the image loads, and Close turns it back on.
        m_ImgTexture.enabled = false;

        string cimgName = ResourceManager.Instance.GetCardImageCSName(CardInfo);
        SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(m_ImgTexture.gameObject, cimgName,
                typeof(UITexture), eASSETSHADER.NONE);
        
        // 이름
        m_NameLabel.text = string.Format("[FEF26D][{0}][-] {1}", string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_level"), CardInfo.Lv), SingletonBehaviour<DBManager>.Instance.GetText(CardInfo.CharInfo.Ch_Name_ID_Symbol));
        
        // 별
        if (CardInfo.CharInfo.Ch_Sorttype_Enum == eChSortType.SPECIAL_CARD && !CardInfo.CharInfo.IsRecallReward)
            SetRarityStar(CardInfo.CharInfo.Ch_Value, 0);
        else
            SetRarityStar(CardInfo.TotalValue, CardInfo.CharInfo.GetCurEvolStep());
        
        // 카드 프레임
        m_FrameTexture.spriteName = ResourceManager.Instance.GetCharCardFrameImgSprName(CardInfo.CharInfo.Ch_Element, CardInfo.CharInfo.Ch_Value, isManager);

        // season2 rec 마크
        if(m_Season2Obj != null)
            m_Season2Obj.SetActive(false);

        // 레어 외곽
        if (m_RareEffLayerObj != null) {
            m_RareEffLayerObj.SetActive(false);
            m_RareEffLayerPlayerObj.SetActive(false);
            m_RareEffLayerManagerObj.SetActive(false);
        }

        m_SprBG.spriteName = ResourceManager.Instance.GetCardFrameBackSpriteName(CardInfo.CharInfo.Ch_Element, CardInfo.CharInfo.Ch_Value, isManager, false);
    }

    void OnDisable()
    {
        // Turns off the rare outline layers each time the object is disabled.
        if (m_RareEffLayerObj != null) {
            m_RareEffLayerObj.SetActive(false);
            m_RareEffLayerPlayerObj.SetActive(false);
            m_RareEffLayerManagerObj.SetActive(false);
        }
    }

    public void Close()
    {
        // Shows the image texture again after RenderCard hid it.
        m_ImgTexture.enabled = true;
    }
}
