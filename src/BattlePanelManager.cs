/*
 * Runs the battle screen's overlay presentation: the background fade, the duel movies for counter
 * attacks and attack-defense, the shoot ball and its result sprites, the minimap and the
 * goalkeeper guard panel. Other managers reach it through the static Instance that Awake sets.
 * Duel methods copy the stored attack and target cards into BattlePlayManager, stop card ATB and
 * move the background; the background tween's callback starts an SWF movie, and EndAttackMovieClip
 * then picks goal, shoot, line move, pass or zoom-out. Shooting relies on SetShootBallMove
 * recording m_ShootEffectPos before ShowShootSuccess or ShowShootFail use it.
 */
using UnityEngine;

public class BattlePanelManager : MonoBehaviour
{
  /// <summary>
  /// Set in Awake and cleared in OnDestroy, so Instance is null before Awake and after the object
  /// is destroyed.
  /// </summary>
  static BattlePanelManager s_Instance = null;
  public static BattlePanelManager Instance { get { return s_Instance; } }

  Transform m_transform;

  public Transform  m_BackBG;
  public Transform  m_ActionList;
  public Transform  m_TargetEffect;
  public Transform  m_ZoomEffect;
  public CSprAnimInstantEffect  m_SprAnimInstant;
  public BattleCard m_AttackCard;
  public BattleCard m_TargetCard;
  public Transform  m_ParentFightBackEffect;
  public Transform  m_ParentFightFrontEffect;
  public Transform  m_ParentMinimap;
  const float  c_fIncreaseNumTime = 0.4f;

  /// <summary>
  /// ShowMiniMap stores these two values, and MinimapPositionMove reads them only when the minimap
  /// slide-in tween finishes.
  /// </summary>
  eBATTLEPLAY_POSITION m_UserPrevPosition;
  eBATTLEPLAY_POSITION m_UserMovePosition;
  /// <summary>
  /// The position enum cast to int indexes ar_MinimapPosY, so only enum values 0 to 2 map to a row;
  /// for example, index 1 gives -150.
  /// </summary>
  float m_fMinimapPosX = 485f;
  float[] ar_MinimapPosY = new float[] { -70f, -150f, -230f };

  public Transform m_ParentBallShoot;
  public Transform m_ParentBallShootBall;
  public Transform m_ParentShootSuccess;
  public Transform m_ParentShootSuccessEffect;
  public Transform m_ParentShootFail;
  public Transform m_ParentTimeOver;
  public CBattleGKInfo m_BattleGKInfo;
  const float c_fPointUnShowInvokeTime = 0.7f;
  /// <summary>
  /// Row 0 is used when the shooter belongs to the local user and row 1 otherwise. Column 0 is the
  /// X position and column 1 is added to the shooter's Y; a user shooter at y 40 starts at (70,
  /// -60).
  /// </summary>
  float[,] ar_ShootStartPos = new float[2, 2] { { 70f, -100f }, { 60f, -80f } };
  /// <summary>
  /// Start and end ball scales: a user's shot tweens from 1 to 0.8 and an opponent's from 0.8 to 1.
  /// </summary>
  float[] ar_BallScale = new float[2] { 1f, 0.8f };
  public CBallShootEffect m_BallShootEffect;

  public CBattleActiveSkillInfo m_ActiveSkillInfo;
  public CBattleReserveGuard m_ReserveGKGuard;
  /// <summary>
  /// Result sprites are drawn at scale 2, or at scale 3 when the enemy keeper's guard is active.
  /// </summary>
  const float c_fNormalShootScale = 2f;
  const float c_fKeeperGuardShootScale = 3f;
  public Transform m_ParentFailColoExtMatch;
  /// <summary>
  /// SetShootBallMove sets this to 20 units above the ball's target, ShowShootSuccess and
  /// ShowShootFail place their sprites here, and Initialize resets it to zero.
  /// </summary>
  Vector3 m_ShootEffectPos;

  /// <summary>
  /// Registers the singleton and hooks the animation end callbacks, so each fight effect parent
  /// hides itself when its sprite animation finishes.
  /// </summary>
  void Awake()
  {
    s_Instance = this;

    m_transform = transform;
    // Any value assigned in the inspector is replaced by the child named "BG".
    m_BackBG = m_transform.Find("BG");

    // 기술시전 연출
    m_ParentFightBackEffect.Find("SprAnimEffect").GetComponent<UISpriteAnimationInstant>().OnFinished = BackSprAnimEndAction;
    m_ParentFightFrontEffect.Find("SprAnimEffect").GetComponent<UISpriteAnimationInstant>().OnFinished = FrontSprAnimEndAction;
  }

  void OnDestroy()
  {
		s_Instance = null;
  }

  //최초 배틀 진입시
  public void Initialize()
  {
    // Hides every child first, then turns back on only the fight effect, shoot effect and active
    // skill info roots. The background, minimap and result sprites stay hidden until a Show method
    // turns them on.
    Util.AllActiveChildObject(m_transform, false);
    m_transform.Find("FightEffect").gameObject.SetActive(true);
    m_transform.Find("ShootEffect").gameObject.SetActive(true);
    m_ActiveSkillInfo.gameObject.SetActive(true);
    m_ShootEffectPos = Vector3.zero;
  }

  //==============================================================================
  // 백 그라운드 제어 (	//가장 뒤로 물러나지 않도록 주의해야 합니다! )
  //==============================================================================

