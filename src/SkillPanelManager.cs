/*
 * Drives the skill cut-in panel in battle. The left card shows an attacking or active skill and
 * the right card a goalkeeper guard; each sequence waits out the card's CardMoveTotalTime before
 * calling back. SetShowSkillEffect stores the skill and callbacks and zooms out after the move;
 * StartSkillEffect then shows effects on both sides and fires the end callback after a delay
 * chosen from the stored skill. SetShowSkillEffectBar can chain into a goalkeeper guard bar, which
 * reuses the stored end callback unless it is given one. The class also builds and clears the
 * active skill effect icons.
 */
using System.Collections;
using UnityEngine;

public class SkillPanelManager : MonoBehaviour
{
    public const float c_fMainPosY = -20.0f;
    public const float c_fSubPosY = -60.0f;

    public const float c_fSkillCardSize = 252.0f;
    const float c_fEffectIconWidth = 200.0f;

    Transform m_transform;


    [SerializeField] public Transform ParentSkillCards;
    [SerializeField] public Transform ParentLeftBattleSkillCard;
    [SerializeField] public Transform ParentRightBattleSkillCard;

    float CardMoveTime;

    Skill m_SkillData;

    /// <summary>
    /// Callbacks stored by the Set methods and invoked when their delayed sequence ends; the plain
    /// and goalkeeper bars share EndShowEffectBarAction.
    /// </summary>
    UITweener.OnFinished EndZoomOutAction;
    System.Action EndSkillDirectionAction;
    System.Action EndShowEffectBarAction;

    [SerializeField] public Transform ParentActiveSkillEffectIcon;
    [SerializeField] public GameObject ActiveSkillEffectIconPrefab;

    float c_fOneSkillEffectTime = 0.5f;
    float c_fOneSkillEffectDelayTime = 1.0f;
    float c_fSkillEffectPauseTime = 0.1f;

    private static SkillPanelManager s_Instance = null;
    public static SkillPanelManager Instance { get { return s_Instance; } }

    void Awake()
    {
        s_Instance = this;
        m_transform = this.transform;
    }

    void OnDestroy()
    {
        s_Instance = null;

    }
    /// <summary>
    /// Hides the panel and clears the stored skill that EndDirection reads.
    /// </summary>
    public void Initialize()
    {
        ParentSkillCards.gameObject.SetActive(false);
        CardMoveTime = 0.0f;

        m_SkillData = null;
    }


    /// <summary>
    /// Deactivates only the direct children of ParentSkillCards and leaves the container's own
    /// active state unchanged.
    /// </summary>
    public void InitSkillCards()
    {
        for (int i = 0; i < ParentSkillCards.GetChildCount(); i++)
        {
            GameObject go = ParentSkillCards.GetChild(i).gameObject;
            go.SetActive(false);
        }
    }

    void ShowDirection()
    {
        BattleSceneManager.Instance.NormalZoomOut(EndZoomOutAction);
    }

    /// <summary>
    /// Waits out the card move before zooming out, passing the EndZoomOutAction saved by
    /// SetShowSkillEffect.
    /// </summary>
    IEnumerator ShowDirection(float fDelay)
    {
        yield return new WaitForSeconds(fDelay);
        ShowDirection();
    }

    /// <summary>
    /// Runs the effect display and the end timer side by side. The timer's length depends on
    /// m_SkillData, so call this after SetShowSkillEffect has stored the skill.
    /// </summary>
    public void StartSkillEffect()
    {
        StartCoroutine(ShowSkillEffect());
        StartCoroutine(EndDirection());
    }

    IEnumerator ShowSkillEffect()
    {
        User UserPlayer = Singleton<BattleInfo>.Instance.UserPlayer;
        User RivalPlayer = Singleton<BattleInfo>.Instance.RivalPlayer;

        CardPanelManager.Instance.ShowSkillEffect(UserPlayer);
        CardPanelManager.Instance.ShowSkillEffect(RivalPlayer);

        yield return null;
    }

