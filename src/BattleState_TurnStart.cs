/*
 * Runs the opening of a battle turn. On start it passes both players to card setup, creates AI for
 * both players and for the line-push card, and revives a card on any side left with none alive. It
 * then brings both sides on and builds the action order before starting StartPlay. StartPlay
 * waits, resets per-turn flags and restarts ATB. When a line-push card is found, it stops ATB and
 * either shoots, switches to line move, or makes that card the action card with zoom and targets.
 * Otherwise it goes to the fight state, and EndZoom starts the AI or shows targets once the zoom
 * ends.
 */
using System.Collections;
using UnityEngine;

public class BattleState_TurnStart : BattleState
{
    /// <summary>
    /// Seconds StartPlay waits before anything else, so with 1.5 the turn logic begins 1.5 seconds
    /// after the coroutine starts.
    /// </summary>
    private const float c_fControlStart = 1.5f;

    /// <summary>
    /// Polled once per frame by StartPlay after the delay, and the turn goes on only while it is
    /// true; its default of true means no extra wait unless something sets it false.
    /// </summary>
    public bool FindActionOrder = true;

    // Use this for initialization
    void Start()
    {
        // The casts to User below need both BattleInfo players to be User objects, or they throw
        // InvalidCastException.
        CardPanelManager.Instance.SetPlayerCardObject(Singleton<BattleInfo>.Instance.UserPlayer);
        CardPanelManager.Instance.SetPlayerCardObject(Singleton<BattleInfo>.Instance.RivalPlayer);

        // Initialize runs before any CreateAI call, so the three AIs made here are added after the
        // manager is reset.
        BattleAIManager.Instance.Initialize();
        BattleAIManager.Instance.CreateAI((User)Singleton<BattleInfo>.Instance.UserPlayer);
        BattleAIManager.Instance.CreateAI((User)Singleton<BattleInfo>.Instance.RivalPlayer);

        // BallOwnCard must be non-null here, because its m_Owner is read to choose the side whose
        // line-push card is looked up.
        BattleCard linepushCard = CardPanelManager.Instance.GetLinePushCard(BattlePlayManager.Instance.BallOwnCard.m_Owner);
        // The enemy is only resolved when a line-push card exists; the && below keeps AllDie from
        // ever seeing the null case.
        User EnemyUser = linepushCard != null ? BattlePlayManager.Instance.GetEnemyUser(linepushCard.m_Owner) : null;
        // If every card of the line-push owner's opponent is dead, that opponent's goalkeeper (GK
        // position, slot 0) is revived: HP set to its respawn value, respawn status reset, then HP
        // display and status refreshed.
        if (linepushCard != null && CardPanelManager.Instance.AllDie(EnemyUser))
        {
            Card EnemyGK = EnemyUser.GetFormationCard(eBATTLEPLAY_POSITION.POS_GK, 0);
            BattleCard EnemyGKCard = CardPanelManager.Instance.GetBattleCard(EnemyUser, EnemyGK);
            if (EnemyGKCard != null)
            {
                EnemyGKCard.m_CardInfo.HP = BattlePlayManager.Instance.GetRespawnHP(EnemyGK);
                EnemyGKCard.m_CardInfo.InitRespawnStatus();
                EnemyGKCard.InitUpdateHP();
                EnemyGKCard.UpdateStatus();
            }
        }

        // Same revival for the line-push owner's own side, but using the card in slot 1 of its
        // current formation position.
        if (linepushCard != null && CardPanelManager.Instance.AllDie(linepushCard.m_Owner))
        {
            Card linepushCardInfo = linepushCard.m_Owner.GetFormationCard(linepushCard.m_Owner.m_CurrentPosition, 1);
            BattleCard linepushBattleCard = CardPanelManager.Instance.GetBattleCard(linepushCard.m_Owner, linepushCardInfo);
            if (linepushBattleCard != null)
            {
                linepushBattleCard.m_CardInfo.HP = BattlePlayManager.Instance.GetRespawnHP(linepushCardInfo);
                linepushBattleCard.m_CardInfo.InitRespawnStatus();
                linepushBattleCard.InitUpdateHP();
                linepushBattleCard.UpdateStatus();
            }
        }

        BattleAIManager.Instance.CreateAI(linepushCard);

        // Both sides enter the scene before the action order list is built, and StartPlay reads
        // that list later.
        CardPanelManager.Instance.CardEnterScene(eCARDPLAYERINDEX.IDX_USER);
        CardPanelManager.Instance.CardEnterScene(eCARDPLAYERINDEX.IDX_RIVAL);

        CardPanelManager.Instance.SetActionOrderList();

        // Started with the default null TargetCard, which this override never reads.
        StartCoroutine(StartPlay());
    }