  //백바의 BG RenderTexture를 페이드 아웃 시킴
  public void         BGFadeOut()
  {
    // The background may have been hidden by BGHide or Initialize, so it is activated before the
    // fade runs.
    m_BackBG.gameObject.SetActive(true);
    CFadeInOut cFadeInOut = m_BackBG.GetComponent<CFadeInOut>();
    cFadeInOut.PlayFadeOut();
  }

  //백바의 BG RenderTexture를 페이드 인 시킴
  public void         BGFadeIn()
  {
    m_BackBG.gameObject.SetActive(true);

    CFadeInOut cFadeInOut = m_BackBG.GetComponent<CFadeInOut>();
    cFadeInOut.PlayFadeIn();
    // The fade-in tween's finish callback is cleared after starting, so no callback left from
    // earlier use runs when this fade ends.
    cFadeInOut.FadeIn.onFinished = null;
  }

  //백바의 BG RenderTexture를 페이드 없이 숨김
  public void         BGHide()     { m_BackBG.gameObject.SetActive(false); }

  //백바의 BG RenderTexture를 페이드 없이 보임
  public void         BGShow()
  {
    m_BackBG.gameObject.SetActive(true);
    // Alpha is forced to 1 because an earlier fade-out may have left the sprite transparent.
    m_BackBG.GetComponent<UISprite>().alpha = 1f;
  }

  //==============================================================================
  // 스트라이크 이펙트 관련
  //==============================================================================
  
  public void         SetAttackAndTargetLeader(BattleCard AttackCard, BattleCard TargetLeaderCard)
  {
    // Only stores the two cards; ShowNormalAttack, the counter methods and the shoot methods read
    // them later, so call this first.
    m_AttackCard = AttackCard;
    m_TargetCard = TargetLeaderCard;
  }

  /// <summary>
  /// Switches the SWF panel to its fight state and hands it the stored cards and the end callback,
  /// then publishes the same cards as BattlePlayManager's current attacker and target.
  /// </summary>
  public void         ShowNormalAttack(System.Action ActionEndFight = null)
  {
    // SWF에 전달
    SWFPanelManager.Instance.ChangeSWFState(eBATTLESWFSTATE.SWF_FIGHT);
    SWFPanelManager.Instance.GetComponent<BattleSWFState_Fight>().SetActionAndTargetLeader(m_AttackCard, m_TargetCard);
    SWFPanelManager.Instance.GetComponent<BattleSWFState_Fight>().SetActionEndFight(ActionEndFight);
    BattlePlayManager.Instance.AttackCard = m_AttackCard;
    BattlePlayManager.Instance.TargetCard = m_TargetCard;
  }

  // 슈팅에서 쓰는 기본 공격. StateFSMShoot_EndAttack 에서
  public void         SetAttackCardByShoot()
  {
    // Same publish as ShowNormalAttack, but without touching the SWF panel.
    BattlePlayManager.Instance.AttackCard = m_AttackCard;
    BattlePlayManager.Instance.TargetCard = m_TargetCard;
  }

