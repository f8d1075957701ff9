// A match started as the game starts one (issue 9): the tables, the login's account, cards and team put
// through the game's own handlers (as the servers' stand-in sends them), a helper from the recommended
// list, the match picked in the team preview and its start button pressed (MainBattleTeamFormationView
// fills BattleInfo), then the "Battle" scene: its root objects, with the children and prefabs its code
// finds by name, which live in the scene file (not in the sources).
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

static class BattleScene
{
	/// <summary>
	/// The game as the first scene, LoginManager and the login leave it: the tables; the account (at
	/// this tutorial step), cards 1001-1010 and team, as the servers' stand-in sends them.
	/// </summary>
	public static NetworkManager LogIn(ushort tutorial)
	{
		// The push manager starts the next frame.
		PlayerLoop.CreateSceneObject<CSoundManager>("SoundManager");
		SingletonBehaviour<DBManager>.Instance.AllLoadResourceXml();
		NetworkManager net = TestNet.Offline();
		Singleton<OptionManager>.Instance.Initialize();
		PlayerLoop.Run(1);

		List<object> cards = new List<object>();
		long[] handles = new long[11];
		for (int i = 0; i < 10; i++)
		{
			handles[i] = i + 1;
			cards.Add(new BasicCard { iHandle = i + 1, iId = 1001 + i, iLv = 1, iMaxExp = 100, iSkillLv = 1, iPassiveLv = new byte[] { 1, 0, 0, 0 }, iCreate_Date = i + 1 });
		}
		Account account = new Account { iUserHandle = 1, iMaxStamina = 31, iStamina = 31, iMaxSpirit = 11, iSpirit = 11, iGold = 10000, iHomeLv = 1,
			iHomeMaxExp = 100, iMaxInven = 100, iMaxItemInven = 100, iCost = 105, iMaxFriend = 21, iTutorial = tutorial };
		TestNet.Receive(net, new SC_AllBasicData { accountInfo = account, card_count = cards.Count }, cards.ToArray());
		TestNet.Receive(net, new SC_AllTeamData { main_team_index = 0, TeamCount = 1 }, new Team { iTeamId = 0, iCardHandle = handles, iAceIndex = 1 });
		return net;
	}

	public static NetworkManager Start(eCONTENT content, eCHAPTER chapter, int chapterId, int matchId)
	{
		// No server: the reconnects the game tries while its messages are held find nothing.
		System.Environment.SetEnvironmentVariable("UNITY_HOST_MAP", "patch-cdn.example=127.0.0.1:1");
		NetworkManager net = LogIn((ushort)TutorialManager.c_nCompleteStep);

		// A helper from the recommended list, as the friend list sends it.
		TestNet.Receive(net, new SC_FriendAndRecommend { count = 1 }, new BasicFriendInfo { friend_info = new BasicRecommendFriendInfo { card_id = 1011, card_lv = 1, skill_lv = 1 } });
		FriendInfo friend = FriendListManager.Instance.RecommendFriendList[0];

		// The team preview as SetView leaves it (its card rows as CreateUserPlayerCards lays them out, the
		// helper at the end of its own line), then its start button.
		Match match = DBManager.Instance.GetGameMatch(matchId);
		TeamFormation team = TeamFormationManager.Instance.GetFormation(TeamFormationManager.Instance.CurTeamIdx);
		List<InvenCard>[] rows = new List<InvenCard>[4];
		for (int i = 0; i < 4; i++)
		{
			rows[i] = new List<InvenCard>();
			for (int j = 0; j < (i == 3 ? 1 : 3); j++) rows[i].Add(team.GetCardExceptionExtra((eChPosition)(i + 1), j, team.Ace.Lv, team.Ace.CharInfo.Ch_Elements[0]));
		}
		rows[(int)friend.CardInfo.CharInfo.Ch_Position - 1].Add(friend.CardInfo);
		MainBattleTeamFormationView view = PlayerLoop.CreateSceneObject("TeamPreview", typeof(MainBattleTeamFormationView), typeof(TweenPosition)).GetComponent<MainBattleTeamFormationView>();
		TeamFormation copy = new TeamFormation();
		copy.Copy(team);
		foreach (KeyValuePair<string, object> field in new Dictionary<string, object> { { "m_eGameType", content }, { "m_eChapterType", chapter }, { "m_TeamFormationCopy", copy },
			{ "m_Chapter", DBManager.Instance.GetGameChapter(chapterId, content) }, { "m_Match", match }, { "m_Friend", friend },
			{ "m_eWeather", (eWEATHER)match.match_weather }, { "m_Background", match.match_background }, { "m_nTeamIndex", (int)TeamFormationManager.Instance.CurTeamIdx },
			{ "m_TeamFormation", team }, { "m_UserPosInvenCardList", rows }, { "IsOpen", true } })
			typeof(MainBattleTeamFormationView).GetField(field.Key, Flags).SetValue(view, field.Value);
		view.gameObject.SendMessage("StartBtnClick");

		// The server's answer (goal rewards: characters 1011/1012), then the battle scene the view loads.
		int[] rewards = { 1011, 1012, 1011, 1012, 1011 };
		TestNet.Receive(net, new SC_MatchStart { reward_type = new byte[5], reward_card_id = rewards, reward_plus = new byte[5], isnewcard = new byte[5], reward_gettype = new byte[5], reward_card_lv = 1 });
		PlayerLoop.SceneLoader = name => { if (name == "Battle") Load(); };
		Application.LoadLevel("Battle");
		return net;
	}