    /// <summary>
    /// Chooses the wait: 0.5 s for an active-effect skill that targets, 1.0 s for one that does
    /// not, and 0.5 s for any other skill. It then runs the end callback and hides the child cards.
    /// </summary>
    IEnumerator EndDirection()
    {
        if (BattleSkillManager.Instance.IsActiveEffectSkill(m_SkillData) == true)
        {
            if (BattleSkillManager.Instance.IsTargetActiveSkill(m_SkillData) == true)
            {
                yield return new WaitForSeconds(c_fOneSkillEffectTime);
            }
            else
            {
                yield return new WaitForSeconds(c_fOneSkillEffectDelayTime);
            }
        }
        else
        {
            yield return new WaitForSeconds(c_fOneSkillEffectTime);
        }

        if (EndSkillDirectionAction != null)
        {
            EndSkillDirectionAction();
        }
        InitSkillCards();
    }

    /// <summary>
    /// Shows only the left card and configures its CBattleSkill. It requests the card's skill sound
    /// with SkillSpeechBubbleLeft as the callback, then schedules the zoom-out after the card's
    /// move time.
    /// </summary>
    public void SetShowSkillEffect(BattleCard SkillActionCard, Skill SkillInfo, UITweener.OnFinished EndZoomOut, System.Action EndSkill)
    {
        ParentSkillCards.gameObject.SetActive(true);
        ParentLeftBattleSkillCard.gameObject.SetActive(true);
        ParentRightBattleSkillCard.gameObject.SetActive(false);

        CBattleSkill bs = ParentLeftBattleSkillCard.transform.Find("BattleSkill").GetComponent<CBattleSkill>();
        bs.SkillIndex = SkillInfo.Sk_ID;
        bs.SkillCard = SkillActionCard.m_CardInfo;
        bs.SetBattleSkillEffect();

        m_SkillData = SkillInfo;

		CSoundManager.Instance.PlayBattleSkill(SkillActionCard.m_CardInfo.data.SoundID, 1, 2, SkillSpeechBubbleLeft);

        CardMoveTime = bs.CardMoveTotalTime;

        EndZoomOutAction = EndZoomOut;
        EndSkillDirectionAction = EndSkill;

        StartCoroutine(ShowDirection(CardMoveTime));
    }

    public void SkillSpeechBubbleLeft(string SoundName)
    {
        CBattleSkill CBattleSkill = ParentLeftBattleSkillCard.Find("BattleSkill").GetComponent<CBattleSkill>();
        Transform BubbleParent = CBattleSkill.m_BubbleParent;
        BattleSceneManager.Instance.CreateSpeechBubble2(BubbleParent, 0.0f, 0.0f, true, SoundName);
    }

    public void SkillSpeechBubbleRight(string SoundName)
    {
        CBattleSkill CBattleSkill = ParentRightBattleSkillCard.Find("BattleSkillReverse").GetComponent<CBattleSkill>();
        Transform BubbleParent = CBattleSkill.m_BubbleParent;
		BattleSceneManager.Instance.CreateSpeechBubble2(BubbleParent, 0.0f, 0.0f, true, SoundName);
    }

