/*
 * Runs the loading screen before a battle. Awake fills the player and rival bars with each side's
 * ace card name, icon and image. Start then plays both aces' voices in turn while the Battle scene
 * loads in the background with activation held back. The scene switches in only when LoopEnd or
 * FuncEndWin allows activation. A static Instance points at the live object and is cleared on
 * destroy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleLoadingManager : MonoBehaviour
{ 
    AsyncOperation m_LoadAsync;

    [SerializeField] public Transform m_PanelBackGround;
    [SerializeField] public Transform m_PanelPlayerBar;
    GameObject m_FlashUserObject;
    GameObject m_FlashRivalObject;

    [SerializeField] public AudioSource m_AudioSourceUser;
    [SerializeField] public AudioSource m_AudioSourceRival;
    AudioClip m_SoundUserPlayer;
    AudioClip m_SoundRivalPlayer;

    [SerializeField] public GameObject       m_MCLoading;

    Card UserPlayerAceCard;
    Card RivalPlayerAceCard;

    private static BattleLoadingManager s_Instance = null;
    public static BattleLoadingManager Instance { get { return s_Instance;}}

    void OnDestroy()
    {
        s_Instance = null;
    }

    /// <summary>
    /// Reads both sides from the BattleInfo singleton, so their card lists must already be set:
    /// each bar dereferences its ace card's data.
    /// </summary>
    void Awake()
    {
        s_Instance = this;

        CSoundManager.Instance.StopBGM();

        Singleton<BattleInfo>.Instance.UserPlayer.InitUserPosition();
        Singleton<BattleInfo>.Instance.RivalPlayer.InitUserPosition();

        int nType = 1;

        Transform PlayerBar  = m_PanelPlayerBar.Find("PlayerBar");
        Transform RivalBar   = m_PanelPlayerBar.Find("RivalBar");
        
        UserPlayerAceCard = Singleton<BattleInfo>.Instance.UserPlayer.GetAceCard();
        RivalPlayerAceCard = Singleton<BattleInfo>.Instance.RivalPlayer.GetAceCard();

        SetPlayerObject(PlayerBar, UserPlayerAceCard);
        SetPlayerObject(RivalBar, RivalPlayerAceCard);
    }

	void Start ()
	{
		this.m_MCLoading.gameObject.SetActive(true);

		StartCoroutine(ProcLoadingSound());
		StartCoroutine(ProcNextSceneLoad());
	}
    
    void SetPlayerObject(Transform PlayerParent, Card PlayerCardInfo)
    {
        SetName(PlayerParent, PlayerCardInfo);
        SetIcon(PlayerParent, PlayerCardInfo);
        SetMainTexture(PlayerParent, PlayerCardInfo);
        SetMainFlashTexture(PlayerParent, PlayerCardInfo);
    }

    void SetName(Transform Parent, Card CardInfo)
    {
        UILabel label = Parent.Find("LabelName").GetComponent<UILabel>();

        label.text = SingletonBehaviour<DBManager>.Instance.GetText(CardInfo.data.CharInfo.Ch_Name_ID_Symbol);
    }

    void SetIcon(Transform Parent, Card CardInfo)
    {
        UISprite sprite = Parent.Find("TextureIcon").GetComponent<UISprite>();

        Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(sprite, CardInfo.data, true);
    }

    void SetMainTexture(Transform Parent, Card CardInfo)
    {
        UITexture Texture = Parent.Find("TextureMain").GetComponent<UITexture>();

        string textureName = Singleton<ResourceManager>.Instance.GetCardImageCSName(CardInfo.data);

        SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(Texture.gameObject, textureName, typeof(UITexture), eASSETSHADER.NONE);
    }

    /// <summary>
    /// Loads the same image as the main texture into the flash copy and hides it; FuncFlash later
    /// shows it and adds a CFlashActive blink.
    /// </summary>
    void SetMainFlashTexture(Transform Parent, Card CardInfo)
    {
        UITexture Texture = Parent.Find("TextureMain_Flash").GetComponent<UITexture>();

        string textureName = Singleton<ResourceManager>.Instance.GetCardImageCSName(CardInfo.data);

        SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(Texture.gameObject, textureName, typeof(UITexture), eASSETSHADER.NONE);

        Texture.gameObject.SetActive(false);
    }

    /// <summary>
    /// Waits one frame, then plays the user's ace voice and, after 3 s, the rival's, so the two
    /// clips do not overlap. A null audio source skips that side along with its wait.
    /// </summary>
    public IEnumerator ProcLoadingSound()
    {
        yield return null;

        if (m_AudioSourceUser != null)
        {
            CSoundManager.Instance.PlayBattleRandomCharSound(m_AudioSourceUser, UserPlayerAceCard.data.ID, 1, 3);
            yield return new WaitForSeconds(3.0f);
        }
       
        
        if (m_AudioSourceRival != null)
        {
            CSoundManager.Instance.PlayBattleRandomCharSound(m_AudioSourceRival, RivalPlayerAceCard.data.ID, 1, 3);
            yield return new WaitForSeconds(3.0f);
        }
    }

    /// <summary>
    /// Starts loading Battle 0.3 s after Start with activation off. Unity holds progress at 0.9 in
    /// that state, so the loop ends when loading finishes, not when the scene becomes active.
    /// </summary>
    public IEnumerator ProcNextSceneLoad()
    {   
        yield return new WaitForSeconds(0.3f);

        m_LoadAsync = Application.LoadLevelAsync("Battle");
        m_LoadAsync.allowSceneActivation = false;

        while (m_LoadAsync.progress < 0.9f)
        {
            Debug.Log(m_LoadAsync.progress);
            Debug.Log(m_LoadAsync.isDone);
            yield return null;
        }

        SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene = eSCENE.BATTLE;   
    }

    /// <summary>
    /// Requires m_LoadAsync to exist, which is true only after the 0.3 s delay in ProcNextSceneLoad
    /// has passed.
    /// </summary>
    void LoopEnd()
    {
        m_LoadAsync.allowSceneActivation = true;
    }

    void FuncIllustFlash()
    {
        Debug.Log("FuncIllustFlash");
    }

    void FuncFlash(Transform Parent)
    {
        GameObject go = Parent.Find("TextureMain_Flash").gameObject;
        go.SetActive(true);
        go.AddComponent< CFlashActive>();
    }

    void FuncEndWin()
    {
        Debug.Log("FuncEndWin");

        m_LoadAsync.allowSceneActivation = true;
    }
}
