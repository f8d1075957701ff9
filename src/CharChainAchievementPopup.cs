/*
 * Plays the celebration shown when a chain mission is achieved. Open fades the chain popup in and
 * slides a flag forward. When the flag arrives, the icon effect and sound start, and
 * PerformRoutine retracts the flag and later closes the popup unless a screen click has closed it
 * first. Close fades every alpha tween out, and the first tween's finish calls OnEnd, which
 * destroys the popup and then runs the caller's callback.
 */
using UnityEngine;
using System.Collections;

public class CharChainAchievementPopup : MonoBehaviour
{
    public CharChainPopupBehaviour m_CharChainPopup;
    public TweenAlpha[] m_TwAlphasCharChainPopup;
    public TweenPosition m_TwPosFlag;
    public UISprite m_TopEffectIcon;
    public UILabel m_TopLabel;
    public UILabel m_MainEffectLabel;

    System.Action m_OnEndFunc;

    /// <summary>
    /// Clicks are ignored until PerformRoutine enables them. m_IsClickedScreen marks that closing
    /// has begun, so the click path and the timed path do not both close.
    /// </summary>
    bool m_IsEnableClickedScreen;
    bool m_IsClickedScreen;

    public void Open(int mainCharBaseID, CnMissionInfo missionInfo, System.Action onEndFunc)
    {
        m_IsEnableClickedScreen = false;
        m_IsClickedScreen = false;

        m_OnEndFunc = onEndFunc;

        m_CharChainPopup.OpenByAchievement(mainCharBaseID, missionInfo);

        foreach (var tween in m_TwAlphasCharChainPopup)
        {
            tween.delay = 0;
            // Clearing onFinished stops an OnEnd hook left by an earlier Close from firing when
            // this fade-in ends.
            tween.onFinished = null;
            tween.Play(true);
            tween.Reset();
        }

        m_TopEffectIcon.spriteName = Singleton<ResourceManager>.Instance.GetChainEffIconSprName(missionInfo.Effect, true, false);
        m_TopLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_chain_mission_c");
        m_TopLabel.color = CharChainPopupBehaviour.CnEffectColors[missionInfo.Effect];
        m_TopLabel.effectColor = CharChainPopupBehaviour.CnEffectOutlineColors[missionInfo.Effect];

        var mainEffectStr = SingletonBehaviour<DBManager>.Instance.GetText(string.Format("Effect_{0}_De", missionInfo.Effect.ToString()));
        mainEffectStr = mainEffectStr.Replace('\n', ' ');
        m_MainEffectLabel.text = mainEffectStr;

        m_TwPosFlag.onFinished = OnTwPosFlagFinished;
        m_TwPosFlag.Play(true);
        m_TwPosFlag.Reset();
    }

    void OnTwPosFlagFinished(UITweener tween)
    {
        m_CharChainPopup.StartTopEffectIconPerform();

        SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlaySoundAssetLoad(CSoundManager.Instance.GetDefaultSource(), "snd_achievement", typeof(AudioClip));

        if (m_IsClickedScreen == true)
        {
            StartClose(Close);
        }
        else
        {
            StartCoroutine(PerformRoutine());
        }
    }

    IEnumerator PerformRoutine()
    {
        // The routine starts when the flag lands. After 1.5 s clicks are allowed and the flag
        // retracts, and 2 s later the popup closes by itself if no click has already closed it.
        yield return new WaitForSeconds(1.5f);

        m_IsEnableClickedScreen = true;

        StartClose(null);

        yield return new WaitForSeconds(2f);

        if (m_IsClickedScreen == false)
        {
            m_IsClickedScreen = true;
            Close();
        }
    }

    void OnClickScreen()
    {
        if (m_IsEnableClickedScreen == false || m_IsClickedScreen == true) return;

        m_IsClickedScreen = true;

        // If the flag is still sliding out, the click is only recorded. If it is retracting, Close
        // is chained onto its finish. If it is idle and already retracted, the popup closes now;
        // if it is idle and extended, it retracts first and then closes.
        if (m_TwPosFlag.enabled == true)
        {
            if (m_TwPosFlag.direction == AnimationOrTween.Direction.Forward)
            {
                return;
            }
            else
            {
                m_TwPosFlag.onFinished = Close;
            }
        }
        else
        {
            if (m_TwPosFlag.direction == AnimationOrTween.Direction.Reverse)
            {
                Close();
            }
            else
            {
                StartClose(Close);
            }
        }
    }

    void StartClose(UITweener.OnFinished onFinished)
    {
        m_TwPosFlag.onFinished = onFinished;
        m_TwPosFlag.Play(false);
        m_TwPosFlag.Reset();
    }

    /// <summary>
    /// The optional tween parameter lets this method be used directly as a UITweener finish
    /// callback.
    /// </summary>
    void Close(UITweener tween = null)
    {
        m_TwAlphasCharChainPopup[0].onFinished = OnEnd;

        foreach (var tween2 in m_TwAlphasCharChainPopup)
        {
            tween2.Play(false);
            tween2.Reset();
        }
    }

    void OnEnd(UITweener tween)
    {
        // Unity destroys the object at the end of the frame, so the callback below still runs.
        Destroy(gameObject);

        if (m_OnEndFunc != null) m_OnEndFunc();
    }
}