    //턴 시작시 액션카드와 타겟카드를 정한다.
    public override IEnumerator StartPlay(BattleCard TargetCard = null)
    {
        yield return new WaitForSeconds(c_fControlStart);

        // Frame-by-frame wait, so setting FindActionOrder false holds the turn here until it turns
        // true again.
        while (FindActionOrder == false)
            yield return null;

        //coloseeum ext play fail condition check
        if (Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.COLOSSEUMEXT)
        {
            // In COLOSSEUMEXT chapters a met fail condition stops the battle and leaves before any
            // per-turn reset, so no flag or ATB state changes.
            bool bFailMatch = Singleton<ColosseumExtManager>.Instance.IsNowFailCondition();
            if (bFailMatch == true)
            {
                BattlePlayManager.Instance.BattleStopByColoExtFailCondition();
                yield break;
            }
        }

        //델리게이트 리셋
        BattlePlayManager.Instance.AttackSuccess = false;
        // Together with AttackSuccess, these per-turn result flags and UseSkill are cleared so
        // outcomes of the previous turn do not carry into this one.
        BattlePlayManager.Instance.DefenseSuccess = false;
        BattlePlayManager.Instance.ShootSuccess = false;
        BattlePlayManager.Instance.CounterByAttackSteal = false;

        BattlePlayManager.Instance.UseSkill = false;

        //ActionOrder 가져오기
        Card ActionCard = CardPanelManager.Instance.GetNowActionOrder();

        // May be null; the check before reading LinePush depends on it.
        BattleCard ActionBattleCard = CardPanelManager.Instance.FindBattleCard(ActionCard);

        //액션카드들 ActionStatus 초기화, 타겟상태 초기화
        CardPanelManager.Instance.CardsInitActionStatus(Singleton<BattleInfo>.Instance.UserPlayer);
        // Action and target status are reset on both sides before ATB restarts, so no card keeps
        // last turn's role.
        CardPanelManager.Instance.CardsInitActionStatus(Singleton<BattleInfo>.Instance.RivalPlayer);

        //이전에 사용한 턴 고정 효과 스킬 이펙트 삭제
        CardPanelManager.Instance.DestroyActiveSkillEffect(Singleton<BattleInfo>.Instance.UserPlayer);
        CardPanelManager.Instance.DestroyActiveSkillEffect(Singleton<BattleInfo>.Instance.RivalPlayer);

        //모든 카드 ATB시작
        CardPanelManager.Instance.SetStartAllCardATB();

        // ATB and the round tick start here for the plain case; if a line-push card is found
        // below, both are stopped again straight away.
        BattlePlayManager.Instance.SetRoundTick(true); //round tick 시작

        BattleCard LinePushCardInfo = null;
        // Choice order is the current action card if its LinePush is set, else the manager's
        // stored m_LinePushCard, else none; for example, an action card without LinePush and a
        // stored card X gives X.
        if (ActionBattleCard != null && ActionBattleCard.LinePush)
        {
            LinePushCardInfo = ActionBattleCard;
        }
        else
        {
            if (CardPanelManager.Instance.m_LinePushCard != null)
                LinePushCardInfo = CardPanelManager.Instance.m_LinePushCard;
        }

        // With no line-push card this whole block is skipped and the turn goes straight to the
        // fight state with ATB running.
        if (LinePushCardInfo != null)
        {
            BattlePlayManager.Instance.UseSkill = false;
            // Attack bonuses on the line-push card are dropped before it acts: the skill-pass ATK
            // flag, critical attack, used skill effects, and remaining effects held by either
            // player.
            LinePushCardInfo.m_CardInfo.IncATKBySkillPass = false;
            LinePushCardInfo.m_CardInfo.CriticalAtk = 0.0f;

            LinePushCardInfo.m_CardInfo.UsedSKEffectClearByAttackSuccess();

            Singleton<BattleInfo>.Instance.UserPlayer.ClearRemainSkillEffect(LinePushCardInfo.m_CardInfo);
            Singleton<BattleInfo>.Instance.RivalPlayer.ClearRemainSkillEffect(LinePushCardInfo.m_CardInfo);
            //모든 카드 ATB정지
            CardPanelManager.Instance.SetStopAllCardATB();
            // ATB and the round tick stay stopped while the line-push sequence plays.
            BattlePlayManager.Instance.SetRoundTick(false);

            // Read before SetBallOwner runs, so it records whether the line-push card's side held
            // the ball at the start of this turn.
            bool bLinePushOwnsBall = BattlePlayManager.Instance.BallOwnCard.m_Owner == LinePushCardInfo.m_Owner;
            BattlePlayManager.Instance.SetBallOwner(LinePushCardInfo);

            // Target status on both sides is cleared before the target list is rebuilt by one of
            // the two calls below.
            CardPanelManager.Instance.InitTargetStatus(Singleton<BattleInfo>.Instance.UserPlayer);
            CardPanelManager.Instance.InitTargetStatus(Singleton<BattleInfo>.Instance.RivalPlayer);

            //찬스때는 맨처음 한번만 슈팅가능하기 때문에 Owner == LinePush인 경우에만 적의 음바페까지 슈팅했을때 약함으로 나오게 해준다.
            if (bLinePushOwnsBall)
                CardPanelManager.Instance.SetTargetEnemyCardsBallOwner(LinePushCardInfo);
            else
                CardPanelManager.Instance.SetTargetEnemyCardsNotBallOwner(LinePushCardInfo);

            //GK 슈팅 처리
            if (CardPanelManager.Instance.m_TargetObjectList.Count == 0 && LinePushCardInfo.m_Owner.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_GK)
            {
                // No enemy target left while the line-push side is at GK position: the enemy
                // goalkeeper is revived, made targetable and added to the list, so the count check
                // below sees one target and skips the shot branch.
                User EnemyUser = BattlePlayManager.Instance.GetEnemyUser(LinePushCardInfo.m_Owner);

                Card GKCard = EnemyUser.GetFormationCard(eBATTLEPLAY_POSITION.POS_GK, 0);
                BattleCard EnemyGKCard = CardPanelManager.Instance.GetBattleCard(EnemyUser, GKCard);
                if (EnemyGKCard != null)
                {
                    EnemyGKCard.m_CardInfo.HP = BattlePlayManager.Instance.GetRespawnHP(GKCard);
                    EnemyGKCard.m_CardInfo.InitRespawnStatus();
                    EnemyGKCard.SetEnableTarget();
                    EnemyGKCard.InitUpdateHP();
                    EnemyGKCard.UpdateStatus();

                    CardPanelManager.Instance.m_TargetObjectList.Add(EnemyGKCard.gameObject);
                }
            }

            //타겟 리스트가 0에 최고속도 카드가 GK라면 슛 체크
            if (CardPanelManager.Instance.m_TargetObjectList.Count == 0)
            {
                //수비 팀의 GK라면
                if (LinePushCardInfo.m_Owner.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_GK)
                {
                    // Still no targets at GK position: the rival shoots at once, and the user
                    // shoots only in auto mode; a manual user falls through to normal action-card
                    // setup.
                    if (LinePushCardInfo.m_Owner == Singleton<BattleInfo>.Instance.RivalPlayer)
                    {
                        LinePushCardInfo.ShootBtnClick(true);
                        yield break;
                    }
                    else
                    {
                        //오토 플레이어라면
                        if (BattleAutoAIManager.Instance.m_EnableAuto == true && LinePushCardInfo.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer)
                        {
                            LinePushCardInfo.ShootBtnClick(true);
                            yield break;
                        }
                    }
                }
                else //공격팀의 최고속도 카드라면
                {
                    // Cards with a valid middle-shoot skill skip this branch and fall through to
                    // action-card setup.
                    if (LinePushCardInfo.IsValidMiddleShootSkill() == false) // 중앙 슛 특성이 따로 있는 캐릭터가 아니면, 타겟 리스트 0에 최고속도 카드면 슛찬스
                    {
                        // On the FW line there is no line left to win (the line move would come back
                        // here for ever): the chance is a shot, taken as the goalkeeper's above.
                        if (LinePushCardInfo.m_Owner.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_FW)
                        {
                            // On the FW line a manual user is not auto-shot; that case falls
                            // through to action-card setup so the user can choose.
                            if (LinePushCardInfo.m_Owner == Singleton<BattleInfo>.Instance.RivalPlayer || BattleAutoAIManager.Instance.m_EnableAuto == true)
                            {
                                LinePushCardInfo.ShootBtnClick(true);
                                yield break;
                            }
                        }
                        else
                        {
                            // Off the FW line the empty target list wins the line: the owner is
                            // set as line winner over its enemy, the card is stored as the
                            // line-push card, and the state changes to line move before the
                            // coroutine ends.
                            BattlePlayManager.Instance.SetLineWinner(LinePushCardInfo.m_Owner, BattlePlayManager.Instance.GetEnemyUser(LinePushCardInfo.m_Owner));
                            CardPanelManager.Instance.SetLinePushCard(LinePushCardInfo);

                            BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_LINEMOVE);
                            yield break;
                        }
                    }
                }
            }

            //LinePush로 정해진 카드를 액션카드로 셋팅
            LinePushCardInfo.SetActionOrder();
            // The tween callback calls EndZoom after the zoom finishes, which starts the AI or
            // shows targets.
            BattleSceneManager.Instance.BallOwnCardZoomIn(LinePushCardInfo, (tween) =>
            {
                EndZoom(LinePushCardInfo);
            });
            // Targets are moved in, teamwork defense shown and non-targets moved out while the
            // zoom plays.
            CardPanelManager.Instance.MoveEnemyTargetCard(LinePushCardInfo, null);
            CardPanelManager.Instance.ShowTeamworkDefense();
            CardPanelManager.Instance.MoveOutNonTargetCard();
            //리더스킬 발동중인 진영이라면 리더의 초상화 반짝임!을 넣어줍시다.
            BattleCard EnemyLeaderCard = CardPanelManager.Instance.GetTargetListLeaderCard();
            // The command background is turned on for the line-push owner, and also for the enemy
            // side when the target list holds a leader card.
            BackBarPanelManager.Instance.EnableCommandBG(LinePushCardInfo.m_Owner, true, LinePushCardInfo.m_CardInfo.data);
            if (EnemyLeaderCard != null)
            {
                BackBarPanelManager.Instance.EnableCommandBG(EnemyLeaderCard.m_Owner, true, EnemyLeaderCard.m_CardInfo.data);
            }

            // The command panel is set only for a manual user; the rival and auto play act through
            // the AI that EndZoom starts.
            if (BattleAutoAIManager.Instance.m_EnableAuto == false && LinePushCardInfo.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer)
            {
                //커맨드 셋팅
                CommandPanelManager.Instance.SetCommand(LinePushCardInfo);
            }

        }

