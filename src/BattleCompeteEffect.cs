/*
 * Plays the clash animation between the user's card, which always sits on the left, and the
 * rival's card on the right, and then calls the caller's end action. PlayStart resets everything
 * through Initialize, loads both cards and HP labels, and aims the ball in from the previous
 * owner's side. Tween and coroutine callbacks drive the rest: BattleBallAlpha and
 * FlashEffectCoroutine light the hit, EndBattleBallHit2 counts HP down and writes logs, and
 * OutFrameCoroutine sends the ball and winner away. EndBattleCompeteEffect then finishes the run.
 * The attacking card is always the winner, and the ball's first two TweenPosition entries serve
 * both the entry and exit moves.
 */
#region

using System.Collections;
using UnityEngine;

#endregion

/// <summary>
/// 전투 스크립트.
/// </summary>
public class BattleCompeteEffect : MonoBehaviour
{
    // 카드 체력 표시 위치:
    private const float c_fHPPosY = -65f;

    // 공 이동 시작 포지션 x:
    private const float c_fBallStartPosX = 545f;

    /// <summary>
    /// Distance from the center where the ball stops after the clash. SetEndBattleBallListTween
    /// puts it on the right when the attacker is the user's card and on the left otherwise.
    /// </summary>
    private const float c_fBallEndPosX = 540f;

    // 공 이동 x 포지션:
    private const float c_fOutPosX = 1200f;

    #region Public Variables

    public Transform ParentLeft; // 왼쪽 카드가 움직일 때 이용하는 페이런트 트랜스폼.
    public UITexture TexLeftCard; // 왼쪽 카드 텍스쳐.
    public UITexture TexLeftCardFlash; // 왼쪽 카드 플래쉬 효과.
    public Transform ParentRight; // 오른쪽 카드가 움직일 때 이용하는 페이런트 트랜스폼.
    public UITexture TexRightCard; // 오른쪽 카드 텍스쳐.
    public UITexture TexRightCardFlash; // 오른쪽 카드 플래쉬 효과.
    public UITexture TexGrayCard; // 회색 카드 텍스쳐.
    public UILabel LabelLeftHP; // 왼쪽 hp 숫자 출력 라벨.
    public UILabel LabelRightHP; // 오른쪽 hp 숫자 출력 라벨.
    public GameObject FlashEffectObject; // 화면 플래쉬 이펙트 오브젝트.
    public CSwitchOnOff2 FlashSwitchOnOff2; // 화면 플래쉬 이펙트.
    public Transform ParentBattleBall; // 전투공 활성화 체크용 페이런트.
    public Transform BattleBall; // 전투공 트랜스폼.
    public UISprite SprBattleBall; // 전투공 스프라이트.
    public UISprite SprBattleBallHit1; // 전투공 Hit1 이펙트.
    public UISprite SprBattleBallHit2; // 전투공 Hit2 이펙트.
    public Transform ParentBackEffect; // 배경 이펙트 페이런트.

    #endregion

    #region Private Variables

    private BattleCard m_AttackBattleCard; // 공격 카드.
    private BattleCard m_TargetBattleCard; // 타겟 카드.
    /// <summary>
    /// Decides which side the ball enters from in SetStartBattleBallListTween.
    /// </summary>
    private User m_StartBallOwnUser; // 애니 시작시에 공을 소유한 유저.
    /// <summary>
    /// SetAllBattleCard always sets this to the attacking card. It therefore decides the winner in
    /// GetBattleResultCardTransform and the direction the ball and the winning card exit.
    /// </summary>
    private BattleCard m_EndBallOwnCard; // 애니 종료후에 공을 소유하는 카드.
    private eATTACKSTATUS m_eAttackStatus; // 어택 상태.
    private bool m_bCounterAttack; // 카운터 공격 여부.
    /// <summary>
    /// Left values always belong to the user's card and right values to the rival's, whichever of
    /// them is attacking.
    /// </summary>
    private int m_LeftHP; // 왼쪽 카드 HP.
    private int m_RightHP; // 오른쪽 카드 HP.
    private int m_LeftDamage; // 왼쪽 카드 Damage.
    private int m_RightDamage; // 오른쪽 카드 Damage.
    /// <summary>
    /// Invoked by EndBattleCompeteEffect after the winning card's exit tween finishes. It may be
    /// null.
    /// </summary>
    private System.Action m_ActionEndBattleCompeteEffect; // BattleCompeteEffect 종료 액션.

