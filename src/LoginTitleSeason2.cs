/*
 * Builds the season 2 title. On enable it loads five background textures, hooks tween callbacks
 * and requests two sound assets. When the title fade ends, the season neon appears. When the list
 * tween ends, ActionImpactTime shows the effects and fragments, shakes the camera and starts the
 * music and effect sound.
 */
using UnityEngine;

public class LoginTitleSeason2 : MonoBehaviour
{
    public CCameraShakeLocal m_Shake;
    public CListTween ListTweenNum2;

    public UILabel LabelVersion;
    public UITexture TexSky;
    public UITexture TexMoon;
    public UITexture TexStadium_L;
    public UITexture TexStadium_R;
    public UITexture TexGround;
    public TweenAlpha TwAlphaTitle;
    public TweenAlpha TwAlphaTouchScreen;
    public UISprite SprTitleNeon;
    public UISprite SprTitleSeasonNeon;
    public UISprite SprEffect0;
    public UISprite SprEffect1;
    public Transform ParentFragments;
    public Transform ParentSmallFragments;

    void OnEnable()
    {
        LoadBackgroundImages();

        // The callbacks are reassigned on every enable, replacing earlier ones.
        TwAlphaTitle.onFinished = EndAlphaTitle;
        ListTweenNum2.EndListTween = ActionImpactTime;
        LabelVersion.text = Util.GetAppVersion();

        SingletonBehaviour<AssetBundleManager>.Instance.LoadSoundAssetObject("Season2Title_bgm_0", OnlyLoadSeason2TitleSound);
        SingletonBehaviour<AssetBundleManager>.Instance.LoadSoundAssetObject("Season2Title_Eff_1", OnlyLoadSeason2TitleSound);
    }

    void LoadBackgroundImages()
    {
        string bgName = string.Format("title2_bg0{0}", 1);
        SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(TexSky.gameObject, bgName, typeof(UITexture), eASSETSHADER.NONE);
        bgName = string.Format("title2_bg0{0}", 2);
        SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(TexMoon.gameObject, bgName, typeof(UITexture), eASSETSHADER.NONE);
        bgName = string.Format("title2_bg0{0}", 3);
        SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(TexGround.gameObject, bgName, typeof(UITexture), eASSETSHADER.NONE);
        bgName = string.Format("title2_bg0{0}", 4);
        SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(TexStadium_L.gameObject, bgName, typeof(UITexture), eASSETSHADER.NONE);
        // Both stadium halves load index 4, the same texture name.
        bgName = string.Format("title2_bg0{0}", 4);
        SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(TexStadium_R.gameObject, bgName, typeof(UITexture), eASSETSHADER.NONE);
    }

    void EndAlphaTitle(UITweener tween)
    {
        SprTitleSeasonNeon.gameObject.SetActive(true);
    }

    void ActionImpactTime(CListTween listtween)
    {
        SprEffect0.gameObject.SetActive(true);
        SprEffect1.gameObject.SetActive(true);
        // Shortens the touch-screen fade to 0.04 for every later run.
        TwAlphaTouchScreen.duration = 0.04f;

        SprTitleNeon.gameObject.SetActive(true);
        ParentFragments.gameObject.SetActive(true);
        ParentSmallFragments.gameObject.SetActive(true);

        m_Shake.enabled = true;
        m_Shake.StartShake(36.0f, false);

        CSoundManager.Instance.PlayTitleBGM("Season2Title_bgm_0");
        CSoundManager.Instance.PlaySound("Season2Title_Eff_1", true);
    }

    /// <summary>
    /// Empty callback: the returned clip is not kept, and playback at impact goes through
    /// CSoundManager by name.
    /// </summary>
    private void OnlyLoadSeason2TitleSound( string filename, AudioClip clip )
    {

    }
}
