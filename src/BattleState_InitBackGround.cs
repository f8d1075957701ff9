/*
 * Builds the whole battle in one Awake pass. It tells the server loading is done, initializes
 * every panel and battle manager, then sets up both players: card info, spirits, skills chosen by
 * content and chapter type, AI, the kick-off card and the battle time. Most steps run as a pair of
 * calls, user first, then rival. Managers are initialized before anything uses them, skills are
 * created before cards get their pre-battle and random ATB setup, and card objects exist before
 * positions and the kick-off card are set. Start runs afterwards to play the background tween and
 * remove the clear popup.
 */
using UnityEngine;

public class BattleState_InitBackGround : BattleState
{
  private void Awake ()
  {
    Debug.Log ("BattleState_InitBackGround");
    // Frees assets that nothing references any more, so memory held by the previous scene is
    // released before the battle objects are built.
    Resources.UnloadUnusedAssets ();
    CS_LoadingComplete cs = new CS_LoadingComplete ();
    SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg (cs, false);
    BattleSceneManager.Instance.Initialize ();
    BackBarPanelManager.Instance.Initialize ();
    CardPanelManager.Instance.Initialize ();
    BattlePanelManager.Instance.Initialize ();
    CommandPanelManager.Instance.Initialize ();
    PopupPanelManager.Instance.Initialize ();
    BattlePlayManager.Instance.Initialize ();
    BattleSkillManager.Instance.Initialize ();
    SWFPanelManager.Instance.Initialize ();
    BattleLogManager.Instance.Initialize ();
    BackGroundPanelManager.Instance.Initialize ();
    SkillPanelManager.Instance.Initialize ();
    // The colosseum-ext progress bar can only be created here because BackBarPanelManager was
    // initialized just above.
    if (Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.COLOSSEUMEXT) {
      BackBarPanelManager.Instance.CreateColoExtProgress ();
    }
    CardPanelManager.Instance.InitializeBattlecardInfo (Singleton<BattleInfo>.Instance.UserPlayer);
    CardPanelManager.Instance.InitializeBattlecardInfo (Singleton<BattleInfo>.Instance.RivalPlayer);
    Singleton<BattleInfo>.Instance.UserPlayer.SetAllCardsInitSkillATB ();
    Singleton<BattleInfo>.Instance.RivalPlayer.SetAllCardsInitSkillATB ();
    // Both sides start at 100 spirits; a normal tutorial can override either value below.
    Singleton<BattleInfo>.Instance.UserPlayer.BattleSpirits = 100;
    Singleton<BattleInfo>.Instance.RivalPlayer.BattleSpirits = 100;
    if (SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial (eTutorialType.NORMAL)) {
      if (SingletonBehaviour<TutorialManager>.Instance.UserPlayerSpirits != 0) {
        // The tutorial stores a value that is scaled by 100, so a stored 3 gives 300 spirits. It
        // is then reset to 0, so the override is used once; a stored 0 means no override and
        // leaves 100.
        Singleton<BattleInfo>.Instance.UserPlayer.BattleSpirits = SingletonBehaviour<TutorialManager>.Instance.UserPlayerSpirits * 100;
        SingletonBehaviour<TutorialManager>.Instance.UserPlayerSpirits = 0;
      }
      if (SingletonBehaviour<TutorialManager>.Instance.RivalPlayerSpirits != 0) {
        Singleton<BattleInfo>.Instance.RivalPlayer.BattleSpirits = SingletonBehaviour<TutorialManager>.Instance.RivalPlayerSpirits * 100;
        SingletonBehaviour<TutorialManager>.Instance.RivalPlayerSpirits = 0;
      }
    }
    // In club PvP the revision skill is created before any passive skills are added.
    if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.PVP && Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.CLUB) {
      BattleSkillManager.Instance.CreateClubWarRevisionSkill (Singleton<BattleInfo>.Instance.UserPlayer, Singleton<BattleInfo>.Instance.RivalPlayer);
    }
    // Passive skills are created twice per player: here with true, and again after the ace skills
    // with false.
    BattleSkillManager.Instance.CreateBattlePassiveSkill (Singleton<BattleInfo>.Instance.UserPlayer, 0, true);
    BattleSkillManager.Instance.CreateBattlePassiveSkill (Singleton<BattleInfo>.Instance.RivalPlayer, 0, true);
    if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.PVP && Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.CLUB) {
      // Club PvP reads index 1 of both clubs' invest arrays from the match info. In every other
      // battle only the user gets a club skill, taken from its own stadium level, and the rival
      // gets none.
      BattleSkillManager.Instance.CreateClubSkill (Singleton<BattleInfo>.Instance.UserPlayer, Singleton<ClubManager>.Instance.ClubMatchInfo.invest [1]);
      BattleSkillManager.Instance.CreateClubSkill (Singleton<BattleInfo>.Instance.RivalPlayer, Singleton<ClubManager>.Instance.ClubMatchInfo.enemy_club_invest [1]);
    } else {
      BattleSkillManager.Instance.CreateClubSkill (Singleton<BattleInfo>.Instance.UserPlayer, Singleton<ClubManager>.Instance.GetMyClubSkillLevel (eCLUBBUILD.STADIUM));
    }
    if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.SPECIAL) {
      // Special content gives the rival a revision skill built from the match data.
      BattleSkillManager.Instance.CreateRevisionMatchSkill (Singleton<BattleInfo>.Instance.BattleMatch, Singleton<BattleInfo>.Instance.RivalPlayer);
    }
    BattleSkillManager.Instance.CreateWeatherImmunitySkill (Singleton<BattleInfo>.Instance.UserPlayer);
    BattleSkillManager.Instance.CreateWeatherImmunitySkill (Singleton<BattleInfo>.Instance.RivalPlayer);
    // One weather skill is created for the main weather and one for the extra weather, each passed
    // as its enum's int value.
    BattleSkillManager.Instance.CreateWeatherSkill ((int)Singleton<BattleInfo>.Instance.Weather);
    BattleSkillManager.Instance.CreateWeatherSkill ((int)Singleton<BattleInfo>.Instance.WeatherExt);
    // In PvP both sides take ace skills from their own ace cards. Otherwise the rival's ace skill
    // comes from the match data, and the user also gets a friend ace skill.
    if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.PVP) {
      BattleSkillManager.Instance.CreatePVPAceSkill (Singleton<BattleInfo>.Instance.UserPlayer, Singleton<BattleInfo>.Instance.UserPlayer.GetAceCard ());
      BattleSkillManager.Instance.CreatePVPAceSkill (Singleton<BattleInfo>.Instance.RivalPlayer, Singleton<BattleInfo>.Instance.RivalPlayer.GetAceCard ());
      BattleSkillManager.Instance.CreateBattleAceSkill (Singleton<BattleInfo>.Instance.UserPlayer);
      BattleSkillManager.Instance.CreateBattleAceSkill (Singleton<BattleInfo>.Instance.RivalPlayer);
      BattleSkillManager.Instance.CreateBattlePassiveSkill (Singleton<BattleInfo>.Instance.UserPlayer, 0, false);
      BattleSkillManager.Instance.CreateBattlePassiveSkill (Singleton<BattleInfo>.Instance.RivalPlayer, 0, false);
    } else {
      BattleSkillManager.Instance.CreateBattleAceSkill (Singleton<BattleInfo>.Instance.UserPlayer);
      BattleSkillManager.Instance.CreateBattleAceSkillByMatch (Singleton<BattleInfo>.Instance.RivalPlayer, Singleton<BattleInfo>.Instance.BattleMatch.match_player_ace_skill);
      BattleSkillManager.Instance.CreateBattleFriendAceSkill (Singleton<BattleInfo>.Instance.UserPlayer);
      BattleSkillManager.Instance.CreateBattlePassiveSkill (Singleton<BattleInfo>.Instance.UserPlayer, 0, false);
      BattleSkillManager.Instance.CreateBattlePassiveSkill (Singleton<BattleInfo>.Instance.RivalPlayer, 0, false);
    }
    BattleSkillManager.Instance.CreateBattleSpiritStonesSkill (Singleton<BattleInfo>.Instance.UserPlayer);
    BattleSkillManager.Instance.CreateBattleSpiritStonesSkill (Singleton<BattleInfo>.Instance.RivalPlayer);
    BattleSkillManager.Instance.CreateBattleJobSkill (Singleton<BattleInfo>.Instance.UserPlayer);
    BattleSkillManager.Instance.CreateBattleJobSkill (Singleton<BattleInfo>.Instance.RivalPlayer);
    // Team affection is initialized before the affection skills that depend on it are created.
    SingletonBehaviour<PlayerAssetManager>.Instance.InitTeamAffection ();
    BattleSkillManager.Instance.CreateBattleTeamAffectionSkill (Singleton<BattleInfo>.Instance.UserPlayer);
    BattleSkillManager.Instance.CreateRivalBattleTeamAffectionSkill (Singleton<BattleInfo>.Instance.RivalPlayer);
    if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.PVP && Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.ARENA) {
      BattleSkillManager.Instance.CreateArenaBuffSkill (Singleton<BattleInfo>.Instance.UserPlayer);
    }
    // Pre-battle card setup runs only after every skill source above has been added.
    Singleton<BattleInfo>.Instance.UserPlayer.InitAllCardsBeforeBattleStart ();
    Singleton<BattleInfo>.Instance.RivalPlayer.InitAllCardsBeforeBattleStart ();
    if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.PVP && Singleton<BattleInfo>.Instance.m_eChapterType == eCHAPTER.CLUB) {
      BattleSkillManager.Instance.CreateClubSuitSkill (Singleton<BattleInfo>.Instance.UserPlayer);
      BattleSkillManager.Instance.CreateClubSuitSkill (Singleton<BattleInfo>.Instance.RivalPlayer);
      // The previous club bout's winner keeps its HP and cooldowns: ALLY maps to the user and any
      // other non-NONE value maps to the rival. NONE skips the carry-over.
      if (Singleton<ClubManager>.Instance.WinnerType != ClubManager.eWinnerType.NONE) {
        User user = null;
        if (Singleton<ClubManager>.Instance.WinnerType == ClubManager.eWinnerType.ALLY) {
          user = Singleton<BattleInfo>.Instance.UserPlayer;
        } else {
          user = Singleton<BattleInfo>.Instance.RivalPlayer;
        }
        user.SetClubPrevWinnerHP (Singleton<ClubManager>.Instance.WinnerHPs);
        user.SetClubPrevWinnerCoolTime (Singleton<ClubManager>.Instance.WinnerCooltimes);
      }
    }
    // Random ATB is assigned after the skills and the carried-over state are in place.
    Singleton<BattleInfo>.Instance.UserPlayer.AllCardsInitRandomATB ();
    Singleton<BattleInfo>.Instance.RivalPlayer.AllCardsInitRandomATB ();
    Singleton<BattleInfo>.Instance.UserPlayer.AllCardsClearEffectShow ();
    Singleton<BattleInfo>.Instance.RivalPlayer.AllCardsClearEffectShow ();
    CardPanelManager.Instance.SetPlayerCardObject (Singleton<BattleInfo>.Instance.UserPlayer);
    CardPanelManager.Instance.SetPlayerCardObject (Singleton<BattleInfo>.Instance.RivalPlayer);
    CardPanelManager.Instance.CreateAllEnterCard (Singleton<BattleInfo>.Instance.UserPlayer);
    CardPanelManager.Instance.CreateAllEnterCard (Singleton<BattleInfo>.Instance.RivalPlayer);
    CardPanelManager.Instance.InitAllCardsPosition (Singleton<BattleInfo>.Instance.UserPlayer);
    CardPanelManager.Instance.InitAllCardsPosition (Singleton<BattleInfo>.Instance.RivalPlayer);
    // The AI is rebuilt from scratch and then created per player, after the card objects and
    // positions exist.
    BattleAIManager.Instance.Initialize ();
    BattleAIManager.Instance.CreateAI (Singleton<BattleInfo>.Instance.UserPlayer);
    BattleAIManager.Instance.CreateAI (Singleton<BattleInfo>.Instance.RivalPlayer);
    PopupPanelManager.Instance.PresentSituationPopup.CreateTeamInfoItems ();
    PopupPanelManager.Instance.InitPresentSituationPopup ();
    // The kick-off winner must be decided before the kick-off card is created. The winner's
    // forward-line card at index 2 takes the ball.
    BattlePlayManager.Instance.SetPlayerKickOffWin ();
    CardPanelManager.Instance.CreateKickOffBattleCard ();
    BattleCard ballOwnCard = null;
    if (BattlePlayManager.Instance.KickOffWin) {
      ballOwnCard = CardPanelManager.Instance.SetKickOffCard (Singleton<BattleInfo>.Instance.UserPlayer.GetFormationCard (eBATTLEPLAY_POSITION.POS_FW, 2), Singleton<BattleInfo>.Instance.UserPlayer);
    } else {
      ballOwnCard = CardPanelManager.Instance.SetKickOffCard (Singleton<BattleInfo>.Instance.RivalPlayer.GetFormationCard (eBATTLEPLAY_POSITION.POS_FW, 2), Singleton<BattleInfo>.Instance.RivalPlayer);
    }
    BattlePlayManager.Instance.SetBallOwner (ballOwnCard);
    if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.PVP) {
      BackBarPanelManager.Instance.ShowAceSkillInfoBar (Singleton<BattleInfo>.Instance.UserPlayer, Singleton<BattleInfo>.Instance.UserPlayer.GetAceCard (), null, null);
      BackBarPanelManager.Instance.ShowAceSkillInfoBar (Singleton<BattleInfo>.Instance.RivalPlayer, Singleton<BattleInfo>.Instance.RivalPlayer.GetAceCard (), null, null);
      // Both branches use 45 plus a manager bonus; for example, a bonus of 5 gives 50.
      BattlePlayManager.Instance.BattleEndTime = 45 + Singleton<ManagementManager>.Instance.GetAddBattleTimeByManager ();
    } else {
      BackBarPanelManager.Instance.ShowAceSkillInfoBar (Singleton<BattleInfo>.Instance.UserPlayer, Singleton<BattleInfo>.Instance.UserPlayer.GetAceCard (), Singleton<BattleInfo>.Instance.Friend, Singleton<BattleInfo>.Instance.m_eHelpCard);
      BackBarPanelManager.Instance.ShowAceSkillInfoBar (Singleton<BattleInfo>.Instance.RivalPlayer, Singleton<BattleInfo>.Instance.BattleMatch.match_player_ace_skill);
      BattlePlayManager.Instance.BattleEndTime = 45 + Singleton<ManagementManager>.Instance.GetAddBattleTimeByManager ();
    }
    // The guide, team info and chat buttons stay hidden during the intro.
    PopupPanelManager.Instance.ShowGuideBtn (false);
    PopupPanelManager.Instance.ShowTeamInfoBtn (false);
    PopupPanelManager.Instance.ShowChatBtn (false);
  }

  /// <summary>
  /// Runs after Awake, so the background tween starts on a fully built battle.
  /// </summary>
  private void Start ()
  {
    BackGroundPanelManager.Instance.PlayListTwPosBackGround ();
    PopupPanelManager.Instance.DestroyClearPopup ();
  }
}
