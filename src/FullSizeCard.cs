/*
 * Draws an InvenCard as a full-size card: name and level, cost or position icon, rarity stars,
 * plus count, frame, background, rare-effect layers, and a low-resolution image loaded through the
 * asset bundle manager. Setting CardInfo calls RenderCard, which runs Start on demand and calls
 * Clear when the card is null. A high-resolution image is fetched only on request, by adding a
 * CDownloadTexture component. While that download runs, the given button is dimmed and cannot be
 * clicked until the complete or fail callback restores it. After a successful download, the
 * low-resolution image is hidden one frame later.
 */
using System.Collections;
using UnityEngine;

public class FullSizeCard : MonoBehaviour
{
    public UILabel m_NameLabel;
    public GameObject m_RarityStarObj;
    public GameObject m_CostSprObj;
    public UILabel m_CostLabel;
    public UITexture m_ImgTexture;
    public UITexture m_HighImgTexture;
    public UISprite m_FrameTexture;
    public GameObject m_Season2Obj;
    public UISprite m_SprBG;
    public UISprite m_CostBarSpr;
    public GameObject m_RareEffLayerObj;
    public GameObject m_RareEffLayerPlayerObj;
    public GameObject m_RareEffLayerManagerObj;
    public UISprite m_PositionSpr;
    public UISpriteAnimation m_IsNewAni;
    public UILabel m_PlusLabel;
    public GameObject m_AlphaCoverObj;

    InvenCard m_CardInfo;
    bool m_IsNew = false;
    /// <summary>
    /// Set in Start to minus half the grid cell width, then used to shift the star row by half its
    /// span. For example, a cellWidth of 40 gives -20, so three stars move the row to x = -40.
    /// </summary>
    float m_WidthPerStar = 1f;
    bool m_IsAlphaCoverOn = false;
    /// <summary>
    /// The button dimmed during a high-resolution download; CompleteDownload and FailDownload make
    /// it clickable again.
    /// </summary>
    GameObject DisableBtnObject;

    bool m_bStarted = false;
    bool m_bStartDownload = false;
    /// <summary>
    /// The two flags form three states: false/false means idle or cleared, true/false means
    /// downloading, and false/true means finished or failed. IsDownloading is true only for
    /// true/false.
    /// </summary>
    bool m_bCompleteDownload = false;

    public InvenCard CardInfo
    {
        get { return m_CardInfo; }
        set
        {
            m_CardInfo = value;
            RenderCard();
        }
    }

    public bool IsNew
    {
        get { return m_IsNew; }
        set
        {
            m_IsNew = value;
            if (m_IsNewAni != null)
            {
                if (value)
                {
                    m_IsNewAni.gameObject.SetActive(true);
                    m_IsNewAni.Reset();
                    m_IsNewAni.enabled = true;
                }
                else
                {
                    m_IsNewAni.gameObject.SetActive(false);
                    m_IsNewAni.enabled = false;
                }
            }
        }
    }

    public bool IsAlphaCoverOn
    {
        get { return m_IsAlphaCoverOn; }
        set
        {
            m_IsAlphaCoverOn = value;
            if (m_AlphaCoverObj != null)
            {
                m_AlphaCoverObj.SetActive(value);
            }
        }
    }

    void Start()
    {
        // Guarded so that the explicit call from RenderCard and Unity's own Start call run the
        // setup only once.
        if (m_bStarted)
            return;

        m_bStarted = true;

        if (m_RarityStarObj != null)
        {
            m_WidthPerStar = m_RarityStarObj.GetComponent<UIGrid>().cellWidth / -2f;

            UISpriteAnimationInstant[] animations = m_RarityStarObj.GetComponentsInChildren<UISpriteAnimationInstant>(true);
            foreach (UISpriteAnimationInstant ani in animations)
            {
                // Copied into a local so each closure refers to its own animation. The handler
                // calls the animation's Reset half a second after it finishes, which replays the
                // sparkle.
                UISpriteAnimationInstant aniRef = ani;
                ani.OnFinished = () => aniRef.Invoke("Reset", 0.5f);
            }
        }

        Clear();
    }

