/*
 * Single front for battle presentation effects. Callers reach it through the static Instance,
 * which is set in Awake and cleared in OnDestroy; most methods activate a child effect object and
 * hand it the cards and end callback. A static state machine tracks the presentation state by
 * name, using an enum-to-name table built in Awake. PlayAttackDefense and PlayCounterAttack
 * compute m_eAttackStatus, and ShowAttackStatus later reads that field to choose the result text,
 * so one of them must run first for the text to match.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SWFPanelManager : MonoBehaviour
{
    private Transform m_transform;

    /// <summary>
    /// Maps each of the six presentation states to the state name passed to the state machine; a
    /// state not added here makes ChangeSWFState throw KeyNotFoundException.
    /// </summary>
    public Dictionary<eBATTLESWFSTATE, string> m_dicFSM;
    /// <summary>
    /// Static, so it is shared across instances; OnDestroy nulls it together with the singleton.
    /// </summary>
    public static CStateMachine<BattleSWFState> m_BattleSWFStateMachine;
    public eBATTLESWFSTATE m_CurrentBattleSWFState;

    public CCameraShakeLocal m_CameraShake;

    public BattleGoalEffect m_BattleGoalEffect;
    public BattleKickoff m_BattleKickoff;
    public BattleCompeteEffect m_BattleCompeteEffect;
    public BattleCompeteGreat m_BattleCompeteGreat;
    public BattleLongPass m_BattleLongPass;

    public TweenScale m_GreatTwScaleText;
    public GameObject m_GreatSprText;

    public TweenScale m_TwScaleText;
    public UILocalizeSprite m_SprText;// 녹성, 슬라이딩, 침투, 가로채기, 역습성공, 역습 당함
    public TweenScale m_TwScaleEffect1;
    public UISprite m_SprEffect1;
    public TweenScale m_TwScaleEffect2;
    public UISprite m_SprEffect2;

    /// <summary>
    /// Set in Awake to the panel's local z plus 48; for example, a local z of -10 gives 38.
    /// </summary>
    public float m_PanelDepthZ;

    public bool m_bGreat;

    /// <summary>
    /// Last computed contest result, seen from the user's side; read by ShowAttackStatus through
    /// GetSprNameByAttackStatus.
    /// </summary>
    public eATTACKSTATUS m_eAttackStatus;

    public Transform m_ParentBubbleUser;
    public Transform m_ParentBubbleRival;

    private static SWFPanelManager s_Instance = null;
    public static SWFPanelManager Instance
    {
        get
        {
            return s_Instance;
        }
    }

    void Awake()
    {
        s_Instance = this;

        this.m_transform = this.transform;

        // The state machine and its name table exist before Initialize or ChangeSWFState can use
        // them.
        m_BattleSWFStateMachine = new CStateMachine<BattleSWFState>(this.gameObject);
        SetStateMachine();

        m_PanelDepthZ = this.m_transform.localPosition.z + 48f;
    }

    void OnDestroy()
    {
        s_Instance = null;
        m_BattleSWFStateMachine = null;
    }

    public void Initialize()
    {
        m_BattleLongPass.Initialize();
        ChangeSWFState(eBATTLESWFSTATE.SWF_NORMAL);
    }

    #region UnitState
    void SetStateMachine()
    {
        m_dicFSM = new Dictionary<eBATTLESWFSTATE, string>();

        m_dicFSM.Add(eBATTLESWFSTATE.SWF_NORMAL, "BattleSWFState_Normal");
        m_dicFSM.Add(eBATTLESWFSTATE.SWF_SHOOT, "BattleSWFState_Shoot");
        m_dicFSM.Add(eBATTLESWFSTATE.SWF_GOAL, "BattleSWFState_Goal");
        m_dicFSM.Add(eBATTLESWFSTATE.SWF_FIGHT, "BattleSWFState_Fight");
        m_dicFSM.Add(eBATTLESWFSTATE.SWF_LONGPASS, "BattleSWFState_LongPass");
        m_dicFSM.Add(eBATTLESWFSTATE.SWF_MIDDLESHOOT, "BattleSWFState_MiddleShoot");
    }

    public void ChangeSWFState(eBATTLESWFSTATE State)
    {
        // The state changes before the enum field is updated, so if the lookup throws, the field
        // keeps the old state.
        m_BattleSWFStateMachine.ChangeState(m_dicFSM[State]);
        m_CurrentBattleSWFState = State;
    }

    public BattleSWFState GetCurState()
    {
        return m_BattleSWFStateMachine.CurrentState;
    }
    #endregion

    public void EnableCameraShake()
    {
        m_CameraShake.enabled = true;
        m_CameraShake.Shake(false);
    }

    public void PlayMCAllStarWarning(RMatch matchInfo, bool isHero, Action onEndFunc = null)
    {
    }

    public void PlayGoalEffect(int rarity, byte GoalRewardType, int GoalRewardId, Action EndAction)
    {
        // Closes the chat popup first when it is open; the null check lets this run when
        // PopupPanelManager has no instance.
        if (PopupPanelManager.Instance != null && PopupPanelManager.Instance.IsChatOpen())
            PopupPanelManager.Instance.ChatPanelPopup.Open(false);

        m_BattleGoalEffect.gameObject.SetActive(true);
        m_BattleGoalEffect.SetGoalReward(BattlePlayManager.Instance.GoalInCard, rarity, GoalRewardType, GoalRewardId, EndAction);
    }

    public void StopGoalEffect()
    {
        m_BattleGoalEffect.gameObject.SetActive(false);
    }

    public void PlayAttackDefense(BattleCard AttackCard, BattleCard TargetCard, Action EndFunc)
    {
        // Outcome is read from the user's view: if the user attacks, success gives ATTACK and
        // failure gives STEAL; if the rival attacks, the results are ATTACKED or STOLEN.
        if (AttackCard.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer)
        {
            if (BattlePlayManager.Instance.AttackSuccess)
                m_eAttackStatus = eATTACKSTATUS.ATTACK;
            else
                m_eAttackStatus = eATTACKSTATUS.STEAL;
        }
        else
        {
            if (BattlePlayManager.Instance.AttackSuccess)
                m_eAttackStatus = eATTACKSTATUS.ATTACKED;
            else
                m_eAttackStatus = eATTACKSTATUS.STOLEN;
        }

        m_BattleCompeteEffect.gameObject.SetActive(true);
        m_BattleCompeteEffect.PlayStart(AttackCard, TargetCard, false, EndFunc, m_eAttackStatus);
    }

    public void StopAttackDefense()
    {
        HideAttackStatus();
        HideAttackStatusEffect();
        m_BattleCompeteEffect.gameObject.SetActive(false);
    }

    public void PlayCounterAttack(BattleCard AttackCard, BattleCard TargetCard, Action EndFunc)
    {
        // A missing target returns before any status is set or effect starts, so EndFunc is not
        // called from here.
        if (TargetCard == null)
            return;

        // The status depends on who faces the counter. If it came from an attack or steal, the
        // previous ball owner decides; for example, a user target with the user as previous owner
        // gives STOLEN. Otherwise, a user target gives COUNTERLOSE and a rival target gives
        // COUNTERWIN.
        if (TargetCard.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer)
        {
            if (BattlePlayManager.Instance.CounterByAttackSteal)
            {
                if (BattlePlayManager.Instance.PrevBallOwnUser == Singleton<BattleInfo>.Instance.UserPlayer)
                    m_eAttackStatus = eATTACKSTATUS.STOLEN;
                else
                    m_eAttackStatus = eATTACKSTATUS.ATTACKED;
            }
            else
                m_eAttackStatus = eATTACKSTATUS.COUNTERLOSE;
        }
        else
        {
            if (BattlePlayManager.Instance.CounterByAttackSteal)
            {
                if (BattlePlayManager.Instance.PrevBallOwnUser == Singleton<BattleInfo>.Instance.UserPlayer)
                    m_eAttackStatus = eATTACKSTATUS.ATTACK;
                else
                    m_eAttackStatus = eATTACKSTATUS.STEAL;
            }
            else
                m_eAttackStatus = eATTACKSTATUS.COUNTERWIN;
        }

        m_BattleCompeteEffect.gameObject.SetActive(true);
        m_BattleCompeteEffect.PlayStart(AttackCard, TargetCard, true, EndFunc, m_eAttackStatus);
    }

    public void StopCounterAttack()
    {
        HideAttackStatus();
        HideAttackStatusEffect();
        m_BattleCompeteEffect.gameObject.SetActive(false);
    }

    public void ShowGreatTxt()
    {
        m_GreatSprText.SetActive(true);
        m_GreatTwScaleText.Play(true);
        m_GreatTwScaleText.Reset();
    }

    public void ShowAttackStatus()
    {
        m_SprText.spriteName = GetSprNameByAttackStatus();
        m_SprText.gameObject.SetActive(true);
        // Called after the sprite name is set, so it applies to the new sprite.
        Singleton<ResourceManager>.Instance.SetSpriteOriginScale(m_SprText);

        m_TwScaleText.Play(true);
        m_TwScaleText.Reset();
    }

    public void ShowAttackStatusEffect()
    {
        m_TwScaleEffect1.Play(true);
        m_TwScaleEffect1.Reset();
        // Only the first effect hides itself when its tween finishes; the second stays visible
        // until HideAttackStatusEffect.
        m_TwScaleEffect1.onFinished = EndTwScaleEffect1;
        m_SprEffect1.gameObject.SetActive(true);

        m_TwScaleEffect2.Play(true);
        m_TwScaleEffect2.Reset();
        m_SprEffect2.gameObject.SetActive(true);
    }

    void EndTwScaleEffect1(UITweener tween)
    {
        m_SprEffect1.gameObject.SetActive(false);
    }

    public void HideGreatTxt()
    {
        m_GreatSprText.gameObject.SetActive(false);
        m_GreatTwScaleText.enabled = false;
    }

    /// <summary>
    /// Hides the result text and stops its tween; StopAttackDefense and StopCounterAttack both call
    /// it.
    /// </summary>
    void HideAttackStatus()
    {
        m_SprText.gameObject.SetActive(false);
        m_TwScaleText.enabled = false;
    }

    void HideAttackStatusEffect()
    {
        m_TwScaleEffect1.enabled = false;
        m_SprEffect1.gameObject.SetActive(false);
        m_TwScaleEffect2.enabled = false;
        m_SprEffect2.gameObject.SetActive(false);
    }

    /// <summary>
    /// Any status without a case below returns the initial empty name.
    /// </summary>
    string GetSprNameByAttackStatus()
    {
        string SprName = string.Empty;
        switch (m_eAttackStatus)
        {
            case eATTACKSTATUS.ATTACK:
                SprName = "battle_txt_Successful";
                break;

            case eATTACKSTATUS.STEAL:
                SprName = "battle_txt_Steal";
                break;

            case eATTACKSTATUS.ATTACKED:
                SprName = "battle_txt_Penetrated";
                break;

            case eATTACKSTATUS.STOLEN:
                SprName = "battle_txt_Stolen";
                break;

            case eATTACKSTATUS.COUNTERWIN:
                SprName = "battle_txt_Counterattack";
                break;

            case eATTACKSTATUS.COUNTERLOSE:
                SprName = "battle_txt_Counterattacked";
                break;
        }

        return SprName;
    }

    public void PlayBattleKickoff(bool bWin, Action EndAction, Action PauseAction)
    {
        m_BattleKickoff.gameObject.SetActive(true);
        m_BattleKickoff.PlayBattleKickoff(bWin, EndAction, PauseAction);
    }

    public void StopKickOff()
    {
        m_BattleKickoff.gameObject.SetActive(false);
    }

    public void PlayPauseKickOff()
    {
        m_BattleKickoff.PlayPauseKickOff();
    }

    public void PlayBattleCompeteGreat()
    {
        m_BattleCompeteGreat.gameObject.SetActive(true);
    }

    public void StopBattleCompeteGreat()
    {
        m_BattleCompeteGreat.gameObject.SetActive(false);
    }

    public void ShowLongPassBall(bool bShow, BattleCard LongPassCard)
    {
        m_BattleLongPass.ShowLongPassBall(bShow, LongPassCard);
    }

    public void PlayBattleLongPass(BattleCard LongPassCard, Action EndAction)
    {
        m_BattleLongPass.SetBattleLongPass(LongPassCard, EndAction);
    }

    public void StopBattleLongPass()
    {
        m_BattleLongPass.HideLongPass();
    }

    /// <summary>
    /// Any player that is not a Player, including null, gets the rival bubble parent.
    /// </summary>
    public Transform GetBubbleParent(User player)
    {
        if (player is Player)
        {
            return m_ParentBubbleUser;
        }

        return m_ParentBubbleRival;
    }
}