    #endregion

    // 전투 이펙트 초기화.
    public void Initialize()
    {
        // Returns every part to the hidden, idle state. PlayStart calls this before each run and
        // EndBattleCompeteEffect after each run, so a moved winner, a dimmed loser or a lit flash
        // never carry over.
        ParentLeft.gameObject.SetActive(false);
        ParentRight.gameObject.SetActive(false);
        ParentBattleBall.gameObject.SetActive(false);

        // The ball's alpha tween is switched off and both CListTweens are cleared, so PlayStart
        // registers its handlers on emptied lists.
        BattleBall.GetComponent<TweenAlpha>().enabled = false;
        ParentLeft.GetComponent<CListTween>().ClearTweenAction();
        BattleBall.GetComponent<CListTween>().ClearTweenAction();
        SprBattleBallHit1.gameObject.SetActive(false);
        SprBattleBallHit2.gameObject.SetActive(false);

        SprBattleBallHit2.alpha = 0f;
        ParentBackEffect.gameObject.SetActive(false);
        FlashSwitchOnOff2.GetComponent<UISprite>().enabled = false;
        FlashSwitchOnOff2.enabled = false;
        TexLeftCardFlash.gameObject.SetActive(false);
        TexRightCardFlash.gameObject.SetActive(false);
        // Removes the tweeners that TweenAlpha.Begin and TweenPosition.Begin left on the card
        // textures. The lines below then undo their effect: the winner had moved to x ±1200 and
        // the loser had faded to 0.5.
        ClearCardTweener();
        TexLeftCard.transform.localPosition = Vector3.zero;
        TexRightCard.transform.localPosition = Vector3.zero;

        TexLeftCard.alpha = 1f;
        TexRightCard.alpha = 1f;
    }

    private void OnDisable()
    {
        // Stops the Great overlay whenever this object is disabled, including partway through a
        // run.
        SWFPanelManager.Instance.StopBattleCompeteGreat();
    }

    // 전투 스타트.
    public void PlayStart(BattleCard AttackBattleCard, BattleCard TargetBattleCard, bool Counter,
        System.Action EndBattleCompeteEffect, eATTACKSTATUS eAttackStatus)
    {
        Initialize();

        ParentLeft.gameObject.SetActive(true);
        ParentRight.gameObject.SetActive(true);
        ParentBattleBall.gameObject.SetActive(true);

        // BattleBallAlpha, the hit itself, is tied to action 0 of the left card's CListTween, and
        // EndMoveCardListTween to the end of that list. The ball's action 0 shows the background
        // effect.
        ParentLeft.GetComponent<CListTween>().AddAction(0, BattleBallAlpha);
        ParentLeft.GetComponent<CListTween>().EndListTween = EndMoveCardListTween;
        BattleBall.GetComponent<CListTween>().AddAction(0, StartBattleBallMove);

        // These fields must be set before SetAllBattleCard and SetStartBattleBallListTween, which
        // read them.
        m_AttackBattleCard = AttackBattleCard;
        m_TargetBattleCard = TargetBattleCard;
        m_bCounterAttack = Counter;
        m_eAttackStatus = eAttackStatus;
        m_ActionEndBattleCompeteEffect = EndBattleCompeteEffect;

        SetAllBattleCard(); // 카드 출력 제작.
        SetStartBattleBallListTween(); // 공 애니 출력 제작.

        CSoundManager.Instance.PlayMatchBattle(0);
    }

