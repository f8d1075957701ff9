/*
 * Shows and hides the battle command buttons for the acting card. SetCommand chooses the buttons
 * by ball ownership. When the user player owns the ball, it offers attack, pass, skill and, for a
 * forward, shoot. When defending, it offers steal and block if a target is the ball owner;
 * otherwise only wait is usable. SetKickOffCommand offers only pass. Each click handler checks its
 * guards, closes the card info popup, forwards the action to the card and advances matching
 * tutorial steps. All handlers except skill set CommandClick and hide the panel.
 */
using UnityEngine;


public class CommandPanelManager : MonoBehaviour {
	#region 상수
    private const float c_fATKInfoPosY = 130.0f;
    private const float c_fATKInfoSpace = 10.0f;
    #endregion

    #region 멤버변수
    /// <summary>
    /// Awake sets this and OnDestroy clears it, so Instance is null before Awake and after
    /// destruction.
    /// </summary>
    private static CommandPanelManager s_Instance = null;
    public static CommandPanelManager Instance {
        get {
            return s_Instance;
        }
    }
    private Transform m_transform;
    public Transform ParentCommand;
	public Transform ParentTime;
	public UILabel LabelTime;

	private CBattleCommand CommandAttack;
    private CBattleCommand CommandPass;
	private CBattleCommand CommandSkill;
    private CBattleCommand CommandShoot;
	private CBattleCommand CommandWait;
    private CBattleCommand CommandLongPass;

	public UILabel LabelATKInfoText;
	public UILabel LabelATKInfoValue;
	private Vector3 m_ATKInfoOriginFromPos;
	private Vector3 m_ATKInfoOriginToPos;
	public bool bPressKickOff = false;
	/// <summary>
	/// Blocks further clicks once a command is accepted. In this class only SetCommand and
	/// SetKickOffCommand clear it.
	/// </summary>
	public bool CommandClick {
        set;
        get;
    }
    private BattleCard m_ActionCard;
    #endregion

    #region 유니티
    private void Awake() {
        s_Instance = this;
        m_transform = transform;

        // Each lookup expects a child named "Command" holding these buttons. A missing child makes
        // Find return null and the chained call throw.
        CommandAttack = m_transform.Find("Command").Find("CommandAttack").GetComponent<CBattleCommand>();
        CommandPass = m_transform.Find("Command").Find("CommandPass").GetComponent<CBattleCommand>();
        CommandSkill = m_transform.Find("Command").Find("CommandSkill").GetComponent<CBattleCommand>();
        CommandShoot = m_transform.Find("Command").Find("CommandShoot").GetComponent<CBattleCommand>();
        CommandWait = m_transform.Find("Command").Find("CommandWait").GetComponent<CBattleCommand>();
        CommandLongPass = m_transform.Find("Command").Find("CommandLongPass").GetComponent<CBattleCommand>();

        // Awake ends with the panel hidden and the timer label at zero.
        Initialize();
	}

    void OnDestroy() //유니티 객체 파괴시 null로 초기화해야 한다.
    {
        s_Instance = null;
    }
    #endregion

    #region 멤버함수
    public void Initialize() {
		ParentCommand.gameObject.SetActive(false);
		// The d2 format pads each integer to two digits, so 0 and 0 give "00:00".
		LabelTime.text = string.Format("{0:d2}:{1:d2}", 0, 0);
	}
    