    /// <summary>
    /// True only while the container and the right card are both active;
    /// SetShowGoalKeeperGuardSkillEffectBar is the method in this class that activates the right
    /// card.
    /// </summary>
    public bool IsDoingActiveGuardSkillEffect()
    {
        if (ParentSkillCards.gameObject.activeSelf == true &&
            ParentRightBattleSkillCard.gameObject.activeSelf == true)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Reads the skill index set on the left card and looks it up in DBManager; returns false if
    /// either panel is hidden or the lookup gives null.
    /// </summary>
    public bool IsDoingActiveSkillEffect(eSKCONDITION eCondition)
    {
        if (ParentSkillCards.gameObject.activeSelf == false)
        {
            return false;
        }

        if (ParentLeftBattleSkillCard.gameObject.activeSelf == false)
        {
            return false;
        }

        CBattleSkill CBattleSkill = ParentLeftBattleSkillCard.transform.Find("BattleSkill").GetComponent<CBattleSkill>();

        Skill LeftSkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(CBattleSkill.SkillIndex);

        if (LeftSkillData == null)
        {
            return false;
        }
        if (BattleSkillManager.Instance.IsHaveConditionSkill(LeftSkillData, eCondition) == true)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Works like SetShowSkillEffect but has no zoom-out and stores no skill data. After the card
    /// move it runs EndShowEffectBar, which may hand over to a goalkeeper guard.
    /// </summary>
    public void SetShowSkillEffectBar(BattleCard SkillActionCard, Skill SkillInfo, System.Action _EndShowEffectBar)
    {
        ParentSkillCards.gameObject.SetActive(true);
        ParentLeftBattleSkillCard.gameObject.SetActive(true);
        ParentRightBattleSkillCard.gameObject.SetActive(false);

        CBattleSkill bs = ParentLeftBattleSkillCard.transform.Find("BattleSkill").GetComponent<CBattleSkill>();
        bs.SkillIndex = SkillInfo.Sk_ID;
        bs.SkillCard = SkillActionCard.m_CardInfo;
        bs.SetBattleSkillEffect();

		CSoundManager.Instance.PlayBattleSkill(SkillActionCard.m_CardInfo.data.SoundID, 1, 2, SkillSpeechBubbleLeft);

        CardMoveTime = bs.CardMoveTotalTime;

        EndShowEffectBarAction = _EndShowEffectBar;
        StartCoroutine(EndShowEffectBar(CardMoveTime));
    }

    IEnumerator EndShowEffectBar(float fDelay)
    {
        yield return new WaitForSeconds(fDelay);
        EndShowEffectBar();
    }

    /// <summary>
    /// Finds the goalkeeper of the side opposing the ball owner. If the keeper is already guarding,
    /// or has a guard reserved and the left skill has the ActiveShoot condition, it switches to the
    /// guard bar and returns; EndShowEffectBarAction then fires when that bar ends. Otherwise it
    /// fires the callback now, resets the keeper's guard state and hides the left card.
    /// </summary>
    void EndShowEffectBar()
    {
        m_SkillData = null;

        User Oppoent = BattlePlayManager.Instance.GetEnemyUser(BattlePlayManager.Instance.BallOwnCard.m_Owner);
        BattleCard GKBattleCard = CardPanelManager.Instance.GetGKBattleCard(Oppoent);

        if (GKBattleCard != null && GKBattleCard.GoalKeeperGuard == true)
        {
            SetShowGoalKeeperGuardSkillEffectBar(GKBattleCard, GKBattleCard.m_CardInfo.data.ActiveSkill);
            return;
        }
        else if (GKBattleCard != null && GKBattleCard.GoalKeeperGuard == false && GKBattleCard.GoalKeeperGuardReserve == true)
        {
            CBattleSkill bs = ParentLeftBattleSkillCard.transform.Find("BattleSkill").GetComponent<CBattleSkill>();
            
            Skill LeftSkillData = SingletonBehaviour<DBManager>.Instance.GetSkill(bs.SkillIndex);

            if (BattleSkillManager.Instance.IsHaveConditionSkill(LeftSkillData, eSKCONDITION.SK_Con_ActiveShoot) == true)
            {
                GKBattleCard.GoalKeeperGuard = true;
                SetShowGoalKeeperGuardSkillEffectBar(GKBattleCard, GKBattleCard.m_CardInfo.data.ActiveSkill);
                return;
            }
        }

        if (EndShowEffectBarAction != null)
        {
            EndShowEffectBarAction();
        }

        if (GKBattleCard != null)
        {
            GKBattleCard.InitGoalKeeperGuard();
        }

        ParentLeftBattleSkillCard.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows only the right card. A null callback keeps the stored EndShowEffectBarAction, so a
    /// guard bar started from EndShowEffectBar still ends with the original bar's callback.
    /// </summary>
    public void SetShowGoalKeeperGuardSkillEffectBar(BattleCard GoalKeeperGuardActionCard, Skill SkillData, System.Action _EndShowEffectBar = null)
    {
        ParentSkillCards.gameObject.SetActive(true);
        ParentLeftBattleSkillCard.gameObject.SetActive(false);
        ParentRightBattleSkillCard.gameObject.SetActive(true);

        CBattleSkill bs = ParentRightBattleSkillCard.transform.Find("BattleSkillReverse").GetComponent<CBattleSkill>();
        bs.SkillIndex = SkillData.Sk_ID;
        bs.SkillCard = GoalKeeperGuardActionCard.m_CardInfo;
        bs.SetBattleSkillEffect();

		CSoundManager.Instance.PlayBattleSkill(GoalKeeperGuardActionCard.m_CardInfo.data.SoundID, 1, 2, SkillSpeechBubbleRight);

        CardMoveTime = bs.CardMoveTotalTime;
        if (_EndShowEffectBar != null)
        {
            EndShowEffectBarAction = _EndShowEffectBar;
        }
        StartCoroutine(EndShowGoalKeeperGuardEffectBar(CardMoveTime));
    }

    IEnumerator EndShowGoalKeeperGuardEffectBar(float fDelay)
    {
        yield return new WaitForSeconds(fDelay);
        EndShowGoalKeeperGuardEffectBar();
    }

    void EndShowGoalKeeperGuardEffectBar()
    {
        if (EndShowEffectBarAction != null)
        {
            EndShowEffectBarAction();
        }
    }

    /// <summary>
    /// Counts effects with a nonzero Sk_Effect to centre the row at 200 units per icon. It then
    /// adds one icon per such effect at zero scale, with x taken from the list index i and the
    /// value from the card's level and first specialize level.
    /// </summary>
    public void CreateActiveSkillEffectIcon(Card CardInfo)
    {
        if (CardInfo == null)
        {
            return;
        }

        Skill ActiveSkillData = CardInfo.data.ActiveSkill;
        if (ActiveSkillData == null)
        {
            return;
        }

        int UnusedCount = 0;
        for (int i = 0; i < ActiveSkillData.SkEffectInfoList.Length; i++)
        {
            SkEffectInfo EffectInfo = ActiveSkillData.SkEffectInfoList[i];

            if (EffectInfo.Sk_Effect == 0)
            {
                continue;
            }
            ++UnusedCount;
        }

        float fPos = UIUtil.GetFirstPositionByCenterAlign(0.0f, c_fEffectIconWidth, UnusedCount, 0.0f);

        for (int i = 0; i < ActiveSkillData.SkEffectInfoList.Length; i++)
        {
            SkEffectInfo EffectInfo = ActiveSkillData.SkEffectInfoList[i];

            if(EffectInfo.Sk_Effect == 0)
            {
                continue;
            }

            float EffectValue = NumValCalculator.CalcSkillEffectValue(ActiveSkillData, i, 
                                                                      CardInfo.data.Lv,
                                                                      CardInfo.data.GetSpecializeLv(0)
                                                                     );
            GameObject go = NGUITools.AddChild(ParentActiveSkillEffectIcon.gameObject, ActiveSkillEffectIconPrefab);
            go.transform.localScale = Vector3.zero;
            go.transform.localPosition = Vector3.right * (fPos + i * c_fEffectIconWidth);
            ActiveCardSkillEffectIcon EffectIcon = go.GetComponent<ActiveCardSkillEffectIcon>();
            EffectIcon.SetObject(EffectInfo, EffectValue);
        }
    }

    /// <summary>
    /// Unity's Destroy takes effect at the end of the frame, so removing children while looping
    /// over the parent's transforms does not disturb the loop.
    /// </summary>
    public void ClearActiveSkillEffectIcon()
    {
        foreach (Transform t in ParentActiveSkillEffectIcon)
        {
            Destroy(t.gameObject);
        }
    }
}