    // 카드 출력 제작.
    private void SetAllBattleCard()
    {
        // The user's card always takes the left slot and the rival's the right slot, whichever of
        // them attacks.
        if (m_AttackBattleCard.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer)
        {
            SetLeftUserCardInfo(m_AttackBattleCard);
            SetRightRivalCardInfo(m_TargetBattleCard);
        }
        else
        {
            SetLeftUserCardInfo(m_TargetBattleCard);
            SetRightRivalCardInfo(m_AttackBattleCard);
        }

        // The ball enters from the previous owner's side, but after the clash it always goes to
        // the attacking card.
        m_StartBallOwnUser = BattlePlayManager.Instance.PrevBallOwnUser; // 애니 시작시에 공을 소유한 유저.
        m_EndBallOwnCard = m_AttackBattleCard; // 애니 종료후에 공을 소유하는 카드.
    }

    // 왼쪽 카드 정보 출력.
    private void SetLeftUserCardInfo(BattleCard UserBattleCard)
    {
        // HP is rounded up for display, so 12.3 becomes 13. This integer is also the starting
        // value of the countdown in EndBattleBallHit2.
        m_LeftHP = (int)Mathf.Ceil(UserBattleCard.m_CardInfo.HP);
        m_LeftDamage = UserBattleCard.Damage;
        LabelLeftHP.text = m_LeftHP.ToString();

        var CardImageName = Singleton<ResourceManager>.Instance.GetCardImageCOName(UserBattleCard.m_CardInfo.data);
        // The same image is loaded twice: once plainly for the card, and once with the WHITE
        // shader for the flash overlay that FlashEffectCoroutine shows.
        SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(TexLeftCard.gameObject,
            CardImageName,
            typeof(UITexture),
            eASSETSHADER.NONE);
        SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(TexLeftCardFlash.gameObject,
            CardImageName,
            typeof(UITexture),
            eASSETSHADER.WHITE);

        // Label tweens are switched off and the label is shown again, because OutFrameCoroutine
        // hides it at the end of every run.
        LabelLeftHP.GetComponent<TweenScale>().enabled = false;
        LabelLeftHP.GetComponent<TweenPosition>().enabled = false;
        LabelLeftHP.GetComponent<TweenAlpha>().enabled = false;
        LabelLeftHP.gameObject.SetActive(true);
    }

    // 오른쪽 카드 정보 출력.
    private void SetRightRivalCardInfo(BattleCard RivalBattleCard)
    {
        // Mirrors SetLeftUserCardInfo for the rival's card on the right.
        m_RightHP = (int)Mathf.Ceil(RivalBattleCard.m_CardInfo.HP);
        m_RightDamage = RivalBattleCard.Damage;
        LabelRightHP.text = m_RightHP.ToString();

        var CardImageName = Singleton<ResourceManager>.Instance.GetCardImageCOName(RivalBattleCard.m_CardInfo.data);
        SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(TexRightCard.gameObject,
            CardImageName,
            typeof(UITexture),
            eASSETSHADER.NONE);
        SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(TexRightCardFlash.gameObject,
            CardImageName,
            typeof(UITexture),
            eASSETSHADER.WHITE);

        LabelRightHP.GetComponent<TweenScale>().enabled = false;
        LabelRightHP.GetComponent<TweenPosition>().enabled = false;
        LabelRightHP.GetComponent<TweenAlpha>().enabled = false;
        LabelRightHP.gameObject.SetActive(true);
    }

    private void FixedUpdate()
    {
        // Runs every physics step, so each HP label follows its moving card parent 65 units below
        // it. The left label sits at z -1.6 and the right one at z -1.5.
        LabelLeftHP.transform.localPosition = ParentLeft.localPosition + (Vector3.up * c_fHPPosY) +
                                              (Vector3.forward * -1.6f);
        LabelRightHP.transform.localPosition = ParentRight.localPosition + (Vector3.up * c_fHPPosY) +
                                               (Vector3.forward * -1.5f);
    }