	const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;

	static readonly MethodInfo FillPlaceholders = typeof(PlayerLoop).GetMethod("FillPlaceholders", BindingFlags.Static | BindingFlags.NonPublic);

	static readonly System.Type[] Roots = { typeof(BattleSceneManager), typeof(BattlePlayManager), typeof(BattleSkillManager), typeof(CardPanelManager),
		typeof(CommandPanelManager), typeof(BattlePanelManager), typeof(SWFPanelManager), typeof(BackGroundPanelManager), typeof(BackBarPanelManager),
		typeof(SkillPanelManager), typeof(BattleLogManager), typeof(BattleAutoAIManager), typeof(PopupPanelManager), typeof(BattleSubSceneManager) };

	// What the scene holds under its root objects and their placeholders, as its code finds them:
	// "path: components". In a path Name#n is Name0 .. Name{n-1}, {a,b} both, ^name the root's placeholder
	// moved there, !path an object that starts inactive; after a component, member=value sets it, Type>field
	// is a component of its own for that field of the object's scripts, CListTween#n has n tweens.
	// A card's content is in the card prefabs and in the spare keepers' cards.
	static readonly string[] Scene = {
		"!PopupPanelManager/{CardInfoPopupObject,MsgBoxAlreadyFriend,MsgBoxReqFriend,MsgBoxNotice,MsgBoxYN,MsgBoxShop,PresentSituationPopup}",
		"CardPanelManager/{Player,Rival}Cards/BattleCard#5: BattleCard BoxCollider CIncATBCompo UIButtonMessage",
		"CardPanelManager/PlayerLinePushCard/BattleCard0: BattleCard BoxCollider UIButtonMessage", "CardPanelManager/RivalLinePushCard/BattleCard0: BattleCard BoxCollider UIButtonMessage",
		"CardPanelManager/{Player,Rival}KickOffCard/BattleCard0: BattleCard BoxCollider UIButtonMessage TweenPosition",
		"CardPanelManager/PlayerTempGK/BattleCard: BattleCard BoxCollider UIButtonMessage", "CardPanelManager/RivalTempGK/BattleCard: BattleCard BoxCollider UIButtonMessage",
		"CardPanelManager/{Player,Rival}AllCards: TweenPosition", "CardPanelManager/SkillEffectIconPrefab: CardSkillEffectIcon", "CardPanelManager/BattleEnterCardPrefab: BattleEnterCard",
		"CardPanelManager/BattleEnterCardPrefab/{Frame,ImgBack}: UISprite", "CardPanelManager/BattleEnterCardPrefab/Elements/Element0/Icon: UISprite",
		"CardPanelManager/BattleEnterCardPrefab/ImgTexture: UITexture ResourceLoadAssetCheck", "CardPanelManager/BattleEnterCardPrefab/ClubWarSuit", "CardPanelManager/m_MessengerAlpha: UIPanel",
		"CardPanelManager/m_BallMove: TweenPosition>TwPosCardToCard TweenPosition>TwPosPutGround1 TweenPosition>TwPosPutGround2",
		"CommandPanelManager/Command/Command{Attack,LongPass,Pass,Shoot,Skill,Wait}: CBattleCommand",
		"BackBarPanelManager/m_BackPanel/{User,Rival}Player/CommandBGPanel: TweenPosition", "BackBarPanelManager/m_BackPanel/{User,Rival}Player/CommandBGPanel/BG",
		"BackBarPanelManager/m_BackPanel/{User,Rival}Player/CommandBGPanel/ImgTexture: UITexture", "BackBarPanelManager/m_BackPanel/{User,Rival}Player/Log",
		"BackBarPanelManager/m_BackPanel/{User,Rival}Player/StatusGK: TweenAlpha UIPanel", "BackBarPanelManager/m_ParentStatusGK/{User,Rival}Player: TweenAlpha UIPanel",
		"BackBarPanelManager/m_BackKickOff: TweenScale TweenAlpha", "BackBarPanelManager/{Auto,Menu}", "BackBarPanelManager/m_Parent{User,Rival}SkillInfo: TweenPosition",
		"BackBarPanelManager/{Player,Rival}SkillInfo: TweenPosition", "BackBarPanelManager/{Player,Rival}SkillInfo/{Left,Right}Info/SprCard: UISprite",
		"BackBarPanelManager/{Player,Rival}SkillInfo/{Left,Right}Info/LabelInfo/LabelInfo{Title,Desc}: UILabel TweenAlpha",
		"BackBarPanelManager/{Player,Rival}SkillInfo/SprText/{Left,Right}SprText: UISprite",
		"BackBarPanelManager/m_Parent{User,Rival}Spirits: UISlider", "BackBarPanelManager/m_Parent{User,Rival}SpiritsEffs#3: UISprite UISpriteAnimation",
		"BackGroundPanelManager/m_BG{Left,Right}: ResourceLoadAssetCheck", "BackGroundPanelManager/ListTwPosBackGround: CListTween#4 enabled=false",
		"BattleAutoAIManager/m_BtnAutoAI/Enable", "BattleAutoAIManager/m_BtnAutoAI/Disable",
		"BattlePanelManager/BG: UISprite CFadeInOut TweenAlpha>FadeIn TweenAlpha>FadeOut", "BattlePanelManager/FightEffect",
		"BattlePanelManager/ShootEffect/^m_ParentBallShoot: TweenPosition", "BattlePanelManager/m_BallShootEffect/ParentBallShoot: TweenPosition",
		"BattlePanelManager/m_ParentBallShootBall: UIPanel TweenScale TweenAlpha", "BattlePanelManager/m_ParentBallShootBall/SprBall: UISprite",
		"BattlePanelManager/m_ParentShoot{Success,Fail}/SprAnimEffect: UISprite UISpriteAnimationInstant", "BattlePanelManager/m_ParentShootSuccessEffect: TweenScale",
		"BattlePanelManager/m_ParentMinimap: TweenPosition", "BattlePanelManager/m_ParentMinimap/ClipMap: UIPanel CPanelClippingMove",
		"BattlePanelManager/m_ParentMinimap/ClipMap/Frame{User,Rival}",
		"BattlePanelManager/m_ParentFight{Back,Front}Effect/SprAnimEffect: UISprite UISpriteAnimationInstant", "BattlePanelManager/m_ReserveGKGuard: TweenPosition",
		"PopupPanelManager/PresentSituationPopup/PrefabPresentSituation: CBattlePresentSituationItem", "PopupPanelManager/PresentSituationPopup/PrefabPresentSituation/ParentSort: TweenAlpha",
		"PopupPanelManager/PresentSituationPopup/arSkillCoolTimeObject#7/{LabelTime,LabelTimeType}: UILabel", "PopupPanelManager/PresentSituationPopup/arSkillCoolTimeObject#7/SprThumbnail: UISprite",
		"SkillPanelManager/ParentLeftBattleSkillCard/BattleSkill: CBattleSkill", "SkillPanelManager/ParentRightBattleSkillCard/BattleSkillReverse: CBattleSkill",
		"SkillPanelManager/ParentLeftBattleSkillCard/BattleSkill/TwPosListTween: CListTween#2", "SkillPanelManager/ParentRightBattleSkillCard/BattleSkillReverse/TwPosListTween: CListTween#2",
		"SkillPanelManager/ActiveSkillEffectIconPrefab: ActiveCardSkillEffectIcon",
		"!SWFPanelManager/m_Battle{GoalEffect,CompeteEffect,CompeteGreat}", "SWFPanelManager/m_BattleGoalEffect/BallListTween: CListTween#3",
		"SWFPanelManager/m_BattleCompeteEffect/BattleBall: TweenAlpha CListTween#2", "SWFPanelManager/m_BattleCompeteEffect/{ParentLeft,SprBattleBallHit2}: CListTween#1",
		"SWFPanelManager/m_BattleCompeteEffect/ParentBackEffect: TweenAlpha", "SWFPanelManager/m_BattleCompeteEffect/FlashSwitchOnOff2: UISprite CSwitchOnOff2 Destory=false",
		"SWFPanelManager/m_BattleCompeteEffect/Tex{Left,Right}CardFlash: CFadeInOut TweenAlpha>FadeIn TweenAlpha>FadeOut", "SWFPanelManager/m_BattleCompeteEffect/Label{Left,Right}HP: TweenScale TweenPosition TweenAlpha",
		"SWFPanelManager/m_BattleKickoff/SprBlackBG: CSwitchPosition enabled=false Destory=false", "SWFPanelManager/m_BattleKickoff/ParentKickoffText: TweenScale TweenAlphaGroup",
	};
	static readonly string[] Card = {
		": TweenPosition UIButtonMessage", "ATKInfo/{Label,LabelValue}: UILabel", "ActiveGoalKeeperGuard: CActiveGoalKeeperGuard", "BallOwn/SprAnim: UISprite UISpriteAnimation",
		"BrokenFlash/SprAnimEffect: UISprite UISpriteAnimationInstant", "ClubWarSuit", "Damage/Parent/LabelDamage: UILabel", "Damage/Parent/SprDamage: UISprite",
		"Damage/Parent/ParentAnimEffect/SprAnimEffect: UISprite UISpriteAnimationInstant", "DamageCritical/Parent/LabelDamage0: UILabel",
		"DamageCritical/Parent/LabelDamage1: UILabel CSwitchOnOffLabel Destory=false", "DamageCritical/Parent/SprAnimCriticalTxt: UISprite UISpriteAnimation",
		"DamageCritical/Parent/ParentAnimEffect/SprAnimEffect: UISprite UISpriteAnimationInstant", "EffectByBlock: CEffectByBlock", "EffectByPass: CEffectByPass",
		"Elements/Element0/Icon: UISprite", "{ImgBack,SprGray}: UISprite", "{EnableSelect,FightFlash,Frame}: UISprite TweenAlpha", "EnableTarget: CSprAnimInstantEffect",
		"EnableTarget/Effect: UISprite TweenScale TweenAlpha", "GK/SprElement: UISprite", "ImgEnableSkill: UISprite UISpriteAnimation", "ImgTexture: UITexture ResourceLoadAssetCheck",
		"InvalidDEF/Label: UILabel", "InvalidDEF/SprInvalidDef: UISprite UIPauseSpriteAnimation", "LabelHP: UILabel", "PassTypeEffect: TweenAlphaGroup", "PassTypeEffect/Active",
		"PassTypeEffect/{SprBG,SprIcon}: UISprite", "ProgressATB: UISlider", "ProgressATB/SprAnimMaxATB: UISprite UISpriteAnimation",
		"ProgressHP: UISlider CSmoothIncreaseUISlider CSmoothDecreaseUISlider", "ProgressHP/Foreground: UISprite", "ProgressHPRed: UISlider CSmoothDecreaseUISlider",
		"ProgressHPRed/Foreground: UISprite TweenAlpha", "SkillEffect/Effect", "SkillEffect/EffectIcon", "SkillEffect/EffectIconBG/SprEffectIconBG: UISprite",
		"SkillEffectIcon/SprIcon#4: UISprite TweenAlpha", "StatusBlackOut", "StatusDie", "StatusGK/{warning,chance}: TweenAlpha", "Teamwork/SprTeamwork: UISprite UIPauseSpriteAnimation",
		"Teamwork/LabelTeamwork: UILabel",
	};