    void Clear()
    {
        // m_ImgTexture and m_CostLabel, like m_CostBarSpr, m_FrameTexture and m_SprBG in
        // RenderCard, are used without null checks, so they must be assigned.
        m_ImgTexture.gameObject.SetActive(false);

        if (m_NameLabel != null)
            m_NameLabel.text = string.Empty;
        SetRarityStar(0, 0);
        if (m_CostSprObj != null)
            m_CostSprObj.gameObject.SetActive(false);
        m_CostLabel.text = string.Empty;
        if (m_RareEffLayerObj != null)
        {
            m_RareEffLayerObj.SetActive(false);
            m_RareEffLayerPlayerObj.SetActive(false);
            m_RareEffLayerManagerObj.SetActive(false);
        }
        if (m_PlusLabel != null)
            m_PlusLabel.text = string.Empty;

        // Removes any high-resolution downloader at once, without the one-frame wait of
        // ClearDownloadCompo, and resets both download flags.
        if (m_HighImgTexture != null)
        {
            CDownloadTexture Compo = m_HighImgTexture.GetComponent<CDownloadTexture>();
            if (Compo != null)
            {
                DestroyImmediate(Compo);
            }
        }

        m_bStartDownload = false;
        m_bCompleteDownload = false;
    }

    void SetRarityStar(int cnt, int evolStep)
    {
        if (m_RarityStarObj == null)
            return;

        string spriteName = Singleton<ResourceManager>.Instance.GetFullSizeCardStarSprName(evolStep);

        Transform child = m_RarityStarObj.transform;
        for (int i = 0; i < child.childCount; ++i)
        {
            Transform eachChild = child.GetChild(i);
            // Each child of the star row must be named by its index, or int.Parse throws. Children
            // numbered below cnt are shown, so a cnt of 3 shows "0", "1" and "2".
            int childNum = int.Parse(eachChild.name);
            bool isActive = childNum < cnt;
            eachChild.gameObject.SetActive(isActive);
            if (isActive)
            {
                eachChild.Find("Bg").GetComponent<UISprite>().spriteName = spriteName;
                eachChild.Find("Eff").GetComponent<UISpriteAnimationInstant>().Reset();
            }
        }

        // With zero stars, the row keeps its previous position.
        if (cnt > 0)
        {
            Vector3 pos = child.localPosition;
            pos.x = m_WidthPerStar * (cnt - 1);
            child.localPosition = pos;
        }
    }