    // 전투공 알파 애니 시작.
    private void BattleBallAlpha()
    {
        // The ball waits 0.096 s and then fades from 1 to 0 over 0.12 s, while the hit sprites
        // appear and the background effect fades in.
        var BallAlpha = BattleBall.GetComponent<TweenAlpha>();
        BallAlpha.delay = 0.096f; // 꼭 출력해야 하는 버그 수정.
        BallAlpha.from = 1.0f;
        BallAlpha.to = 0f;
        BallAlpha.duration = 0.12f;
        BallAlpha.Reset();
        BallAlpha.enabled = true;

        SprBattleBallHit1.gameObject.SetActive(true);
        SprBattleBallHit2.gameObject.SetActive(true);
        // The end of Hit2's CListTween drives the second half of the clash in EndBattleBallHit2.
        SprBattleBallHit2.GetComponent<CListTween>().EndListTween = EndBattleBallHit2;
        ParentBackEffect.GetComponent<TweenAlpha>().Reset();
        ParentBackEffect.GetComponent<TweenAlpha>().Play(true);
        // The flash starts 0.125 s from here, while the ball is still fading out between 0.096 s
        // and 0.216 s.
        StartCoroutine(FlashEffectCoroutine());

        CSoundManager.Instance.PlayMatchBattle(1);
    }

    private void StartBattleBallMove()
    {
        // Shows the background effect whose alpha BattleBallAlpha and EndBattleBallHit2 animate,
        // then clears the ball's CListTween actions as Initialize does.
        ParentBackEffect.gameObject.SetActive(true);
        BattleBall.GetComponent<CListTween>().ClearTweenAction();
    }

    private IEnumerator FlashEffectCoroutine()
    {
        // Both card flash overlays fade in after this delay, then fade out again through
        // EndFadeIn.
        yield return new WaitForSeconds(0.125f);

        FlashSwitchOnOff2.GetComponent<UISprite>().enabled = true;
        FlashSwitchOnOff2.enabled = true;
        TexLeftCardFlash.gameObject.SetActive(true);
        TexRightCardFlash.gameObject.SetActive(true);
        var LeftFadeInOutComp = TexLeftCardFlash.GetComponent<CFadeInOut>();
        LeftFadeInOutComp.PlayFadeIn();
        LeftFadeInOutComp.FadeIn.onFinished = EndFadeIn;
        var RightFadeInOutComp = TexRightCardFlash.GetComponent<CFadeInOut>();
        RightFadeInOutComp.PlayFadeIn();
        RightFadeInOutComp.FadeIn.onFinished = EndFadeIn;

        CSoundManager.Instance.PlayMatchBattle(2);
    }

    private void EndFadeIn(UITweener tween)
    {
        // One handler serves both overlays. It finds the CFadeInOut on whichever object owns the
        // finished tween and plays that one's fade-out.
        tween.transform.GetComponent<CFadeInOut>().PlayFadeOut();
    }

    // 공 이동 시작 List 트윈 만들기.
    private void SetStartBattleBallListTween()
    {
        // The user's side is the left, so Norm is (-1,0,0) when the user held the ball before and
        // (1,0,0) when the rival did.
        Vector3 Norm = m_StartBallOwnUser == Singleton<BattleInfo>.Instance.UserPlayer ? Vector3.left : Vector3.right;

        // 공 포지션하기.
        var BallPosition = BattleBall.GetComponent<CListTween>().TweenList[0] as TweenPosition;
        // Step one slides from 645 to 545 units out over 0.15 s. Step two waits those 0.15 s and
        // then eases into the center over 0.30 s. For the user that is x -645, then -545, then 0,
        // done 0.45 s after start.
        BallPosition.from = Norm * 645f;
        BallPosition.to = Norm * c_fBallStartPosX;
        BallPosition.delay = 0f;
        BallPosition.duration = 0.15f;
        BallPosition.method = UITweener.Method.EaseInOut;
        BallPosition.Reset();
        BallPosition.enabled = true;

        // 공 포지션하기.
        var BallPosition2 = BattleBall.GetComponent<CListTween>().TweenList[1] as TweenPosition;
        // Both list entries must be TweenPosition components, because the as-cast gives null for
        // any other tweener type.
        BallPosition2.from = Norm * c_fBallStartPosX;
        BallPosition2.to = Vector3.zero;
        BallPosition2.delay = 0.15f;
        BallPosition2.duration = 0.30f;
        BallPosition2.method = UITweener.Method.EaseIn;
        BallPosition2.Reset();
        BallPosition2.enabled = true;
    }