  //카운터 어택
  public void		      ShowSpecialCounterAttack(bool bAttackCounter = true)
  {
    // Acts only when BattlePlayManager already reports a counter attack and returns otherwise.
    // With bAttackCounter true the roles are swapped, so the stored target attacks the stored
    // attacker.
    if( BattlePlayManager.Instance.CounterAttack ) // 카운터 어택 상황인 경우
    {
      // Card ATB and the round tick stop for the whole sequence. The plain zoom-out and pass
      // endings of EndAttackMovieClip restart ATB through NormalZoomOut.
      CardPanelManager.Instance.SetStopAllCardATB();
      BattlePlayManager.Instance.SetRoundTick(false);

      if( bAttackCounter == true )
      {
        BattlePlayManager.Instance.AttackCard = m_TargetCard;
        BattlePlayManager.Instance.TargetCard = m_AttackCard;
      }
      else
      {
        BattlePlayManager.Instance.AttackCard = m_AttackCard;
        BattlePlayManager.Instance.TargetCard = m_TargetCard;
      }

      BattlePlayManager.Instance.CounterAttack  = true;
      // Records the user who held the ball before SetBallOwner below hands it to the attacker.
      BattlePlayManager.Instance.PrevBallOwnUser  = BattlePlayManager.Instance.BallOwnCard.m_Owner;

      //어택 성공&실패에 의한 프로세스 검사를 수행
      if( BattleSkillManager.Instance.IsHavePassiveSkill(BattlePlayManager.Instance.AttackCard.m_CardInfo, eSKCONDITION.SK_Con_CounterAttack) == true )
      {
        BattleSkillManager.Instance.CreateTimingPassiveSkill(BattlePlayManager.Instance.AttackCard.m_CardInfo, eSKCONDITION.SK_Con_CounterAttack);
      }

      if( BattleSkillManager.Instance.IsHaveActiveEffectCountSkill(BattlePlayManager.Instance.AttackCard.m_CardInfo, eSKCONDITION.SK_Con_CounterAttack) == true )
      {
        BattleSkillManager.Instance.ProcActiveSkillEffectCount(BattlePlayManager.Instance.AttackCard.m_CardInfo, eSKCONDITION.SK_Con_CounterAttack);
      }

      // 리액티브 시전
      BattleSkillManager.Instance.CreateTriggerActionSkill(BattlePlayManager.Instance.AttackCard.m_CardInfo, eSKCONDITION.SK_Con_CounterAttack);

      //대미지 적용.
      BattlePlayManager.Instance.TargetCard.SetStealDamage(BattlePlayManager.Instance.AttackCard, BattlePlayManager.Instance.TargetCard, 1);
      BattlePlayManager.Instance.AttackCard.SetAttackDamage(BattlePlayManager.Instance.TargetCard, BattlePlayManager.Instance.AttackCard, 1);

      // 대결에 벌어졌으나, 데미지가 높아서 카드가 죽었는지 체크
      if( BattlePlayManager.Instance.AttackCard.IsWillDie() )
      {
        // An attacker that would die is kept at minimum HP instead, and the SWF panel's Great flag
        // is raised.
        BattlePlayManager.Instance.AttackCard.SetMinimumHPFromGreat();
        SWFPanelManager.Instance.m_bGreat = true;
      }

      // 각각의 스틸데미지, 공격데미지를 연결시킴.
      BattlePlayManager.Instance.AttackCard.m_CardInfo.InflictDamage = 0; 
      // Each card's InflictDamage is reset and then set to the other card's Damage, so the
      // attacker records what the target dealt and the reverse.
      BattlePlayManager.Instance.AttackCard.m_CardInfo.InflictDamage += BattlePlayManager.Instance.TargetCard.Damage;
      BattlePlayManager.Instance.TargetCard.m_CardInfo.InflictDamage = 0;
      BattlePlayManager.Instance.TargetCard.m_CardInfo.InflictDamage += BattlePlayManager.Instance.AttackCard.Damage;

      if( bAttackCounter == false )
      {
        BattleSkillManager.Instance.CreateTimingPassiveSkill(BattlePlayManager.Instance.AttackCard.m_CardInfo, eSKCONDITION.SK_Con_SuccessAttack);
      }

      //배경 따라 움직이기 시작(시작 끝나기 전에 시작)
      BackBarPanelManager.Instance.MoveBGBySpecialAttackDefense(EndMoveCommandBGCounterAttack);	

      // Ball ownership moves to the attacker at once, while the background tween is still running.
      BattlePlayManager.Instance.SetBallOwner(BattlePlayManager.Instance.AttackCard);
      BattlePlayManager.Instance.AttackCard.EnableBallOwnAnim(false);

      // 카운터 어택 스틸 성공으로 플레이어가 라인을 무시하고 카드를 사용해 상대 true 공격시 ATB차감 되지 않으므로 차후에 추가
      if( bAttackCounter == false )
      {
        if( BattlePlayManager.Instance.AttackCard.m_Owner.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_FW )
        {
          // After a successful steal (bAttackCounter false) by a card whose owner is on the FW
          // line, ATB is set to 3000, the StealCounterAtFWLine flag is set and priority rises by
          // one. The action order is then rebuilt so the change applies.
          BattlePlayManager.Instance.AttackCard.m_CardInfo.ATB = 3000;
          BattlePlayManager.Instance.AttackCard.UpdateATB();
          BattlePlayManager.Instance.AttackCard.m_CardInfo.StealCounterAtFWLine = true;
          BattlePlayManager.Instance.AttackCard.m_CardInfo.Priority++;
          CardPanelManager.Instance.SetActionOrderList();
        }
      }
    }
    else // 상대 어택 상황인 경우
    {
      return;
    }
  }

  /// <summary>
  /// Uses the given low-HP card as the target rather than m_TargetCard, then follows the same stop,
  /// publish and background move pattern, ending in EndMoveCommandBGAttackDefense.
  /// </summary>
  public void		      ShowSpecialAttackDefense(BattleCard HPLowTargetCard)
  {
    CardPanelManager.Instance.SetStopAllCardATB();
    BattlePlayManager.Instance.SetRoundTick(false);

    BattlePlayManager.Instance.AttackCard       = m_AttackCard;
    BattlePlayManager.Instance.TargetCard       = HPLowTargetCard;
    BattlePlayManager.Instance.PrevBallOwnUser  = BattlePlayManager.Instance.BallOwnCard.m_Owner;

    BackBarPanelManager.Instance.MoveBGBySpecialAttackDefense(EndMoveCommandBGAttackDefense);
  }

  //태클이 카운터로 슈팅으로 시도할 경우
  public void         ShowSpeicalCounterByAttackSteal()
  {
    // Does nothing unless BattlePlayManager reports a tackle counter by attack steal.
    if( BattlePlayManager.Instance.CounterByAttackSteal == false )
      return;

    CardPanelManager.Instance.SetStopAllCardATB();
    BattlePlayManager.Instance.SetRoundTick(false);

    // 골키퍼가 아니고 죽지 않은 수비카드 찾기
    BattleCard pDef = null;
    // Keeps the last card in list order that is neither a goalkeeper nor about to die, writing it
    // into m_TargetCard as it goes.
    for( int i = 0;  i < CardPanelManager.Instance.m_TargetObjectList.Count;  ++i )
    {
      BattleCard pOwnCard = CardPanelManager.Instance.m_TargetObjectList[i].GetComponent<BattleCard>();
      if( pOwnCard.IsGK()  ==  false && pOwnCard.IsWillDie()  ==  false )
      {
        m_TargetCard = pOwnCard;
        pDef = pOwnCard;
      }
    }

    // 골키퍼 밖에 없는 경우 골키퍼 대결
    if( pDef == null )
    {
      // Fallback pass that allows the goalkeeper and keeps the last living card. If no card is
      // alive, m_TargetCard keeps its earlier value.
      for( int i = 0;  i < CardPanelManager.Instance.m_TargetObjectList.Count;  ++i )
      {
        BattleCard pOwnCard = CardPanelManager.Instance.m_TargetObjectList[i].GetComponent<BattleCard>();
        if( pOwnCard.IsWillDie()  ==  false )
          m_TargetCard = pOwnCard;
      }
    }
    
    // Roles are reversed: the chosen defender becomes the attacker and gets the ball, and the
    // stored attacker becomes the target.
    BattlePlayManager.Instance.AttackCard = m_TargetCard;
    BattlePlayManager.Instance.TargetCard = m_AttackCard;

    BattlePlayManager.Instance.PrevBallOwnUser  = BattlePlayManager.Instance.BallOwnCard.m_Owner;
    
    //배경 따라 움직이기 시작(시작 끝나기 전에 시작)
    BackBarPanelManager.Instance.MoveBGBySpecialAttackDefense(EndMoveCommandBGCounterAttack);	

    BattlePlayManager.Instance.SetBallOwner(BattlePlayManager.Instance.AttackCard);
    BattlePlayManager.Instance.AttackCard.EnableBallOwnAnim(false);
  }

