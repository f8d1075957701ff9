/*
 * Plays the goal sequence: the ball flies into the net, the net ripples, the ball shakes and both
 * cards slide in. A goal popup and sometimes a reward box then appear before the end action runs.
 * OnEnable resets the visuals and wires the ball's CListTween. SetGoalReward then adds a point,
 * loads the scorer's image and starts the shout voice. Control then passes through
 * EndBallListTween, EnableBallShake, EndBallShake and EndGoalEffectCoroutine.
 */
#region

using UnityEngine;
using System.Collections;

#endregion

/// <summary>
/// 골 이펙트.
/// </summary>
public class BattleGoalEffect : MonoBehaviour
{
    /// <summary>
    /// 슛 멘트 사운드 재생 딜레이.
    /// </summary>
    private const float c_fPlayShootSoundDelay = 1.5f;

    public Transform ParentNet; // 똑같이 안흔들리는 골망 애니 페이런트.
    public CSwitchSprite ParentNetEffect; // 출렁거리는 골망 애니 페이런트.
    public Transform ParentEffect; // 전체 이펙트 페이런트.
    public CListTween BallListTween; // 공이 골망으로 움직일 때 이용하는 List 트윈.
    public CShakePosition BallShake; // 공 흔들기.
    public BattleGoalEffectBall GoalEffectBall;
    public Transform ParentPopupGoal; // 골팝업.
    public UISprite SprGoalReward; // 골 보상.
    public TweenPosition TwPosUser; // 유저 등장 연출..
    public TweenPosition TwPosRival; // 라이벌 등장 연출.
    public UITexture TexCardUser; // 유저 카드 텍스쳐.
    public UITexture TexCardRival; // 라이벌 카드 텍스쳐.

    private Card m_GoalInCard; // 골넣은 카드.
    private int m_nRewardRarity; // 골 보상 등급.
    private byte m_nRewardType; // 골 보상 타입.
    private int m_nRewardId; // 골 보상 ID.
    private System.Action m_EndActionGoalEffect; // 골 이펙트 종료시 실행 해줄 액션.

    private bool m_bShowReward; // Reward 출력 여부.

    private void OnEnable()
    {
        // m_bShowReward is reset here, so the object must be enabled before SetGoalReward, or the
        // reward flag is wiped.
        m_bShowReward = false;
        ParentNetEffect.gameObject.SetActive(false);
        ParentNet.gameObject.SetActive(true);
        ParentEffect.gameObject.SetActive(true);
        BallShake.enabled = false;
        BallListTween.ClearTweenAction();
        BallListTween.gameObject.SetActive(true);
        BallListTween.EndListTween = EndBallListTween;
        // At action 2 of the ball's list the still net is swapped for the rippling one.
        // EndBallListTween runs when the list ends.
        BallListTween.AddAction(2, EnableShakeNet);
        ParentPopupGoal.gameObject.SetActive(false);
        SprGoalReward.gameObject.SetActive(false);
        TwPosUser.gameObject.SetActive(false);
        TwPosRival.gameObject.SetActive(false);

        SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlaySoundAssetLoad(
            CSoundManager.Instance.GetDefaultSource(), "snd_match_goal", typeof(AudioClip), true);
    }