    /// <summary>
    /// Starts a command round for the given card: it stores the card, shows the panel, clears
    /// CommandClick and then sets up the buttons.
    /// </summary>
    public void SetCommand(BattleCard ActionCard) {

        m_ActionCard = ActionCard;

        ParentCommand.gameObject.SetActive(true);
        CommandClick = false;

        // Shoot, wait and long pass are hidden first, and the branches below re-enable only what
        // applies. No code in this class activates the long pass button.
        CommandShoot.gameObject.SetActive(false);
        CommandWait.gameObject.SetActive(false);
        CommandLongPass.gameObject.SetActive(false);
        CommandPass.gameObject.SetActive(true);
        // This local hides the component's enabled property; it is always true here.
        bool enabled = true;
        if (BattlePlayManager.Instance.BallOwnCard.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer)  { //액션 카드가 공격일때
		    // A forward with no selected targets gets a visible but disabled attack button.
		    if(Singleton<BattleInfo>.Instance.UserPlayer.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_FW && CardPanelManager.Instance.m_TargetObjectList.Count == 0) {
			    CommandAttack.SetEnable(false, "ui_ch_match_breakthrough", "AttackCommandClick");
		    } else {
			    CommandAttack.SetEnable(true, "ui_ch_match_breakthrough", "AttackCommandClick");
            }
            CommandAttack.ShowCommand();

			// Pass is hidden only when there are no targets, the card's middle shoot skill is
			// valid and LinePush is set.
			if(CardPanelManager.Instance.m_TargetObjectList.Count == 0 && 
               ActionCard.IsValidMiddleShootSkill() == true &&
			   ActionCard.LinePush == true) {
                CommandPass.gameObject.SetActive(false);
			} else {
                CommandPass.SetEnable(true, "ui_ch_match_pass", "PassCommandClick");
                CommandPass.ShowCommand();
			}

            SetSkillCommand();

            //슛
            bool bShootEnabled = false;
            // Shoot is shown only for a forward, so SetEnable receives true whenever it is
            // reached.
            if (m_ActionCard.m_Owner.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_FW) {
                bShootEnabled = true;
            }

            if (bShootEnabled) {
                CommandShoot.gameObject.SetActive(true);
                CommandShoot.SetEnable(bShootEnabled, "ui_ch_match_shoot", "ShootCommandClick");
                CommandShoot.ShowCommand();
            }
        }
        else {
            bool btargetLeader = false;

            // The loop has no break and scans every target; one match with the ball owner is
            // enough.
            for (int i = 0; i < CardPanelManager.Instance.m_TargetObjectList.Count; i++) {
                BattleCard target = CardPanelManager.Instance.m_TargetObjectList[i].GetComponent<BattleCard>();
                if (target == BattlePlayManager.Instance.BallOwnCard) {
                    btargetLeader = true;
                }
            }

            //공격 수비 전환 가능
            if (btargetLeader) {
			    CommandAttack.SetEnable(enabled, "ui_ch_match_steal", "StealCommandClick");
                CommandAttack.ShowCommand();
                CommandPass.SetEnable(true, "ui_ch_match_block", "BlockCommandClick");
                CommandPass.ShowCommand();
                SetSkillCommand();
            }
            else {
                // With no ball owner targeted, attack, pass and skill show the impossible label
                // with no handler. Only wait is usable, and the card is marked as invalid for
                // defense.
                CommandAttack.SetEnable(false, "ui_ch_match_defense_impossible", string.Empty);
                CommandAttack.ShowCommand();
                CommandPass.SetEnable(false, "ui_ch_match_defense_impossible", string.Empty);
                CommandPass.ShowCommand();
                CommandSkill.SetEnable(false, "ui_ch_match_defense_impossible", string.Empty);
                CommandSkill.ShowCommand();
                CommandSkill.transform.Find("SprAnimSkill").gameObject.SetActive(false);
                CommandWait.gameObject.SetActive(true);
                CommandWait.SetEnable(true, "ui_ch_match_wait", "WaitCommandClick");
                CommandWait.ShowCommand();
                m_ActionCard.SetInvalidDEF(true);
            }
		}

        

		// Attack info is shown each round; HideCommand hides it again.
		m_ActionCard.SetATKInfo();
	    if (SingletonBehaviour<TutorialManager>.Instance.IsNormalState(eTutorialStep.STEP_MATCH11_4)) {
		    SingletonBehaviour<TutorialManager>.Instance.GetCurState().ShowState(true);
        }
	    else if(SingletonBehaviour<TutorialManager>.Instance.IsNormalState(eTutorialStep.STEP_MATCH11_8)) {
			SingletonBehaviour<TutorialManager>.Instance.GetCurState().ShowState(true);
		}
	}