  /// <summary>
  /// Background tween finish callback for both counter paths. It starts the counter movie with
  /// EndAttackMovieClip as its completion, then hides the command card texture and restores card
  /// depth.
  /// </summary>
  void                EndMoveCommandBGCounterAttack(UITweener tween)
  {
    SWFPanelManager.Instance.PlayCounterAttack(BattlePlayManager.Instance.AttackCard, BattlePlayManager.Instance.TargetCard, EndAttackMovieClip);

    BackBarPanelManager.Instance.HideCommandCardTexture();
    CardPanelManager.Instance.SetOriginDepthZ();
    BattlePlayManager.Instance.BallOwnCard.EnableBallOwnAnim(false);
  }

  //배경 움직이기 끝남
  void                EndMoveCommandBGAttackDefense(UITweener tween)
  {
    // Background tween finish callback for ShowSpecialAttackDefense; it plays the attack-defense
    // movie instead, with the same completion and cleanup.
    SWFPanelManager.Instance.PlayAttackDefense(BattlePlayManager.Instance.AttackCard, BattlePlayManager.Instance.TargetCard, EndAttackMovieClip);

    BackBarPanelManager.Instance.HideCommandCardTexture();
    CardPanelManager.Instance.SetOriginDepthZ();
    BattlePlayManager.Instance.BallOwnCard.EnableBallOwnAnim(false);
  }