	static void Load()
	{
		List<Transform> roots = new List<Transform>();
		foreach (System.Type root in Roots) roots.Add(PlayerLoop.CreateSceneObject(root.Name, root).transform);
		foreach (string line in Scene) Add(roots, line);
		foreach (string path in new[] { "CardPanelManager/BattleCardPrefab", "CardPanelManager/KickOffBattleCardPrefab", "CardPanelManager/LinePushBattleCardPrefab",
			"CardPanelManager/PlayerTempGK/BattleCard/BattleCard", "CardPanelManager/RivalTempGK/BattleCard/BattleCard" })
			foreach (string line in Card) Add(roots, path + "/" + line);
		// Prefabs are assets, not live in the scene: their placeholders go under an inactive object.
		GameObject assets = new GameObject("Prefabs");
		assets.SetActive(false);
		foreach (Transform root in roots)
			foreach (MonoBehaviour script in root.GetComponentsInChildren<MonoBehaviour>(true))
				foreach (FieldInfo field in script.GetType().GetFields(Flags))
					if (field.FieldType == typeof(GameObject) && field.Name.Contains("Prefab") && field.GetValue(script) != null)
						((GameObject)field.GetValue(script)).transform.parent = assets.transform;
	}

	// Expands {a,b} and Name#n in one path element, then makes each object on the way.
	static void Add(List<Transform> roots, string line)
	{
		string[] parts = line.Split(':');
		string[] names = parts[0].Trim().TrimStart('!').Split('/');
		for (int i = 0; i < names.Length; i++)
		{
			string[] alternatives = Expand(names[i]);
			if (alternatives.Length == 1 && alternatives[0] == names[i]) continue;
			foreach (string alternative in alternatives)
			{
				names[i] = alternative;
				Add(roots, (line[0] == '!' ? "!" : "") + string.Join("/", names) + (parts.Length > 1 ? ":" + parts[1] : ""));
			}
			return;
		}
		Transform root = roots.Find(r => r.name == names[0]), t = root;
		for (int i = 1; i < names.Length && names[i].Length > 0; i++)
		{
			Transform next = t.Find(names[i].TrimStart('^'));
			// ^name: the root's placeholder of that name sits here in the scene.
			if (next == null && names[i][0] == '^') (next = root.Find(names[i].Substring(1))).parent = t;
			if (next == null) (next = new GameObject(names[i]).transform).parent = t;
			t = next;
		}
		bool script = false;
		Component c = null;
		foreach (string word in parts.Length > 1 ? parts[1].Split(' ', System.StringSplitOptions.RemoveEmptyEntries) : new string[0])
		{
			string[] list = word.Split('#', '>', '=');
			if (word.Contains('='))
			{
				// member=value: a field or property of the component named before it.
				FieldInfo field = c.GetType().GetField(list[0], Flags);
				PropertyInfo property = c.GetType().GetProperty(list[0]);
				System.Type type = field != null ? field.FieldType : property.PropertyType;
				object value = System.Convert.ChangeType(list[1], type, System.Globalization.CultureInfo.InvariantCulture);
				if (field != null) field.SetValue(c, value); else property.SetValue(c, value);
				continue;
			}
			System.Type added = typeof(UILabel).Assembly.GetType(list[0]) ?? typeof(BoxCollider).Assembly.GetType("UnityEngine." + list[0]);
			c = word.Contains('>') ? t.gameObject.AddComponent(added) : t.GetComponent(added) ?? t.gameObject.AddComponent(added);
			script |= !added.Name.StartsWith("UI") && !typeof(UITweener).IsAssignableFrom(added);
			// Type>field: a component of its own for that field of the object's scripts.
			if (word.Contains('>'))
				foreach (MonoBehaviour owner in t.GetComponents<MonoBehaviour>())
					owner.GetType().GetField(list[1], Flags)?.SetValue(owner, c);
			if (!word.Contains('#')) continue;
			// CListTween#n: its list of n position tweens, waiting to be played.
			UITweener[] tweens = ((CListTween)c).TweenList = new UITweener[int.Parse(list[1])];
			for (int i = 0; i < tweens.Length; i++) (tweens[i] = t.gameObject.AddComponent<TweenPosition>()).enabled = false;
		}
		// As in a scene object, the game's scripts get blank placeholders for the references the scene
		// doesn't set (NGUI's widgets and tweens keep their optional ones empty).
		if (script) FillPlaceholders.Invoke(null, new object[] { t.gameObject, 0, new List<System.Type>() });
		if (line[0] == '!') t.gameObject.SetActive(false);
	}

	static string[] Expand(string name)
	{
		int hash = name.IndexOf('#');
		if (hash > 0) { string[] numbered = new string[int.Parse(name.Substring(hash + 1))]; for (int i = 0; i < numbered.Length; i++) numbered[i] = name.Substring(0, hash) + i; return numbered; }
		int open = name.IndexOf('{');
		if (open < 0) return new[] { name };
		int close = name.IndexOf('}');
		return System.Array.ConvertAll(name.Substring(open + 1, close - open - 1).Split(','), a => name.Substring(0, open) + a + name.Substring(close + 1));
	}
}