    void RenderCard()
    {
        if (CardInfo == null)
        {
            Clear();
            return;
        }

        // CardInfo can be set before Unity calls Start, so the setup runs here first.
        if (m_bStarted == false)
        {
            Start();
        }

        bool isManager = eChPositionExt.IsManager(CardInfo.CharInfo.Ch_Position);

        if (m_CostSprObj != null)
            m_CostSprObj.SetActive(isManager == false);
        // Managers show a position icon in place of the cost label and cost bar.
        if (isManager)
        {
            m_CostLabel.text = string.Empty;
            m_CostBarSpr.gameObject.SetActive(false);

            if (m_PositionSpr != null)
            {
                m_PositionSpr.gameObject.SetActive(true);
                m_PositionSpr.spriteName = Singleton<ResourceManager>.Instance.GetChElementPositionSprName(CardInfo.CharInfo.Ch_Element, CardInfo.CharInfo.Ch_Position, isManager);
            }
        }
        else
        {
            // The cost text stays empty when this layout has no cost sprite object.
            m_CostLabel.text = m_CostSprObj == null ? string.Empty : CardInfo.CharInfo.Ch_Cost.ToString();
            m_CostBarSpr.gameObject.SetActive(true);

            if (m_PositionSpr != null)
            {
                m_PositionSpr.gameObject.SetActive(false);
            }
        }

        // Drops the previous card's high-resolution image. It enables m_ImgTexture, which the next
        // lines disable again before the new texture load is requested.
        HighImgTextureClear();

        m_ImgTexture.gameObject.SetActive(true);
        m_ImgTexture.enabled = false;
        Character CharacterData = CardInfo.CharInfo;

        string TexFileName = Singleton<ResourceManager>.Instance.GetCardImageCSName(CardInfo);
 
        SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(m_ImgTexture.gameObject, TexFileName, typeof(UITexture));

        if (m_NameLabel != null)
        {
            m_NameLabel.text = string.Format("[FEF26D][{0}][-] {1}", string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_level"), CardInfo.Lv), CardInfo.CharName);
        }

        // Special cards that are not recall rewards show their base Ch_Value in stars with
        // evolution step 0. All other cards show TotalValue with the star sprite for their current
        // evolution step.
        if (CardInfo.CharInfo.Ch_Sorttype_Enum == eChSortType.SPECIAL_CARD && CardInfo.CharInfo.IsRecallReward == false)
        {
            SetRarityStar(CardInfo.CharInfo.Ch_Value, 0);
        }
        else
        {
            SetRarityStar(CardInfo.TotalValue, CardInfo.CharInfo.GetCurEvolStep(false));
        }

        if (m_PlusLabel != null)
        {
            int plusCnt = CardInfo.TotalPlusCnt;
            m_PlusLabel.text = plusCnt > 0 ? string.Format("+{0}", CardInfo.TotalPlusCnt) : string.Empty;
        }

        m_FrameTexture.spriteName = Singleton<ResourceManager>.Instance.GetCharCardFrameImgSprName(CardInfo.CharInfo.Ch_Element, CardInfo.CharInfo.Ch_Value, isManager);
        if (m_Season2Obj != null)
            m_Season2Obj.SetActive(false);

        // Cards with Ch_Value 5 or more show the rare layer, in its player or manager variant. A
        // set m_RareEffLayerObj requires both variant objects to be assigned too.
        if (m_RareEffLayerObj != null && CardInfo.CharInfo.Ch_Value >= 5)
        {
            m_RareEffLayerObj.SetActive(true);
            m_RareEffLayerPlayerObj.SetActive(isManager == false);
            m_RareEffLayerManagerObj.SetActive(isManager);
        }
        else if (m_RareEffLayerObj != null)
        {
            m_RareEffLayerObj.SetActive(false);
            m_RareEffLayerPlayerObj.SetActive(false);
            m_RareEffLayerManagerObj.SetActive(false);
        }

        // The last argument tells the background lookup whether this layout has rare-effect layers
        // at all.
        m_SprBG.spriteName = Singleton<ResourceManager>.Instance.GetCardFrameBackSpriteName(CardInfo.CharInfo.Ch_Element, CardInfo.CharInfo.Ch_Value, isManager, m_RareEffLayerObj != null);
    }

    /// <summary>
    /// The low-resolution image is enabled at once, while the high-resolution cleanup waits one
    /// frame. A download in flight is dropped by that cleanup, so its button is restored now.
    /// StartCoroutine needs this GameObject to be active.
    /// </summary>
    public void HighImgTextureClear()
    {
        if (m_HighImgTexture == null)
            return;

        if (IsDownloading)
            FailDownload();

        m_ImgTexture.enabled = true;

        StartCoroutine(ClearDownloadCompo());
    }

    private IEnumerator ClearDownloadCompo()
    {
        yield return null;

        m_HighImgTexture.enabled = false;
        CDownloadTexture Compo = m_HighImgTexture.GetComponent<CDownloadTexture>();
        if (Compo != null)
        {
            DestroyImmediate(Compo);
        }

        m_bStartDownload = false;
        m_bCompleteDownload = false;
        m_HighImgTexture.material = null;
        m_HighImgTexture.mainTexture = null;
    }

    public bool IsDownloading
    {
        // True only between the start of a download and its complete or fail callback.
        get { return m_bStartDownload && m_bCompleteDownload == false; }
    }



    public void StartTextureDownLoad(GameObject _DisableBtnObject)
    {
        if (m_HighImgTexture == null)
            return;

        // A request made while a download is running is ignored.
        if (m_bStartDownload && m_bCompleteDownload == false)
            return;

        m_HighImgTexture.gameObject.SetActive(true);

        Character CharacterData = CardInfo.CharInfo;

        string TexFileName = Singleton<ResourceManager>.Instance.GetCardImageCSName(CardInfo);

        CDownloadTexture Compo = m_HighImgTexture.GetComponent<CDownloadTexture>();
        // The same file is already attached, so no download starts and the button is not dimmed.
        // The image is shown only if its texture has already arrived.
        if (Compo != null && Compo.FileName == TexFileName)
        {
            if (m_HighImgTexture.mainTexture != null)
            {
                m_HighImgTexture.enabled = true;
            }
            return;
        }

        DisableBtnObject = _DisableBtnObject;
        // The button must have a BoxCollider and a child named "Label" that holds a UILabel.
        DisableBtnObject.GetComponent<BoxCollider>().enabled = false;
        DisableBtnObject.transform.Find("Label").GetComponent<UILabel>().alpha = 0.2f;


        if (Compo != null)
        {
            DestroyImmediate(Compo);
        }

        m_bStartDownload = true;
        m_bCompleteDownload = false;

        // 밑에 false 해놓으면 끄는 프레임에 Disable된 텍스쳐 네임으로 인해서 표시가 안된다.
        m_HighImgTexture.enabled = false;
        CDownloadTexture AddCompo = (CDownloadTexture)m_HighImgTexture.gameObject.AddComponent("CDownloadTexture");
        AddCompo.SetDownLoad(TexFileName, CompleteDownload, FailDownload);
    }

    private void CompleteDownload()
    {
        m_HighImgTexture.enabled = true;
        m_bStartDownload = false;
        // Marks the download as finished, so IsDownloading turns false and a new request is
        // accepted.
        m_bCompleteDownload = true;
        DisableBtnObject.GetComponent<BoxCollider>().enabled = true;
        DisableBtnObject.transform.Find("Label").GetComponent<UILabel>().alpha = 1f;

        // The high-resolution image is enabled now, and the low-resolution one is turned off a
        // frame later.
        StartCoroutine(DisableImgTexture());
    }

    /// <summary>
    /// Uses the same finished flags as a success, so a retry is accepted. m_HighImgTexture stays
    /// disabled and the low-resolution image is left as it is.
    /// </summary>
    private void FailDownload()
    {
        m_bStartDownload = false;
        m_bCompleteDownload = true;
        DisableBtnObject.GetComponent<BoxCollider>().enabled = true;
        DisableBtnObject.transform.Find("Label").GetComponent<UILabel>().alpha = 1f;
    }

    private IEnumerator DisableImgTexture()
    {
        yield return null;

        m_ImgTexture.enabled = false;
    }

    /// <summary>
    /// Unlike StartTextureDownLoad, this always replaces the downloader, even for the same file,
    /// and does the work one frame later. The flags are set at once, so other requests in that
    /// frame are ignored.
    /// </summary>
    public void UpdateNewTextureDownLoad(GameObject _DisableBtnObject)
    {
        if (m_HighImgTexture == null)
            return;

        if (m_bStartDownload && m_bCompleteDownload == false)
            return;

        DisableBtnObject = _DisableBtnObject;

        DisableBtnObject.GetComponent<BoxCollider>().enabled = false;
        DisableBtnObject.transform.Find("Label").GetComponent<UILabel>().alpha = 0.2f;

        m_bStartDownload = true;
        m_bCompleteDownload = false;

        //프로퍼티의 어떤 부분이 ON OFF를 처리해주는 지 알수 없단 말이지
        //그래서 한 프레임이 지난 뒤에 적용 시키도록 하자
        StartCoroutine(UpdateNewTextureDownLoadCoroutine());
    }

    private IEnumerator UpdateNewTextureDownLoadCoroutine()
    {
        yield return null;

        m_HighImgTexture.gameObject.SetActive(true);

        Character CharacterData = CardInfo.CharInfo;

        string TexFileName = Singleton<ResourceManager>.Instance.GetCardImageCSName(CardInfo);

        CDownloadTexture Compo = m_HighImgTexture.GetComponent<CDownloadTexture>();

        if (Compo != null)
        {
            DestroyImmediate(Compo);
        }

        m_bStartDownload = true;
        m_bCompleteDownload = false;
        m_HighImgTexture.enabled = false;
        CDownloadTexture AddCompo = (CDownloadTexture)m_HighImgTexture.gameObject.AddComponent("CDownloadTexture");
        AddCompo.SetDownLoad(TexFileName, CompleteDownload, FailDownload);
    }
}
