/*
 * Sets up the season 1 title each time it is enabled: loads three background textures, shows the
 * app version, replays a scale tween whenever an effect fade ends, and starts the title music
 * after that fade's delay.
 */
using UnityEngine;
using System.Collections;

public class LoginTitleSeason1 : MonoBehaviour
{
	public UILabel LabelVersion;
	public UITexture TexSky;
	public UITexture TexMoon;
	public UITexture TexGround;
	public UISprite SprEffect0;
	public UISprite SprEffect1;

	void OnEnable()
	{
		LoadBackgroundImages();
		LabelVersion.text = Util.GetAppVersion();

        TweenAlpha tweenAlpha = SprEffect1.GetComponent<TweenAlpha>();
        tweenAlpha.onFinished = EndEffect1Alpha;

        // Started by name with the fade's delay as its one argument, so the music begins when the
        // fade does.
        StartCoroutine("StartTitleBGM", tweenAlpha.delay);
	}

	void LoadBackgroundImages()
	{
		// Day&Night
		#region MOON
		string bgName = string.Format("title2_bg0{0}", 1);
		SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(TexSky.gameObject, bgName, typeof(UITexture), eASSETSHADER.NONE);
		bgName = string.Format("title2_bg0{0}", 2 );
		SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(TexMoon.gameObject, bgName, typeof(UITexture), eASSETSHADER.NONE);
		bgName = string.Format("title2_bg0{0}", 3);
		SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(TexGround.gameObject, bgName, typeof(UITexture), eASSETSHADER.NONE);
		#endregion
	}

	void EndEffect1Alpha(UITweener tween)
	{
		TweenScale tweenScale = SprEffect1.GetComponent<TweenScale>();
		// Reset before Play so the scale tween restarts from its beginning on every finished fade.
		tweenScale.Reset();
		tweenScale.Play(true);
	}

    private IEnumerator StartTitleBGM(float fValue)
    {
        yield return new WaitForSeconds( fValue );
        CSoundManager.Instance.PlayTitleBGM("Season2Title_bgm_0");
    }
}