    // 카드 이동 종료시.
    private void EndMoveCardListTween(CListTween listtween)
    {
        // Runs when the left card's tween list ends. It plays the hit sound and the attacking
        // card's winning voice, whose callback WinnerSpeechBubble shows the bubble.
        CSoundManager.Instance.PlayMatchBattle(4); // GS 히트사운드
        CSoundManager.Instance.PlayBattleWin(m_AttackBattleCard.m_CardInfo.data.SoundID, 1, 3, WinnerSpeechBubble, false);

        // The Great overlay plays only when SWFPanelManager's m_bGreat is set. OutFrameCoroutine
        // and OnDisable stop it.
        if (SWFPanelManager.Instance.m_bGreat)
        {
            SWFPanelManager.Instance.PlayBattleCompeteGreat();
        }

        StartCoroutine(OPFrameCoroutine());
    }

    private IEnumerator OPFrameCoroutine()
    {
        // The attack status and its effect appear 0.1 s after the cards finish moving.
        yield return new WaitForSeconds(0.1f);

        SWFPanelManager.Instance.ShowAttackStatus();
        SWFPanelManager.Instance.ShowAttackStatusEffect();
    }


    private void EndBattleBallHit2(CListTween listtween)
    {
        // The exit move is prepared first and reuses the same TweenPosition entries as the entry
        // move.
        SetEndBattleBallListTween();

        // The ball fades back from 0 to 1 over 0.15 s after a 0.06 s delay, undoing
        // BattleBallAlpha. The background tween plays in reverse, and the screen flash is switched
        // off.
        var BallAlpha = BattleBall.GetComponent<TweenAlpha>();
        BallAlpha.from = 0.0f;
        BallAlpha.to = 1.0f;
        BallAlpha.delay = 0.06f;
        BallAlpha.duration = 0.15f;
        BallAlpha.Reset();
        BallAlpha.enabled = true;

        ParentBackEffect.GetComponent<TweenAlpha>().Reset();
        ParentBackEffect.GetComponent<TweenAlpha>().Play(false);

        FlashSwitchOnOff2.GetComponent<UISprite>().enabled = false;
        FlashSwitchOnOff2.enabled = false;

        BackBarPanelManager.Instance.SetCameraShake();
        BackGroundPanelManager.Instance.EnableCameraShake();
        SWFPanelManager.Instance.EnableCameraShake();

        // Each label gets a new CGraduallyDecreaseNum component that counts down over 0.5 s,
        // clamped at 0. HP 13 with damage 5 ends at 8, and HP 13 with damage 20 ends at 0.
        var LeftHPNumberEffect = LabelLeftHP.gameObject.AddComponent("CGraduallyDecreaseNum") as CGraduallyDecreaseNum;
        LeftHPNumberEffect.SetDecreaseNumber(m_LeftHP, Mathf.Max(0, m_LeftHP - m_LeftDamage), 0.5f, 0f);
        var RightHPNumberEffect = LabelRightHP.gameObject.AddComponent("CGraduallyDecreaseNum") as CGraduallyDecreaseNum;
        RightHPNumberEffect.SetDecreaseNumber(m_RightHP, Mathf.Max(0, m_RightHP - m_RightDamage), 0.5f, 0f);

        // Once the hit lands, both players' target lists are refreshed by damage and the ball
        // owner's animation is switched on.
        CardPanelManager.Instance.UpdateTargetListByDamage(Singleton<BattleInfo>.Instance.UserPlayer);
        CardPanelManager.Instance.UpdateTargetListByDamage(Singleton<BattleInfo>.Instance.RivalPlayer);
        BattlePlayManager.Instance.BallOwnCard.EnableBallOwnAnim(true);

        if (BattlePlayManager.Instance.CounterAttack) // 이전과 다른 카운터 확인.
        {
            BattleLogManager.Instance.CreateLog(null, BattlePlayManager.Instance.AttackCard.m_Owner,
                eBATTLELOG.LOG_Counter); //로그
        }

        // AttackedUser owns CardPanelManager's battle action card, and DefendUser is that user's
        // enemy. A critical on the action card is logged for DefendUser. A critical on any target
        // is logged once for AttackedUser, however many targets have one, because isCriticaled
        // blocks later logs.
        var AttackedUser = CardPanelManager.Instance.m_BattleActionCard.m_Owner;
        var DefendUser = BattlePlayManager.Instance.GetEnemyUser(AttackedUser);
        if (CardPanelManager.Instance.m_BattleActionCard.IsHaveCriticaled() ||
            CardPanelManager.Instance.m_BattleActionCard.m_CardInfo.AttackedCritical)
        {
            BattleLogManager.Instance.CreateLog(null, DefendUser, eBATTLELOG.LOG_Critical); //로그
        }

        bool isCriticaled = false;
        for (var i = 0; i < CardPanelManager.Instance.m_TargetObjectList.Count; i++)
        {
            var BattleCard = CardPanelManager.Instance.m_TargetObjectList[i].GetComponent<BattleCard>();
            if (BattleCard.IsHaveCriticaled() || BattleCard.m_CardInfo.AttackedCritical)
            {
                if (isCriticaled == false)
                {
                    isCriticaled = true;
                    BattleLogManager.Instance.CreateLog(null, AttackedUser, eBATTLELOG.LOG_Critical); //로그
                }
            }
        }

        // The hit sound and the target card's losing voice follow 0.05 s later.
        StartCoroutine(PlayHitSound());
    }