    /// <summary>
    /// The skill button is enabled only when the card has an active skill and passes three checks
    /// in order: spirits, ATB and active condition. A later check is skipped once an earlier one
    /// fails, and the skill animation is shown only when enabled.
    /// </summary>
    void SetSkillCommand() {
        //스킬 커맨드
        if (m_ActionCard.m_CardInfo.data.ActiveSkill != null) {
            bool bSkillEnable = m_ActionCard.IsValidSkillSpirits();
            if (bSkillEnable) {
                bSkillEnable = m_ActionCard.m_CardInfo.IsValidSkillATB();
            }

            if (bSkillEnable) {                
                bSkillEnable = BattleSkillManager.Instance.IsValidActiveCondition(m_ActionCard.m_CardInfo.data.ActiveSkill, m_ActionCard, true);
            }

            CommandSkill.SetEnable(bSkillEnable, "ui_ch_active_skill", "SkillCommandClick");
            CommandSkill.SetEnableSkillSpirits(true, m_ActionCard.m_CardInfo.data.ActiveSkill, m_ActionCard);
            CommandSkill.ShowCommand();
            CommandSkill.transform.Find("SprAnimSkill").gameObject.SetActive(bSkillEnable);
        }
        else {
            CommandSkill.SetEnable(false, "ui_ch_active_skill", "SkillCommandClick");
            CommandSkill.SetEnableSkillSpirits(false, null, null);
            CommandSkill.ShowCommand();
            CommandSkill.transform.Find("SprAnimSkill").gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// Kick-off round: attack and skill are shown disabled with no handler, and pass is routed to
    /// KickOffPassCommandClick.
    /// </summary>
    public void SetKickOffCommand(BattleCard ActionCard)
	{
        m_ActionCard = ActionCard;

        ParentCommand.gameObject.SetActive(true);
        CommandShoot.gameObject.SetActive(false);
        CommandWait.gameObject.SetActive(false);
        CommandLongPass.gameObject.SetActive(false);

        CommandClick = false;
		CommandAttack.SetEnable(false, "ui_ch_match_breakthrough", string.Empty);
		CommandAttack.ShowCommand();
		CommandPass.SetEnable(true, "ui_ch_match_pass", "KickOffPassCommandClick");
		CommandPass.ShowCommand();

		CommandSkill.SetEnable(false, "ui_ch_active_skill", string.Empty);
		CommandSkill.SetEnableSkillSpirits(false, null, null);
		CommandSkill.ShowCommand();
		CommandSkill.transform.Find("SprAnimSkill").gameObject.SetActive(false);
	}

	public void AttackCommandClick()
	{
		// Guards: a click is ignored once a command is accepted. Outside auto AI play, it is also
		// ignored while the button's TweenPosition is still enabled, that is, while the button is
		// moving.
		if(CommandClick == true) {
			return;
		}

		if(BattleAutoAIManager.Instance.AutoAIPlaying == false) {
			if(CommandAttack.GetComponent<TweenPosition>().enabled == true) {
				return;
			}
		}

        ExecuteCommandClick();
        // The flag is set before the card is told, so repeat clicks during the card's handling
        // return at the first guard.
        CommandClick = true;

		// The battle panel receives the acting card and the target list's leader before the card's
		// own attack handler runs.
		BattleCard targetLeaderCard = CardPanelManager.Instance.GetTargetListLeaderCard();
        BattlePanelManager.Instance.SetAttackAndTargetLeader(m_ActionCard, targetLeaderCard);
        m_ActionCard.AttackBtnClick();

		// The STEP_EVENTMATCH6 state is shown only for the user's card. The other two steps
		// advance regardless of owner.
		if(m_ActionCard.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer &&
			SingletonBehaviour<TutorialManager>.Instance.IsNormalState(eTutorialStep.STEP_EVENTMATCH6)) {
            SingletonBehaviour<TutorialManager>.Instance.GetCurState().ShowState(true);
        } else if (SingletonBehaviour<TutorialManager>.Instance.IsNormalState(eTutorialStep.STEP_EVENTMATCH5_3)) {
			SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
		} else if (SingletonBehaviour<TutorialManager>.Instance.IsNormalState(eTutorialStep.STEP_MATCH11_12)) {
			SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
		}

        HideCommand();
	}

	public void PassCommandClick()
	{
		if(CommandClick == true) {
			return;
		}

		// Same guards as AttackCommandClick, checked against the pass button's tween.
		if(BattleAutoAIManager.Instance.AutoAIPlaying == false) {
			if(CommandPass.GetComponent<TweenPosition>().enabled == true) {
				return;
			}
		}

        ExecuteCommandClick();
        
		if(m_ActionCard.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer &&
			SingletonBehaviour<TutorialManager>.Instance.IsNormalState(eTutorialStep.STEP_EVENTMATCH6)) {
			SingletonBehaviour<TutorialManager>.Instance.GetCurState().ShowState(true);
        }

		CommandClick = true;
        // Unlike attack, pass sets no target leader on the battle panel.
        m_ActionCard.PassBtnClick();

		if(SingletonBehaviour<TutorialManager>.Instance.IsNormalState(eTutorialStep.STEP_MATCH11_4)) {
			SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
		} else if(SingletonBehaviour<TutorialManager>.Instance.IsNormalState(eTutorialStep.STEP_MATCH11_7)) {
			SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
		}

        HideCommand();
	}

	public void KickOffPassCommandClick()
	{
		if(CommandClick == true) {
			return;
		}

		if(BattleAutoAIManager.Instance.AutoAIPlaying == false) {
			if(CommandPass.GetComponent<TweenPosition>().enabled == true) {
				return;
			}
		}

        ExecuteCommandClick();
		// Set when the kick-off pass is clicked; no code in this class clears it.
		bPressKickOff = true;
        CommandClick = true;
        m_ActionCard.KickOffPassBtnClick();

		if(SingletonBehaviour<TutorialManager>.Instance.IsNormalState(eTutorialStep.STEP_EVENTMATCH3_1)) {
			SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
		} else if (SingletonBehaviour<TutorialManager>.Instance.IsNormalState(eTutorialStep.STEP_MATCH10_1)) {
			SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
		}

        HideCommand();
	}

	public void StealCommandClick()
	{
		if(CommandClick == true) {
			return;
		}

		if(BattleAutoAIManager.Instance.AutoAIPlaying == false) {
			if(CommandAttack.GetComponent<TweenPosition>().enabled == true) {
				return;
			}
		}

        ExecuteCommandClick();
		CommandClick = true;
		BattleCard targetLeaderCard = CardPanelManager.Instance.GetTargetListLeaderCard();
        BattlePanelManager.Instance.SetAttackAndTargetLeader(m_ActionCard, targetLeaderCard);
        m_ActionCard.StealBtnClick();

        HideCommand();
	}

	public void BlockCommandClick()
	{
		if(CommandClick == true) {
			return;
		}

		if(BattleAutoAIManager.Instance.AutoAIPlaying == false) {
			if(CommandPass.GetComponent<TweenPosition>().enabled == true) {
				return;
			}
		}

        ExecuteCommandClick();

		CommandClick = true;
        m_ActionCard.BlockBtnClick();

        HideCommand();
	}

	/// <summary>
	/// Same guards, but this handler neither sets CommandClick nor calls HideCommand. The panel
	/// stays up and other buttons still accept clicks.
	/// </summary>
	public void SkillCommandClick()
	{
		if(CommandClick == true) {
			return;
		}

		if(BattleAutoAIManager.Instance.AutoAIPlaying == false) {
			if(CommandSkill.GetComponent<TweenPosition>().enabled == true) {
				return;
			}
		}

        ExecuteCommandClick();

		if(m_ActionCard.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer &&
			SingletonBehaviour<TutorialManager>.Instance.IsNormalState(eTutorialStep.STEP_EVENTMATCH6)) {
				SingletonBehaviour<TutorialManager>.Instance.GetCurState().ShowState(true);
			}

		m_ActionCard.SkillBtnClick();

		if(SingletonBehaviour<TutorialManager>.Instance.IsNormalState(eTutorialStep.STEP_EVENTMATCH4_1)) {
			SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
		} else if(SingletonBehaviour<TutorialManager>.Instance.IsNormalState(eTutorialStep.STEP_EVENTMATCH6_7)) {
			SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
		} else if(SingletonBehaviour<TutorialManager>.Instance.IsNormalState(eTutorialStep.STEP_MATCH11_1)) {
			SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
		} else if(SingletonBehaviour<TutorialManager>.Instance.IsNormalState(eTutorialStep.STEP_MATCH11_8)) {
			SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
		}
	}

	public void ShootCommandClick()
	{
		if(CommandClick == true) {
			return;
		}

		if(BattleAutoAIManager.Instance.AutoAIPlaying == false) {
			if(CommandShoot.GetComponent<TweenPosition>().enabled == true) {
				return;
			}
		}

        ExecuteCommandClick();
		CommandClick = true;
		BattleCard targetLeaderCard = CardPanelManager.Instance.GetTargetListLeaderCard();
        BattlePanelManager.Instance.SetAttackAndTargetLeader(m_ActionCard, targetLeaderCard);
        // Shoot sets the target leader like attack before the card's shoot handler runs.
        m_ActionCard.ShootBtnClick(true);

		if(SingletonBehaviour<TutorialManager>.Instance.IsNormalState(eTutorialStep.STEP_MATCH11_15)) {
			SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
		}

        HideCommand();
	}

	public void WaitCommandClick()
	{
		if(CommandClick == true) {
			return;
		}

		// Same guards, checked against the wait button's tween.
		if(BattleAutoAIManager.Instance.AutoAIPlaying == false) {
			if(CommandWait.GetComponent<TweenPosition>().enabled == true) {
				return;
			}
		}

        ExecuteCommandClick();
		CommandClick = true;
		m_ActionCard.WaitBtnClick(true, true);

        HideCommand();
	}

	/// <summary>
	/// Starts every button's hide animation. Only the attack button's finish callback deactivates
	/// the parent, so the panel object stays active until that tween ends.
	/// </summary>
	public void HideCommand()
	{
		CommandAttack.HideCommand(EndHideCommand);
		CommandPass.HideCommand(null);
		CommandSkill.HideCommand(null);
		CommandShoot.HideCommand(null);
		CommandWait.HideCommand(null);
		CommandLongPass.HideCommand(null);

        if (m_ActionCard != null) {
            m_ActionCard.HideATKInfo();
        }
	}

	private void EndHideCommand(UITweener tween)
	{
		ParentCommand.gameObject.SetActive(false);
	}

    /// <summary>
    /// Every accepted click first closes the battle card info popup.
    /// </summary>
    private void ExecuteCommandClick()
    {
        //정보 팝업 없애기
        PopupPanelManager.Instance.TransformBattleCardInfo.gameObject.SetActive(false);
    }

	/// <summary>
	/// True only while the panel object is active and no command has been accepted. Right after a
	/// click it is false, even while the hide tween runs.
	/// </summary>
	public bool IsEnableCommand()
	{
		if(ParentCommand.gameObject.activeSelf == true &&
			CommandClick == false) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// Toggles only the timer's parent object; LabelTime's text is left unchanged.
	/// </summary>
	public void SetEnableTime(bool bActive)
	{
		ParentTime.gameObject.SetActive(bActive);
	}
    #endregion
}