  //대결 연출 끝남
  void                EndAttackMovieClip()
  {
    // Resolves every duel movie. It refreshes the keeper guard panel, resets the background and
    // card placement and stops the duel movies. It then branches three ways: goal check, line
    // move, or pass and zoom-out.
    SetActiveGuardReserveInfo();

    // 카드 배경으로 돌아감
    BackBarPanelManager.Instance.InitPosCommandBG();

    //카드 위치를 타겟 뒤로 이동함
    CardPanelManager.Instance.UpdateTargetBySpecialAttack(BattlePlayManager.Instance.TargetCard.gameObject, BattlePlayManager.Instance.AttackCard.gameObject);
    // In the steal counter case the action card also returns to its origin here, because it was
    // not the card that fought.
    if( BattlePlayManager.Instance.CounterByAttackSteal == true )
    {
      CardPanelManager.Instance.m_BattleActionCard.BackToOrigin();
    }

    //무비 재생="무빙 칼리지+카운터어택"
    if( BattlePlayManager.Instance.CounterAttack == true )
      SWFPanelManager.Instance.StopCounterAttack();

    if( BattlePlayManager.Instance.CounterByAttackSteal == true )
      SWFPanelManager.Instance.StopCounterAttack();

    //무비 재생 정상 공격->교체->카운터 어택->정상 공격시 이전 무비때문 카운터 어택 무비 미초기화
    if( BattlePlayManager.Instance.AttackSuccess == true || BattlePlayManager.Instance.DefenseSuccess == true )
      SWFPanelManager.Instance.StopAttackDefense();

    // When the duel reaches the goal and either success flag is set, the attacker's owner wins the
    // line and the goal screen shows the reward. Otherwise the line winner is set and the battle
    // moves to the shoot state.
    if( BattlePlayManager.Instance.IsGoal(BattlePlayManager.Instance.TargetCard) == true ) // 골 체크
    {
      if( BattlePlayManager.Instance.AttackSuccess == true || BattlePlayManager.Instance.DefenseSuccess == true ) // 수비 성공한 경우
      {
        BattlePlayManager.Instance.SetLineWinner(BattlePlayManager.Instance.AttackCard.m_Owner, BattlePlayManager.Instance.GetEnemyUser(BattlePlayManager.Instance.AttackCard.m_Owner));
        BattlePlayManager.Instance.SetGoalInUserGoalKeepUser(BattlePlayManager.Instance.AttackCard.m_CardInfo);

        // These start at zero and are filled by SetGoalReward through ref before being passed to
        // the goal SWF state.
        int nRP = 0;
        byte byScore = 0;
        int nReward = 0;

        BattlePlayManager.Instance.SetGoalReward(BattlePlayManager.Instance.AttackCard.m_Owner, ref nRP, ref byScore, ref nReward);

        // Goal 처리
        SWFPanelManager.Instance.ChangeSWFState(eBATTLESWFSTATE.SWF_GOAL);
        SWFPanelManager.Instance.GetComponent<BattleSWFState_Goal>().SetGoal(nRP, byScore, nReward);
        BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_GOAL);
      }
      else
      {
        BattlePlayManager.Instance.SetLineWinner(BattlePlayManager.Instance.AttackCard.m_Owner, BattlePlayManager.Instance.TargetCard.m_Owner);
        BattlePlayManager.Instance.SetGoalInUserGoalKeepUser(BattlePlayManager.Instance.AttackCard.m_CardInfo);
        BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_SHOOT);
      }
    }
    else if( BattlePlayManager.Instance.IsLineMove(BattlePlayManager.Instance.TargetCard) == true ) // 라인전 체크
    {
      // In a counter attack where the two cards' eSkillEffPos differ, the target is pushed back to
      // its original line position.
      if( BattlePlayManager.Instance.CounterAttack == true && BattlePlayManager.Instance.TargetCard.m_CardInfo.eSkillEffPos != BattlePlayManager.Instance.AttackCard.m_CardInfo.eSkillEffPos ) // 카운터 어택이고 팀워크 다르면 원위치
        BattlePlayManager.Instance.TargetCard.BackToOriginLinePush();

      // The steal-for-line-move flag is cleared before the line winner is set and the battle
      // switches to the line move state.
      BattlePlayManager.Instance.CounterByStealForLineMove = false;
      BattlePlayManager.Instance.SetLineWinner(BattlePlayManager.Instance.AttackCard.m_Owner, BattlePlayManager.Instance.TargetCard.m_Owner);
    
      CardPanelManager.Instance.SetLinePushCard(BattlePlayManager.Instance.AttackCard);
      BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_LINEMOVE);
    }
    else
    {
      BattleCard pActionCard = CardPanelManager.Instance.m_BattleActionCard;

      // If the action card has a BattleLinePushComponent and this is not a counter attack, the
      // ball is passed to the next line-push card and EndActionLinePushCardPass finishes later.
      // Otherwise every card returns now and the zoom-out restarts ATB.
      if( pActionCard.gameObject.GetComponent<BattleLinePushComponent>() != null  &&  ! BattlePlayManager.Instance.CounterAttack )
      {
        BattleCard pNextPassCard = CardPanelManager.Instance.GetBallPassLinePushCardAfterActionCard(pActionCard); // 다음 패스할 카드 대기
        // Kept so EndActionLinePushCardPass can hand over ball ownership once the pass animation
        // ends.
        BattlePlayManager.Instance.PassReceiveCard = pNextPassCard;
        CardPanelManager.Instance.SetBallMove(pActionCard, pNextPassCard, pActionCard.EndBallMoveCardToCardByPass, EndActionLinePushCardPass);
      }
      else
      {
        CardPanelManager.Instance.m_BattleActionCard.BackToOrigin();
        CardPanelManager.Instance.TargetListBackToOrigin();

        //off된 타겟카드들(골키퍼, 선방)을 원위치로
        CardPanelManager.Instance.MoveOutCardsBackToOrigin();
        BattleSceneManager.Instance.NormalZoomOut(BattleSceneManager.Instance.ReStartATB);
      }
    }
  }

  // 패스 마무리
  void                        EndActionLinePushCardPass()
  {
    // Runs when the pass ball movement ends. Cards are returned, the receiver becomes the ball
    // owner, PassReceiveCard is reset to null, and ATB restarts after the zoom-out.
    CardPanelManager.Instance.m_BattleActionCard.BackToOrigin();
    CardPanelManager.Instance.TargetListBackToOrigin();

    //off된 타겟카드들(골키퍼, 선방)을 원위치로
    CardPanelManager.Instance.MoveOutCardsBackToOrigin();
    BattlePlayManager.Instance.SetBallOwner(BattlePlayManager.Instance.PassReceiveCard);
    BattlePlayManager.Instance.PassReceiveCard = null;
    BattleSceneManager.Instance.NormalZoomOut(BattleSceneManager.Instance.ReStartATB);
  }

  void                EndGreat()
  {
    SWFPanelManager.Instance.StopBattleCompeteGreat();
  }


  //공격 이미지 종류별로 이름 반환
  string              GetAttackEffectName(eChElement element)
  {
	  // Maps an element to an attack wave sprite name; any element not listed gives an empty
	  // string.
	  switch( element )
	  {
	  case eChElement.fire:		return "EF_atk_wave_red";
	  case eChElement.electric:	return "EF_atk_wave_blue";
	  case eChElement.wind:		return "EF_atk_wave_green";
	  case eChElement.light:	return "EF_atk_wave_yellow";
	  case eChElement.darkness:	return "EF_atk_wave_violet";
	  default:					return string.Empty;
	  }
  }

  // 스틸, 애즈본 시전 시 공격, 수비 스틸 검정색 배경
  public void EnableZoomEffect(bool bEnable)
  {
    m_ZoomEffect.gameObject.SetActive(bEnable);
  }

  // 기술시전 연출
  void BackSprAnimEndAction()
  {
    // Wired in Awake as the back sprite animation's OnFinished, so the back effect hides itself
    // once played; ShowFightEffect must activate it again.
    m_ParentFightBackEffect.gameObject.SetActive(false);
  }

  void FrontSprAnimEndAction()
  {
    m_ParentFightFrontEffect.gameObject.SetActive(false);
  }

  public void ShowFightEffect()
  {
    // Both effect parents are activated and their animations reset to replay from the start; the
    // callbacks hooked in Awake hide them again at the end.
    m_ParentFightBackEffect.gameObject.SetActive(true);
    m_ParentFightBackEffect.Find("SprAnimEffect").GetComponent<UISpriteAnimationInstant>().Reset();

    m_ParentFightFrontEffect.gameObject.SetActive(true);
    m_ParentFightFrontEffect.Find("SprAnimEffect").GetComponent<UISpriteAnimationInstant>().Reset();
  }

  // 슈팅 슈팅 공 등장
  public void ShowPrepareShootBall(BattleCard ShootCard)
  {
    // Alpha is forced to 1 on the panel and the ball sprite because HideShootBall's goal fade may
    // have left them transparent.
    m_ParentBallShootBall.gameObject.SetActive(true);
    m_ParentBallShootBall.GetComponent<UIPanel>().alpha = 1f;
    m_ParentBallShootBall.Find("SprBall").GetComponent<UISprite>().alpha = 1f;
    // Row 0 of the offset tables applies when the shooter belongs to the local user and row 1
    // otherwise.
    int nTargetPosIndex = (ShootCard.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer) ? 0 : 1;
    // X comes from the table alone and Y is the shooter's Y plus the table Y. An opponent shooter
    // at y 20 gives (60, -60).
    m_ParentBallShoot.transform.localPosition = Vector3.up * ShootCard.transform.localPosition.y 
      + Vector3.right * ar_ShootStartPos[ nTargetPosIndex, 0 ] 
      + Vector3.up * ar_ShootStartPos[ nTargetPosIndex, 1 ];
  }

  // 슈팅 슈팅 공 구함
  public void SetShootBallMove(BattleCard ShootCard, Vector3 ShootBeforePos, UITweener.OnFinished EndBallMove)
  {
    // Same start placement as ShowPrepareShootBall but based on ShootBeforePos.y. The ball then
    // tweens to x 0 at the enemy's target Y, and EndBallMove runs when the move ends.
    m_ParentBallShootBall.gameObject.SetActive(true);
    m_ParentBallShootBall.GetComponent<UIPanel>().alpha = 1f;
    m_ParentBallShootBall.Find("SprBall").GetComponent<UISprite>().alpha = 1f;
    int nTargetPosIndex = (ShootCard.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer) ? 0 : 1;

    m_ParentBallShoot.transform.localPosition = Vector3.up * ShootBeforePos.y 
      + Vector3.right * ar_ShootStartPos[ nTargetPosIndex, 0 ] 
      + Vector3.up * ar_ShootStartPos[ nTargetPosIndex, 1 ];

    User EnemyUser = BattlePlayManager.Instance.GetEnemyUser(ShootCard.m_Owner);
    float fPosY = CardPanelManager.Instance.GetTargetPosY(EnemyUser);

    Vector3 TargetPos = new Vector3(0f, fPosY, m_ParentBallShoot.transform.localPosition.z);
    TweenPosition ShootBallMove = m_ParentBallShoot.GetComponent<TweenPosition>();
    // The from and to values are set before Play, and Reset rewinds the tween so each shot starts
    // from the new start point.
    ShootBallMove.from = m_ParentBallShoot.transform.localPosition;
    ShootBallMove.to = TargetPos;
    ShootBallMove.Play(true);
    ShootBallMove.Reset();
    ShootBallMove.onFinished = EndBallMove;

    // Scale runs the opposite way for each side: 1 to 0.8 for a user shot, and 0.8 to 1 for an
    // opponent shot.
    float fScale = (ShootCard.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer) ? ar_BallScale[ 0 ] : ar_BallScale[ 1 ];
    float fScaleTarget = (ShootCard.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer) ? ar_BallScale[ 1 ] : ar_BallScale[ 0 ];
    TweenScale BallScale = m_ParentBallShootBall.GetComponent<TweenScale>();
    BallScale.from = new Vector3(fScale, fScale, 1f);
    BallScale.to = new Vector3(fScaleTarget, fScaleTarget, 1f);
    BallScale.Play(true);
    BallScale.Reset();

    // Stored for the result sprites, which appear 20 units above where the ball lands.
    m_ShootEffectPos = TargetPos + Vector3.up * 20f;
    m_BallShootEffect.PlayBallShootEffect(ShootCard.m_Owner);
  }

  // 슈팅 성공
  public void ShowShootSuccess(System.Action EndSprAnim)
  {
    // Shows the success sprite and hides the fail sprite, both at m_ShootEffectPos, which is zero
    // unless SetShootBallMove ran since Initialize.
    m_ParentShootSuccess.gameObject.SetActive(true);
    m_ParentShootFail.gameObject.SetActive(false);
    m_ParentShootSuccess.transform.localPosition = m_ShootEffectPos;
    m_ParentShootSuccessEffect.transform.localPosition = m_ShootEffectPos;

    // The keeper checked belongs to the enemy of the current ball owner. Its guard flag picks
    // scale 3 over scale 2 and is then reset through InitGoalKeeperGuard.
    User EnemyUser = BattlePlayManager.Instance.GetEnemyUser(BattlePlayManager.Instance.BallOwnCard.m_Owner);
    BattleCard pGK = CardPanelManager.Instance.GetGKBattleCard(EnemyUser);
    if( pGK != null && pGK.GoalKeeperGuard )
    {
      m_ParentShootSuccess.localScale = new Vector3(c_fKeeperGuardShootScale, c_fKeeperGuardShootScale, 1f);
      pGK.InitGoalKeeperGuard();
    }
    else
    {
      m_ParentShootSuccess.localScale = new Vector3(c_fNormalShootScale, c_fNormalShootScale, 1f);
    }

    if( pGK != null )
      pGK.InitGoalKeeperGuard();

    m_ParentShootSuccess.Find("SprAnimEffect").GetComponent<UISpriteAnimationInstant>().Reset();
    // EndSprAnim becomes the animation's finish callback, so the caller continues once the success
    // animation has played.
    m_ParentShootSuccess.Find("SprAnimEffect").GetComponent<UISpriteAnimationInstant>().OnFinished = EndSprAnim;
  }

  // 슈팅 실패
  public void ShowShootFail(System.Action EndSprAnim)
  {
    // Mirror of ShowShootSuccess for a missed shot: shows the fail sprite, hides the success
    // sprite and uses the same keeper guard scale rule.
    m_ParentShootFail.gameObject.SetActive(true);
    m_ParentShootSuccess.gameObject.SetActive(false);
  
    m_ParentShootFail.transform.localPosition = m_ShootEffectPos;

    User EnemyUser = BattlePlayManager.Instance.GetEnemyUser(BattlePlayManager.Instance.BallOwnCard.m_Owner);
    BattleCard pGK = CardPanelManager.Instance.GetGKBattleCard(EnemyUser);
    if( pGK != null && pGK.GoalKeeperGuard )
    {
      m_ParentShootFail.localScale = new Vector3(c_fKeeperGuardShootScale, c_fKeeperGuardShootScale, 1f);
      pGK.InitGoalKeeperGuard();
    }
    else
    {
      m_ParentShootFail.localScale = new Vector3(c_fNormalShootScale, c_fNormalShootScale, 1f);
    }

    if( pGK != null )
      pGK.InitGoalKeeperGuard();

    m_ParentShootFail.Find("SprAnimEffect").GetComponent<UISpriteAnimationInstant>().Reset();
    m_ParentShootFail.Find("SprAnimEffect").GetComponent<UISpriteAnimationInstant>().OnFinished = EndSprAnim;
  }

  public void ShowSootSuccessEffect()
  {
    // Plays the success effect's scale tween from the start; EndShootSuccessEffect hides the
    // effect when it ends.
    m_ParentShootSuccessEffect.gameObject.SetActive(true);
    TweenScale SootSuccessEffect = m_ParentShootSuccessEffect.GetComponent<TweenScale>();
    SootSuccessEffect.Play(true);
    SootSuccessEffect.Reset();
    SootSuccessEffect.onFinished = EndShootSuccessEffect;
  }

  void EndShootSuccessEffect(UITweener tween)
  {
    // Hides whichever object owns the finished tween, which here is the shoot success effect.
    tween.gameObject.SetActive(false);
  }

  public void HideShootBall(bool bGoal)
  {
    // On a goal the ball fades out through its alpha tween, enabled and restarted here; otherwise
    // it is hidden at once.
    if( bGoal == true ) // 골
    {
      m_ParentBallShootBall.gameObject.SetActive(true);
      TweenAlpha HideTween = m_ParentBallShootBall.GetComponent<TweenAlpha>();
      HideTween.enabled = true;
      HideTween.Reset();
      HideTween.Play(true);
    }
    else // 일반 슈팅
    {
      m_ParentBallShootBall.gameObject.SetActive(false);
    }
  }

  // 미니맵
  public void HideMinimap()
  {
    m_ParentMinimap.gameObject.SetActive(false);
  }

  public void ShowMiniMap(bool bShow, eBATTLEPLAY_POSITION eUserCurPosition, eBATTLEPLAY_POSITION eUserPrevPosition)
  {
    // Positions are stored whether showing or hiding, and MinimapPositionMove reads them after the
    // slide-in.
    m_UserMovePosition = eUserCurPosition;
    m_UserPrevPosition = eUserPrevPosition;

    if( bShow == true ) // 등장
    {
      // The slide-in plays the position tween forward; both frames stay hidden until EndShowMove
      // moves the highlight.
      m_ParentMinimap.gameObject.SetActive(true);
      m_ParentMinimap.GetComponent<TweenPosition>().Play(true);
      m_ParentMinimap.GetComponent<TweenPosition>().onFinished = EndShowMove;
      Transform ClipMap = m_ParentMinimap.Find("ClipMap");
      ClipMap.Find("FrameUser").gameObject.SetActive(false);
      ClipMap.Find("FrameRival").gameObject.SetActive(false);
    }
    else // 퇴장
    {
      // The slide-out plays the same tween in reverse, and EndUnShowMove deactivates the minimap
      // when it ends.
      m_ParentMinimap.GetComponent<TweenPosition>().Play(false);
      m_ParentMinimap.GetComponent<TweenPosition>().onFinished = EndUnShowMove;
    }
  }
  void EndShowMove(UITweener tween)
  {
    MinimapPositionMove();
  }
  void EndUnShowMove(UITweener tween)
  {
    m_ParentMinimap.gameObject.SetActive(false);
  }

  void MinimapPositionMove()
  {
    Transform ClipMap = m_ParentMinimap.Find("ClipMap");

    // The previous and current positions index ar_MinimapPosY. The clip region keeps its X and
    // size and moves only to the current row's Y.
    int nPrevPosIdx = (int)m_UserPrevPosition;
    int nPos = (int)m_UserMovePosition;
    Vector4 ClipPos = ClipMap.GetComponent<UIPanel>().clipRange;

    Vector4 MovePosition = new Vector4(ClipPos.x, ar_MinimapPosY[ nPos ], ClipPos.z, ClipPos.w);
    ClipMap.GetComponent<CPanelClippingMove>().enabled = true;
    ClipMap.GetComponent<CPanelClippingMove>().SetPosition(MovePosition);

    ClipMap.Find("FrameUser").gameObject.SetActive(false);
    ClipMap.Find("FrameRival").gameObject.SetActive(false);
    Transform Target;
    // Only the line winner's frame is shown: FrameUser when the local user won, FrameRival
    // otherwise.
    if( Singleton<BattleInfo>.Instance.UserPlayer == BattlePlayManager.Instance.LineWinner )
    {
      Target = ClipMap.Find("FrameUser");
    }
    else
    {
      Target = ClipMap.Find("FrameRival");
    }
    Target.gameObject.SetActive(true);

    Vector3 NewAreaPoint = new Vector3(m_fMinimapPosX, ar_MinimapPosY[ nPos ], 0f);
    // Tweens the frame over 0.5 seconds along x 485. Moving from position 0 to 1 slides it from y
    // -70 to -150.
    TweenPosition TargetAreaFocus = TweenPosition.Begin(Target.gameObject, 0.5f, NewAreaPoint);
    // The start is set after Begin so the tween starts at the previous row rather than wherever
    // the frame last stopped.
    TargetAreaFocus.from = new Vector3(m_fMinimapPosX, ar_MinimapPosY[ nPrevPosIdx ], 0f);
  }

  public void ShowTimeOver()
  {
    m_ParentTimeOver.gameObject.SetActive(true);
  }

  // 액티브 스킬 정보
  public void ShowActiveSkillInfo(bool bShow, Card CardInfo = null)
  {
    m_ActiveSkillInfo.SetShow(bShow, CardInfo);
  }

  // 보결, 키퍼 기술 정보
  public void SetActiveGuardReserveInfo(bool bForce = false, bool bShow = false)
  {
    // With bForce true, bShow false hides the panel. bShow true shows it only when the user is on
    // the DF line and the first keeper is alive, has an active skill and that skill has the keeper
    // guard condition.
    if(bForce == true)
    {
      if( bShow == false )
      {
        ShowGKActiveGuardReserveInfo(false, null);
      }
      else
      {
        if(Singleton<BattleInfo>.Instance.UserPlayer.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_DF)
        {
          // The keeper is taken from slot 0 of the user's GK formation.
          Card GKInfo = Singleton<BattleInfo>.Instance.UserPlayer.GetFormationCard(eBATTLEPLAY_POSITION.POS_GK, 0);
          Skill Skill = GKInfo.data.ActiveSkill;

          if( Skill == null )
          {
            ShowGKActiveGuardReserveInfo(false, null);
            return;
          }

          if( GKInfo.IsDie() )
          {
            ShowGKActiveGuardReserveInfo(false, null);
            return;
          }

          // If the skill lacks the keeper guard condition, no call is made and the panel keeps its
          // current state.
          if( BattleSkillManager.Instance.IsHaveConditionSkill(Skill, eSKCONDITION.SK_Con_ActiveKeeperGuard) )
            ShowGKActiveGuardReserveInfo(true, GKInfo);
        }
      }
    }
    else
    {
      // Without force, the panel is hidden while auto play is on or while the local user owns the
      // ball; otherwise it follows the same DF line checks.
      if( BattleAutoAIManager.Instance.m_EnableAuto )
      {
        ShowGKActiveGuardReserveInfo(false, null);
        return;
      }

      if( Singleton<BattleInfo>.Instance.UserPlayer == BattlePlayManager.Instance.BallOwnCard.m_Owner )
      {
        ShowGKActiveGuardReserveInfo(false, null);
        return;
      }

      if( Singleton<BattleInfo>.Instance.UserPlayer.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_DF )
      {
        Card GKInfo = Singleton<BattleInfo>.Instance.UserPlayer.GetFormationCard(eBATTLEPLAY_POSITION.POS_GK, 0);
        Skill Skill = GKInfo.data.ActiveSkill;

        if( Skill == null )
        {
          ShowGKActiveGuardReserveInfo(false, null);
          return;
        }

        if( GKInfo.IsDie() )
        {
          ShowGKActiveGuardReserveInfo(false, null);
          return;
        }

        if( BattleSkillManager.Instance.IsHaveConditionSkill(Skill, eSKCONDITION.SK_Con_ActiveKeeperGuard) )
          ShowGKActiveGuardReserveInfo(true, GKInfo);
      }
      else
      {
        ShowGKActiveGuardReserveInfo(false, null);
      }
    }
  }

  // 보결, 키퍼 활동 기술 - 보결 방어 설정 정보
  public void ShowGKActiveGuardReserveInfo(bool bShow, Card GKCardInfo = null)
  {
    // The root stays active even when hiding, because Show with bShow false handles hiding the
    // content.
    m_ReserveGKGuard.gameObject.SetActive(true);
    m_ReserveGKGuard.Show(bShow, GKCardInfo);
  }

  // Fail Colo + 쟁탈전 
  public void ShowFailColoExtMatch(bool bShow)
  {
    // Each direct child's scale tween is restarted, even when bShow is false.
    m_ParentFailColoExtMatch.gameObject.SetActive(bShow);

    foreach(Transform trIcon in m_ParentFailColoExtMatch)
    {
      TweenScale TweenScale = trIcon.GetComponent<TweenScale>();
      TweenScale.Play(true);
      TweenScale.Reset();
    }
  }

  // 보결 경계 켜기/끄기
  void ActiveGuardReserveBtnClick()
  {
    // Forwards the reserve button click to the keeper guard reserve panel.
    m_ReserveGKGuard.ReserveBtnClick();
  }
}