        // Reached whether or not a line-push card was handled, with the user's current position
        // passed as both positions.
        BattlePanelManager.Instance.ShowMiniMap(false, Singleton<BattleInfo>.Instance.UserPlayer.m_CurrentPosition, Singleton<BattleInfo>.Instance.UserPlayer.m_CurrentPosition);

        //턴이 정해졌으라는건 전투가 시작해도 좋다는 것이므로 State를 전투로 돌림
        BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_FIGHT);
    }

    void EndZoom(BattleCard ActionBattleCard)
    {
        BattlePanelManager.Instance.EnableZoomEffect(false);  //zoom effect 해제;

        //액션 카드 주인이 유저라면 Popup을 열어줍니다.
        if (ActionBattleCard.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer)
        {
            //오토버튼이 켜져있다면
            if (BattleAutoAIManager.Instance.m_EnableAuto == true && BattleAutoAIManager.Instance.AutoAIPlaying == false)
            {
                // AutoAIPlaying is set before StartBattleAI, so a later zoom that ends while auto
                // play is running falls through to showing targets instead of starting the AI
                // twice.
                BattleAutoAIManager.Instance.AutoAIPlaying = true;
                ActionBattleCard.StartBattleAI(); //AI 시작
                return;
            }

            // Manual user, or auto already playing: targets and teamwork defense are shown again
            // after the zoom.
            CardPanelManager.Instance.MoveEnemyTargetCard(ActionBattleCard, null);
            CardPanelManager.Instance.ShowTeamworkDefense();
        }
        else
        {
            // Any non-user owner always starts its AI when the zoom ends.
            ActionBattleCard.StartBattleAI();   //AI 시작
        }
    }

}