    private IEnumerator PlayHitSound()
    {
        yield return new WaitForSeconds(0.05f);
        CSoundManager.Instance.PlayMatchBattle(3); // 히트사운드
        CSoundManager.Instance.PlayBattleLose(m_TargetBattleCard.m_CardInfo.data.SoundID, LoserSpeechBubble);
        yield return new WaitForSeconds(0.05f);
    }

    // 공 이동 종료 List 트윈 만들기.
    private void SetEndBattleBallListTween()
    {
        // Norm is (1,0,0) when the attacker is the user's card and (-1,0,0) otherwise. For a user
        // attacker, the ball eases from the center to x 540 over 0.27 s.
        Vector3 Norm = m_EndBallOwnCard.m_CardInfo.IsUserPlayerCard() ? Vector3.right : Vector3.left;

        // 공 포지션하기.
        var BallPosition = BattleBall.GetComponent<CListTween>().TweenList[0] as TweenPosition;
        BallPosition.from = Vector3.zero;
        BallPosition.to = Norm * c_fBallEndPosX;
        BallPosition.delay = 0f;
        BallPosition.duration = 0.27f;
        BallPosition.method = UITweener.Method.EaseOut;
        BallPosition.Reset();
        BallPosition.enabled = true;
        // When this move ends, EndMoveBattleBall1 starts the exit.
        BallPosition.onFinished = EndMoveBattleBall1;

        // 공 두번째 포지션 끄기.
        var BallPosition2 = BattleBall.GetComponent<CListTween>().TweenList[1] as TweenPosition;
        BallPosition2.enabled = false;

        // 상대카드 알파.
        var RivalCardTransform = GetBattleResultCardTransform(false);
        // The losing card fades to alpha 0.5 over 0.4 s. The TweenAlpha this puts on the card
        // texture is destroyed later by ClearCardTweener.
        var TweenWinRivalCardAlpha = TweenAlpha.Begin(RivalCardTransform.gameObject, 0.4f, 0.5f);
    }

    private void EndMoveBattleBall1(UITweener tween)
    {
        // The handler is removed first because OutFrameCoroutine reuses this same TweenPosition.
        // Left in place, it would fire again when that move ends and start the exit a second time.
        tween.onFinished = null;
        StartCoroutine(OutFrameCoroutine());
    }