    // 골 보상 설정.
    public void SetGoalReward(Card GoalInCard, int rarity, byte GoalRewardType, int GoalRewardId,
        System.Action EndActionGoalEffect)
    {
        m_GoalInCard = GoalInCard;
        m_nRewardRarity = rarity;
        m_nRewardType = GoalRewardType;
        m_nRewardId = GoalRewardId;
        m_EndActionGoalEffect = EndActionGoalEffect;

        var Gauge = BattlePlayManager.Instance.GetGameContent(BattlePlayManager.Instance.GoalInUser);
        // Each call adds exactly one point to GoalInUser's score.
        Gauge.Score += 1;

        string CardImageName = Singleton<ResourceManager>.Instance.GetCardImageCSName(m_GoalInCard.data);
        // Only the scorer's texture is loaded. The other texture is left untouched.
        if (m_GoalInCard.IsUserPlayerCard())
        {
            SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(TexCardUser.gameObject,
                CardImageName,
                typeof(UITexture),
                eASSETSHADER.NONE);
        }
        else
        {
            SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(TexCardRival.gameObject,
                CardImageName,
                typeof(UITexture),
                eASSETSHADER.NONE);
        }

        // A reward box is shown only for NORMAL or SPECIAL content and only when the user's card
        // scored. Its sprite is chosen by reward rarity.
        if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.NORMAL
            || Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.SPECIAL)
        {
            if (m_GoalInCard.IsUserPlayerCard())
            {
                m_bShowReward = true;
                SprGoalReward.spriteName = Singleton<ResourceManager>.Instance.GetBoxBackSprName(m_nRewardRarity);
            }
            else
            {
                SprGoalReward.spriteName = string.Empty;
            }
        }

        StartCoroutine(PlayShootMent());
    }

    private IEnumerator PlayShootMent()
    {
        yield return new WaitForSeconds(c_fPlayShootSoundDelay);
        CSoundManager.Instance.PlayCharWinSound(m_GoalInCard.data.SoundID, 3, false, GoalSpeechBubble, true);
    }

    private void EnableShakeNet()
    {
        ParentNetEffect.gameObject.SetActive(true);
        ParentNet.gameObject.SetActive(false);
    }

    private void EndBallListTween(CListTween listtween)
    {
        StartCoroutine(EnableBallShake());

        TwPosUser.gameObject.SetActive(true);
        TwPosRival.gameObject.SetActive(true);
        // Each card is snapped to its tween's start position and the tween is reset, so the
        // entrance replays from the start on every goal.
        TwPosUser.transform.localPosition = TwPosUser.from;
        TwPosRival.transform.localPosition = TwPosRival.from;
        TwPosUser.enabled = true;
        TwPosUser.Reset();
        TwPosRival.enabled = true;
        TwPosRival.Reset();
    }

    // 공 흔들기 스타트.
    private IEnumerator EnableBallShake()
    {
        // Waits one frame, then shakes the ball with strength 48. The device also vibrates when
        // the Vibration option is on.
        yield return null;

        BallShake.enabled = true;
        BallShake.StartShake(48f);
        BallShake.EndAcitionShake = EndBallShake;

        if (Singleton<OptionManager>.Instance.Vibration)
        {
            Handheld.Vibrate();
        }
    }

    private void EndBallShake()
    {
        GoalEffectBall.StartBallScaleOrigin();
        ParentNetEffect.gameObject.SetActive(false);
        ParentNet.gameObject.SetActive(true);
        ParentEffect.gameObject.SetActive(false);
        ParentPopupGoal.gameObject.SetActive(true);
        // The reward box appears only if SetGoalReward set m_bShowReward, and the end action
        // follows 3.2 s after the popup.
        SprGoalReward.gameObject.SetActive(m_bShowReward);
        StartCoroutine(EndGoalEffectCoroutine());
    }

    // 골 말풍선 출력.
    private void GoalSpeechBubble(string SoundName)
    {
        StartCoroutine(SpeechBubbleCoroutine(SoundName));
    }

    private IEnumerator SpeechBubbleCoroutine(string SoundName)
    {
        yield return null;

        // The bubble appears one frame after the voice callback, 250 units above SWFPanelManager's
        // transform, with a flag for whether GoalInUser is a Player.
        BattleSceneManager.Instance.CreateSpeechBubble(SWFPanelManager.Instance.transform, 0f, 250f,
            BattlePlayManager.Instance.GoalInUser is Player, SoundName, -22f);
    }

    private IEnumerator EndGoalEffectCoroutine()
    {
        yield return new WaitForSeconds(3.2f);
        if (m_EndActionGoalEffect != null)
        {
            m_EndActionGoalEffect();
        }
    }
}