    private IEnumerator OutFrameCoroutine()
    {
        // 잠깐 딜레이.
        yield return new WaitForSeconds(0.5f);

        // vecStandard points toward the winner's own side, which is left for the user's card. The
        // winning card moves to x ±1200 over 0.35 s, -1200 for the user. The ball moves 1200
        // further the same way over 0.21 s, from 540 to -660.
        Vector3 vecStandard = m_EndBallOwnCard.m_CardInfo.IsUserPlayerCard() ? Vector3.left : Vector3.right;
        Vector3 vecWinCardPos = vecStandard * c_fOutPosX;

        // 승리카드 이동.
        var WinCardTransform = GetBattleResultCardTransform(true);
        var TwPosWinCard = TweenPosition.Begin(WinCardTransform.gameObject,
            0.35f,
            vecWinCardPos);
        TwPosWinCard.method = UITweener.Method.EaseInOut;
        // The end of the winning card's move, not the ball's move, finishes the whole effect.
        TwPosWinCard.onFinished = EndBattleCompeteEffect;

        // 전투공 이동.
        var TwPosBattleBall1 = BattleBall.GetComponent<CListTween>().TweenList[0] as TweenPosition;
        TwPosBattleBall1.from = BattleBall.transform.localPosition;
        TwPosBattleBall1.to = BattleBall.transform.localPosition + (vecStandard * c_fOutPosX);
        TwPosBattleBall1.delay = 0f;
        TwPosBattleBall1.method = UITweener.Method.EaseInOut;
        TwPosBattleBall1.duration = 0.21f;
        TwPosBattleBall1.Reset();
        TwPosBattleBall1.enabled = true;

        // 숫자 라벨 정리하기.
        LabelLeftHP.gameObject.SetActive(false);
        LabelRightHP.gameObject.SetActive(false);

        SWFPanelManager.Instance.StopBattleCompeteGreat();
    }

    private void WinnerSpeechBubble(string SoundName)
    {
        // The bubble goes under the attacking owner's bubble parent, with a flag for whether that
        // owner is a Player. LoserSpeechBubble does the same for the target card.
        var Parent = SWFPanelManager.Instance.GetBubbleParent(m_AttackBattleCard.m_Owner);
        BattleSceneManager.Instance.CreateSpeechBubble(Parent, 0f, 0f,
            m_AttackBattleCard.m_Owner is Player, SoundName, -1f);
    }

    private void LoserSpeechBubble(string SoundName)
    {
        var Parent = SWFPanelManager.Instance.GetBubbleParent(m_TargetBattleCard.m_Owner);
        BattleSceneManager.Instance.CreateSpeechBubble(Parent, 0f, 0f,
            m_TargetBattleCard.m_Owner is Player, SoundName, -1f);
    }

    // 승리카드(true) / 패배 카드(false) 트랜스폼.
    private Transform GetBattleResultCardTransform(bool bWin)
    {
        // m_EndBallOwnCard is always the attacker, so the winner is in the attacker's slot: left
        // for the user's card, right otherwise. bWin false returns the other slot.
        if (bWin)
        {
            return m_EndBallOwnCard.m_CardInfo.IsUserPlayerCard() ? TexLeftCard.transform : TexRightCard.transform;
        }
        return m_EndBallOwnCard.m_CardInfo.IsUserPlayerCard() ? TexRightCard.transform : TexLeftCard.transform;
    }

    // 왼쪽, 오른쪽 카드의 트윈들을 지웁니다.
    private void ClearCardTweener()
    {
        // Every UITweener on both card textures is destroyed, including those that
        // TweenAlpha.Begin and TweenPosition.Begin added during the run.
        var arTween = TexLeftCard.GetComponents<UITweener>();
        for (int i = 0; i < arTween.Length; i++)
        {
            Destroy(arTween[i]);
        }
        arTween = null;
        arTween = TexRightCard.GetComponents<UITweener>();
        for (int i = 0; i < arTween.Length; i++)
        {
            Destroy(arTween[i]);
        }
        arTween = null;
    }

    private void EndBattleCompeteEffect(UITweener tween)
    {
        // 트윈 초기화.
        ClearCardTweener();

        // The end action runs before Initialize hides the effect and puts the cards back at the
        // center with full alpha.
        if (m_ActionEndBattleCompeteEffect != null)
        {
            m_ActionEndBattleCompeteEffect();
        }

        Initialize();
    }
}
