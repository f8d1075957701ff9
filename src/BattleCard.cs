/*
 * Each card on the battle field carries this component, which links one Card record and its owning
 * User to the NGUI widgets under the card's "BattleCard" child. Initialize caches those widgets
 * once. SetCardInfo then binds or unbinds a card and resets every effect. When the card's turn
 * comes, SetActionOrder raises and highlights it. The command handlers (attack, steal, pass,
 * shoot, block, wait, skill, long pass, kick-off) run passive and trigger skills through
 * BattleSkillManager. They work out damage for every card in CardPanelManager.m_TargetObjectList
 * and hand the result to the panel managers. Damage is built up with += in the Damage property and
 * is applied later by DecreaseHPByDamage. HP, gauge, status and icon updates read the bound Card
 * and redraw the bars and labels.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// MonoBehaviour on each card slot. The object is reused: SetCardInfo rebinds it to another Card
/// and resets its visuals, so per-card state has to be cleared there and not in Awake.
/// </summary>
public class BattleCard : MonoBehaviour
{
	/// <summary>
	/// Pairs one character element with a flag. SetCardInfo builds one per entry of Ch_Elements,
	/// all with bEnable false, and ElementList[0] picks the frame, back and GK sprites.
	/// </summary>
	public class CElementIcon
	{
		public eChElement element;

		public bool bEnable;

		public CElementIcon()
		{
		}

		public CElementIcon(eChElement _element, bool _bEnable = false)
			: this()
		{
			element = _element;
			bEnable = _bEnable;
		}
	}

	private const float c_fCardSkillEffectSize = 80f;

	private const float c_fSelectCardMoveY = 25f;

	private const float c_fMoveTime = 0.15f;

	private const float c_fMainElementRate = 1f;

	private const float c_fSubElementRate = 0.5f;

	private const float c_fIncMultiple = 0.2f;

	private const float c_fAttackMoveTime = 0.2f;

	private const float c_fCardDepthZ = 5f;

	private const float c_fTargetRevisionY = 15f;

	private const float c_fLinePushOutDistance = 800f;

	private const float c_fTargetEffectDelay = 0.5f;

	private const float c_fSliderDecTime = 0.5f;

	private const float c_fSliderIncTime = 0.2f;

	private const float c_fMoveOutPosY = -500f;

	private const float c_fMoveOutTime = 0.15f;

	private const float c_fShake = 0.05f;

	private const float c_fReceiveBounce = 20f;

	private const float c_fShootScale = 1.4f;

	private const float c_fShootRot = 15f;

	private const float c_fShootTime = 0.5f;

	private const float c_fBackBeforeShootTime = 0.07f;

	private const float c_fLongPassTime = 0.5f;

	private const float c_fBackBeforeLongPassTime = 0.05f;

	private const float c_fLongPassBounceY = -10f;

	private const int c_MaxEnableSkillEffIcon = 4;

	private const float c_fMaxRecoveryHPBySkill = 0.5f;

	private const int c_nMaxCardSkillEffectIcon = 3;

	private const float c_fCardSkillEffectIconHeight = 50f;

	/// <summary>
	/// m_transform is the root of this component. m_ParentBattleCard is its "BattleCard" child, and
	/// most widgets are searched under that child.
	/// </summary>
	private Transform m_transform;

	private Transform m_ParentBattleCard;

	private Transform m_Elements;

	private UISprite m_SprFrame;

	private UISprite m_SprBack;

	private UISpriteAnimation m_EnableEffect;

	private UISprite m_SprGray;

	private UISprite m_EnableSelect;

	private UISprite m_FightFlash;

	private GameObject m_BrokenFlash;

	private UITexture m_TexCard;

	/// <summary>
	/// Button message and collider on the root. They stay disabled except while the card is a
	/// selectable target, so clicks reach TargetCardClick only then.
	/// </summary>
	private UIButtonMessage m_BtnMsg;

	private BoxCollider m_BtnMsgCollider;

	private UISlider m_SliderHP;

	private UISprite m_SliderHPSprite;

	private UISlider m_SliderHPRed;

	private UISprite m_SliderHPRedSprite;

	private UISlider m_SliderATB;

	private UILabel m_LabelHP;

	private UISpriteAnimation m_SprAnimMaxATB;

	private Transform m_ParentCardSkillEffectIcon;

	private UISprite m_SprCardSkillEffectIconBG;

	private Transform m_ParentCardSkillEffects;

	private Transform m_ParentATKInfo;

	private UILabel m_LabelATKInfo;

	private UILabel m_LabelATKInfoValue;

	private Transform m_GroupGK;

	private CSprAnimInstantEffect m_SprAnimInstant;

	private CEffectByPass m_EffectByPass;

	private CEffectByBlock m_EffectByBlock;

	private Transform m_ParentClubWarSuit;

	private Transform m_ParentDamage;

	private UILabel m_LabelDamage;

	private UISprite m_SprDamage;

	private UISpriteAnimationInstant m_SprAnimDamageEffect;

	private Transform m_ParentDamageCritical;

	private UILabel m_LabelDamageCritical0;

	private UILabel m_LabelDamageCritical1;

	private UISpriteAnimation m_SprAnimCriticalTxt;

	private UISpriteAnimationInstant m_SprAnimCriticalEffect;

	private Transform m_ParentPassType;

	private UISprite m_SprPassTypeBG;

	private UISprite m_SprPassTypeIcon;

	private Transform m_ParentBallOwn;

	private Transform m_ParentTeamwork;

	private Transform m_ParentInvalidDEF;

	private Transform m_ParentSkillBuffEffectIcon;

	private Transform m_ParentStatusGK;

	private CActiveGoalKeeperGuard m_ActiveGoalKeeperGuard;

	/// <summary>
	/// Backing field for GoalKeeperGuard. Write through the property so that turning it on also
	/// fires the guard skill.
	/// </summary>
	private bool m_GoalKeeperGuard;

	private eDETAILPOS m_eDetailPos;

	public User m_Owner;

	/// <summary>
	/// Filled by SetCardInfo in element order. Index 0 is treated as the main element.
	/// </summary>
	private List<CElementIcon> m_ElementList = new List<CElementIcon>();

	/// <summary>
	/// Backing field for LinePush. The property also copies the value into the bound Card.
	/// </summary>
	private bool m_LinePush;

	public bool PassAfterLineAction;

	public List<CardSkillEffectHP> CardSkillEffectHPList = new List<CardSkillEffectHP>();

	public List<CardSkillEffectNotHP> CardSkillEffectNotHPList = new List<CardSkillEffectNotHP>();

	private CardSkillEffectActive m_CardSkillEffectActive;

	/// <summary>
	/// Set when SetActionOrder has raised the card for a line push, so it is not raised again.
	/// InitLinePushCard clears it.
	/// </summary>
	private bool m_bCardUp;

	/// <summary>
	/// Pending damage for the current exchange. The Set*Damage methods add to it, IsWillDie
	/// compares it with HP, and DecreaseHPByDamage applies it and sets it back to zero.
	/// </summary>
	private int m_Damage;

	/// <summary>
	/// Resting position and scale given by SetOriginPos. BackToOrigin and BackToOriginActionDepthZ
	/// tween back to them.
	/// </summary>
	private Vector3 m_OriginPos;

	private Vector3 m_OriginScale;

	/// <summary>
	/// Full width of the red HP fill, read once in Initialize. The HP bar and the ATB bar both use
	/// it as the full gauge width.
	/// </summary>
	private float m_fFullGageSize;

	/// <summary>
	/// Shot offset (x, y). SetShootMove adds it to the current position and SetBackBeforeShoot
	/// subtracts it again.
	/// </summary>
	private float[] ar_fShootPos = new float[2] { -40f, 20f };

	/// <summary>
	/// Long-pass scale, rotation and offset tables. Row or index 0 is used when the owner is a
	/// Player and 1 otherwise, in SetLongPassMove and SetBackBeforeLongPass.
	/// </summary>
	private float[] ar_LongPassScale = new float[2] { 1.4f, 0.6f };

	private float[] ar_LongPassRot = new float[2] { 15f, -10f };

	private float[,] ar_LongPassPos = new float[2, 2]
	{
		{ -40f, 20f },
		{ 20f, 10f }
	};

	public Vector3 PrepareFightPos;

	public BattleAI m_BattleAI;

	/// <summary>
	/// Bounce height for SetBounce: index 0 for the user player's cards (-3) and 1 for all others
	/// (-2).
	/// </summary>
	private float[] ar_fBouncePosY = new float[2] { -3f, -2f };

	/// <summary>
	/// Setting this to true while it was false first runs CreateBattleActiveSkillGoalKeeperGuard,
	/// which spends spirits and resets the skill gauge, and only then stores the flag. Setting true
	/// again, or setting false, has no side effect.
	/// </summary>
	public bool GoalKeeperGuard
	{
		get
		{
			return m_GoalKeeperGuard;
		}
		set
		{
			if (value && !m_GoalKeeperGuard)
			{
				CreateBattleActiveSkillGoalKeeperGuard();
			}
			m_GoalKeeperGuard = value;
		}
	}

	/// <summary>
	/// Set when the user has reserved a keeper guard instead of firing it at once.
	/// SetEnableActiveGoalKeeperGuard and SetReserveDuringActiveSkill set it.
	/// </summary>
	public bool GoalKeeperGuardReserve { get; set; }

	/// <summary>
	/// Copies the position into the bound Card as well, so logic that reads the Card sees the same
	/// slot.
	/// </summary>
	public eDETAILPOS m_DetailPos
	{
		get
		{
			return m_eDetailPos;
		}
		set
		{
			m_eDetailPos = value;
			if (m_CardInfo != null)
			{
				m_CardInfo.DetailPos = value;
			}
		}
	}

	/// <summary>
	/// Bound card record. It is null until the first SetCardInfo with a non-null card, and many
	/// methods dereference it without a check.
	/// </summary>
	public Card m_CardInfo { get; set; }

	public bool LinePush
	{
		get
		{
			return m_LinePush;
		}
		set
		{
			m_LinePush = value;
			if (m_CardInfo != null)
			{
				m_CardInfo.LinePush = value;
			}
		}
	}

	public List<CElementIcon> ElementList
	{
		get
		{
			return m_ElementList;
		}
		set
		{
			m_ElementList = value;
		}
	}

	private TweenPosition TwPosBounce { get; set; }

	/// <summary>
	/// Writes also copy the value to the Card, so Card.Damage always equals this card's pending
	/// damage.
	/// </summary>
	public int Damage
	{
		get
		{
			return m_Damage;
		}
		set
		{
			m_Damage = value;
			if (m_CardInfo != null)
			{
				m_CardInfo.Damage = m_Damage;
			}
		}
	}

	public virtual void Awake()
	{
	}

	/// <summary>
	/// Must run once before any other method, because nearly all of them use the fields set here.
	/// Children are found by fixed names, and a missing child makes the chained GetComponent throw.
	/// </summary>
	public void Initialize()
	{
		m_transform = base.transform;
		Transform transform = m_transform.Find("BattleCard");
		m_ParentBattleCard = transform;
		m_Elements = transform.Find("Elements");
		m_SprFrame = transform.Find("Frame").GetComponent<UISprite>();
		m_SprBack = transform.Find("ImgBack").GetComponent<UISprite>();
		m_SprGray = transform.Find("SprGray").GetComponent<UISprite>();
		m_EnableSelect = transform.Find("EnableSelect").GetComponent<UISprite>();
		m_FightFlash = transform.Find("FightFlash").GetComponent<UISprite>();
		m_BrokenFlash = transform.Find("BrokenFlash").gameObject;
		m_TexCard = transform.Find("ImgTexture").GetComponent<UITexture>();
		m_EnableEffect = transform.Find("ImgEnableSkill").GetComponent<UISpriteAnimation>();
		m_BtnMsg = m_transform.GetComponent<UIButtonMessage>();
		m_BtnMsgCollider = m_transform.GetComponent<BoxCollider>();
		m_SliderHP = transform.Find("ProgressHP").GetComponent<UISlider>();
		m_SliderHPSprite = m_SliderHP.transform.Find("Foreground").GetComponent<UISprite>();
		m_SliderHPRed = transform.Find("ProgressHPRed").GetComponent<UISlider>();
		m_SliderHPRedSprite = m_SliderHPRed.transform.Find("Foreground").GetComponent<UISprite>();
		m_SliderATB = transform.Find("ProgressATB").GetComponent<UISlider>();
		m_ParentCardSkillEffectIcon = transform.Find("SkillEffect").Find("EffectIcon");
		m_SprCardSkillEffectIconBG = transform.Find("SkillEffect").Find("EffectIconBG").Find("SprEffectIconBG").GetComponent<UISprite>();
		m_ParentCardSkillEffects = transform.Find("SkillEffect").Find("Effect");
		m_ParentATKInfo = transform.Find("ATKInfo");
		m_LabelATKInfo = m_ParentATKInfo.Find("Label").GetComponent<UILabel>();
		m_LabelATKInfoValue = m_ParentATKInfo.Find("LabelValue").GetComponent<UILabel>();
		m_ParentDamage = transform.Find("Damage");
		m_LabelDamage = m_ParentDamage.Find("Parent").Find("LabelDamage").GetComponent<UILabel>();
		m_SprDamage = m_ParentDamage.Find("Parent").Find("SprDamage").GetComponent<UISprite>();
		m_SprAnimDamageEffect = m_ParentDamage.Find("Parent").Find("ParentAnimEffect").Find("SprAnimEffect")
			.GetComponent<UISpriteAnimationInstant>();
		m_ParentDamageCritical = transform.Find("DamageCritical");
		m_LabelDamageCritical0 = m_ParentDamageCritical.Find("Parent").Find("LabelDamage0").GetComponent<UILabel>();
		m_LabelDamageCritical1 = m_ParentDamageCritical.Find("Parent").Find("LabelDamage1").GetComponent<UILabel>();
		m_SprAnimCriticalTxt = m_ParentDamageCritical.Find("Parent").Find("SprAnimCriticalTxt").GetComponent<UISpriteAnimation>();
		m_SprAnimCriticalEffect = m_ParentDamageCritical.Find("Parent").Find("ParentAnimEffect").Find("SprAnimEffect")
			.GetComponent<UISpriteAnimationInstant>();
		m_ParentPassType = transform.Find("PassTypeEffect");
		m_SprPassTypeBG = m_ParentPassType.Find("SprBG").GetComponent<UISprite>();
		m_SprPassTypeIcon = m_ParentPassType.Find("SprIcon").GetComponent<UISprite>();
		m_LabelHP = transform.Find("LabelHP").GetComponent<UILabel>();
		m_SprAnimMaxATB = transform.Find("ProgressATB").Find("SprAnimMaxATB").GetComponent<UISpriteAnimation>();
		m_GroupGK = transform.Find("GK");
		// Read before any slider change, so it is the full, unscaled fill width.
		m_fFullGageSize = m_SliderHPRed.transform.Find("Foreground").localScale.x;
		m_SprAnimInstant = transform.Find("EnableTarget").GetComponent<CSprAnimInstantEffect>();
		m_EffectByPass = transform.Find("EffectByPass").GetComponent<CEffectByPass>();
		m_EffectByBlock = transform.Find("EffectByBlock").GetComponent<CEffectByBlock>();
		m_ParentClubWarSuit = transform.Find("ClubWarSuit");
		m_ParentBallOwn = transform.Find("BallOwn");
		m_ParentTeamwork = transform.Find("Teamwork");
		m_ParentInvalidDEF = transform.Find("InvalidDEF");
		m_ParentSkillBuffEffectIcon = transform.Find("SkillEffectIcon");
		m_ParentStatusGK = transform.Find("StatusGK");
		m_ActiveGoalKeeperGuard = transform.Find("ActiveGoalKeeperGuard").GetComponent<CActiveGoalKeeperGuard>();
		TwPosBounce = transform.GetComponent<TweenPosition>();
		// A random start point for the idle bounce tween keeps cards from bobbing in step.
		TwPosBounce.tweenFactor = UnityEngine.Random.Range(0f, 1f);
		// This button message sits on the inner "BattleCard" child, not on the root one held in
		// m_BtnMsg. It is pointed at this object so its messages reach this component.
		UIButtonMessage uIButtonMessage = transform.GetComponent<UIButtonMessage>();
		uIButtonMessage.target = base.gameObject;
		m_SliderHP.sliderValue = 1f;
		m_SliderHPRed.sliderValue = 1f;
	}

	/// <summary>
	/// Clears the per-turn flags through their properties. When SetCardInfo calls it, m_CardInfo
	/// still holds the previous card, so the mirrored values go to that card.
	/// </summary>
	public void InitializeInfo()
	{
		GoalKeeperGuard = false;
		GoalKeeperGuardReserve = false;
		LinePush = false;
		PassAfterLineAction = false;
		m_bCardUp = false;
		Damage = 0;
	}

	/// <summary>
	/// Binds CardInfo and UserInfo, or hides the slot when CardInfo is null. Element and
	/// skill-effect lists and icon children are cleared before the null check, so an emptied slot
	/// keeps no stale data.
	/// </summary>
	public void SetCardInfo(global::Card CardInfo, User UserInfo)
	{
		ElementList.Clear();
		CardSkillEffectHPList.Clear();
		CardSkillEffectNotHPList.Clear();
		// Destroy is deferred to the end of the frame, so destroying children while iterating the
		// transform does not disturb the loop.
		foreach (Transform item in m_ParentCardSkillEffectIcon)
		{
			UnityEngine.Object.Destroy(item.gameObject);
		}
		DestroyActiveSkillEffect();
		if (CardInfo == null)
		{
			base.gameObject.SetActive(false);
			return;
		}
		InitializeInfo();
		base.gameObject.SetActive(true);
		// Turns off every transient effect a previous card may have left active before the new one
		// is shown.
		m_EnableEffect.gameObject.SetActive(false);
		m_SprAnimInstant.gameObject.SetActive(false);
		m_EnableSelect.gameObject.SetActive(false);
		m_FightFlash.gameObject.SetActive(false);
		m_BrokenFlash.SetActive(false);
		m_SprGray.gameObject.SetActive(false);
		m_SprAnimInstant.SetAction(TargetEffect);
		m_EffectByPass.gameObject.SetActive(false);
		m_EffectByBlock.gameObject.SetActive(false);
		m_ParentDamage.gameObject.SetActive(false);
		m_ParentDamageCritical.gameObject.SetActive(false);
		m_ParentTeamwork.gameObject.SetActive(false);
		m_ParentInvalidDEF.gameObject.SetActive(false);
		m_ParentSkillBuffEffectIcon.gameObject.SetActive(true);
		m_ParentStatusGK.gameObject.SetActive(false);
		m_ActiveGoalKeeperGuard.gameObject.SetActive(false);
		m_SprCardSkillEffectIconBG.gameObject.SetActive(false);
		m_ParentCardSkillEffects.gameObject.SetActive(false);
		HideATKInfo();
		SetDisableTargetEffect();
		SetDisableTarget();
		// Still the previous card here; it is reset before being replaced.
		if (m_CardInfo != null)
		{
			m_CardInfo.InitCardInfo();
		}
		// Removes a leftover red-bar decrease animation so it cannot keep moving the bar after the
		// rebind.
		CSmoothDecreaseUISlider component = m_SliderHPRed.GetComponent<CSmoothDecreaseUISlider>();
		if (component != null)
		{
			UnityEngine.Object.Destroy(component);
		}
		m_CardInfo = CardInfo;
		m_Owner = UserInfo;
		// Input stays off until the card is made a target by SetEnableTargetEffect.
		m_BtnMsg.enabled = false;
		m_BtnMsgCollider.enabled = false;
		for (int i = 0; i < CardInfo.data.CharInfo.Ch_Elements.Count; i++)
		{
			CElementIcon cElementIcon = new CElementIcon();
			cElementIcon.element = CardInfo.data.CharInfo.Ch_Elements[i];
			cElementIcon.bEnable = false;
			ElementList.Add(cElementIcon);
		}
		bool isGK = IsGK();
		m_GroupGK.gameObject.SetActive(isGK);
		if (isGK)
		{
			SetGKElement();
		}
		// Needs at least one element: an empty Ch_Elements leaves ElementList empty, and index 0
		// then throws.
		string cardFrameSprName = CardPanelManager.Instance.GetCardFrameSprName(ElementList[0].element);
		m_SprFrame.spriteName = cardFrameSprName;
		// A nonzero SuitID turns on the suit badge and loads its data from DBManager.
		bool active = m_CardInfo.data.SuitID != 0;
		m_ParentClubWarSuit.gameObject.SetActive(active);
		if (active)
		{
			m_ParentClubWarSuit.Find("Suit").GetComponent<ClubWarSuitBehaviour>().SetData(SingletonBehaviour<DBManager>.Instance.GetClubWarSuit(m_CardInfo.data.SuitID));
		}
		string cardBackSprName = CardPanelManager.Instance.GetCardBackSprName(ElementList[0].element);
		// Ch_Value of 5 or more picks the second back variant. For example, value 5 gives the back
		// name plus "2", and value 4 gives the back name plus "1".
		if (CardInfo.data.CharInfo.Ch_Value >= 5)
		{
			m_SprBack.spriteName = cardBackSprName + "2";
		}
		else
		{
			m_SprBack.spriteName = cardBackSprName + "1";
		}
		string cardImageCSName = Singleton<ResourceManager>.Instance.GetCardImageCSName(CardInfo.data);
		SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(m_TexCard.gameObject, cardImageCSName, typeof(UITexture));
		// Resets all status flags. InitUpdateHP, through UpdateStatus, sets DIE again if HP is
		// already zero.
		m_CardInfo.m_Status = CARDSTATUS.NONE;
		InitUpdateHP();
		UpdateATB();
		GameObject gameObject = m_Elements.Find("Element0").Find("Icon").gameObject;
		gameObject.GetComponent<UISprite>().spriteName = CardPanelManager.Instance.GetBattleElementIcon(CardInfo.data.CharInfo.Ch_Elements[0]);
		UpdateStatus();
		// When the object has an ATB increment component, it gets this card and the callbacks that
		// redraw the gauge and the HP each tick.
		CIncATBCompo component2 = m_transform.GetComponent<CIncATBCompo>();
		if (component2 != null)
		{
			component2.SetATB(m_CardInfo, UpdateATB, UpdateHPByTick);
		}
		UpdateSkillEffectIcon();
		ShowPassTypeEffect();
		m_CardInfo.ClearEffectShow();
		m_CardInfo.ClearCardSkillEffect();
	}

	/// <summary>
	/// Turns slot index and slot count into a detail position through CardPanelManager.
	/// </summary>
	public void SetDetailPos(int nIndex, int nCount)
	{
		m_DetailPos = CardPanelManager.Instance.GetDetailPos(nIndex, nCount);
	}

	public void SetDetailPos(eDETAILPOS DetailPos)
	{
		m_DetailPos = DetailPos;
	}

	private void SetGKElement()
	{
		string gKElementIconName = Singleton<ResourceManager>.Instance.GetGKElementIconName(ElementList[0].element);
		UISprite component = m_GroupGK.Find("SprElement").GetComponent<UISprite>();
		component.spriteName = gKElementIconName;
	}

	/// <summary>
	/// Marks this card as the one to act. It raises it for a line push, highlights it, plays its
	/// voice and shows skill, GK and tutorial hints. It does nothing when no card is bound.
	/// </summary>
	public void SetActionOrder()
	{
		if (m_CardInfo == null)
		{
			return;
		}
		BattlePlayManager.Instance.UseSkill = false;
		m_CardInfo.m_Status |= CARDSTATUS.ACTIONORDER;
		m_CardInfo.BlockedCount = 0;
		// Raises the card only once per line push. m_bCardUp is set further down and cleared by
		// InitLinePushCard.
		if (LinePush && !m_bCardUp)
		{
			// User cards move up 25 and rival cards move down 25, toward the middle of the field.
			float raiseOffset = ((m_Owner == Singleton<BattleInfo>.Instance.UserPlayer) ? 25f : (-25f));
			Vector3 to = m_transform.localPosition + Vector3.up * raiseOffset;
			TweenPosition tweenPosition = TweenPosition.Begin(base.gameObject, 0.15f, to);
			tweenPosition.delay = 0f;
		}
		m_EnableSelect.gameObject.SetActive(true);
		// Play followed by Reset restarts the fade from its start. EndActionOrderAlpha then hides
		// the highlight when it ends.
		m_EnableSelect.GetComponent<TweenAlpha>().Play(true);
		m_EnableSelect.GetComponent<TweenAlpha>().Reset();
		m_EnableSelect.GetComponent<TweenAlpha>().duration = 0.2f;
		m_EnableSelect.GetComponent<TweenAlpha>().onFinished = EndActionOrderAlpha;
		// The user's card speaks only if there are targets to act on or its own side holds the
		// ball.
		if (m_Owner == Singleton<BattleInfo>.Instance.UserPlayer)
		{
			if (CardPanelManager.Instance.m_TargetObjectList.Count > 0)
			{
				CSoundManager.Instance.PlayBattleCardUp(m_CardInfo.data.SoundID, 1, 3, CardUpSpeechBubble);
			}
			else if (BattlePlayManager.Instance.BallOwnCard.m_Owner == m_Owner)
			{
				CSoundManager.Instance.PlayBattleCardUp(m_CardInfo.data.SoundID, 1, 3, CardUpSpeechBubble);
			}
		}
		m_bCardUp = true;
		// With enough spirits and skill gauge, shows the skill-ready effect and fires the skills
		// tied to the active skill becoming usable.
		if (IsValidSkillSpirits() && m_CardInfo.IsValidSkillATB())
		{
			SetEnableSkillEffect();
			if (BattleSkillManager.Instance.IsHavePassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_EnableActiveSkill))
			{
				BattleSkillManager.Instance.CreateTimingPassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_EnableActiveSkill);
			}
			if (BattleSkillManager.Instance.IsHaveActiveEffectCountSkill(m_CardInfo, eSKCONDITION.SK_Con_EnableActiveSkill))
			{
				BattleSkillManager.Instance.ProcActiveSkillEffectCount(m_CardInfo, eSKCONDITION.SK_Con_EnableActiveSkill);
			}
		}
		// This is the enemy GK. When the owner's current position is GK and that keeper is dead or
		// blacked out, a shoot-chance log entry is written.
		Card formationCard = BattlePlayManager.Instance.GetEnemyUser(m_Owner).GetFormationCard(eBATTLEPLAY_POSITION.POS_GK);
		if (m_Owner.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_GK && (formationCard.IsDie() || formationCard.IsBlackOut()))
		{
			BattleLogManager.Instance.CreateLog(null, m_Owner, eBATTLELOG.LOG_ShootChance, 0, 0, 0);
		}
		if (m_Owner == Singleton<BattleInfo>.Instance.UserPlayer && SingletonBehaviour<TutorialManager>.Instance.IsNormalState(eTutorialStep.STEP_EVENTMATCH4))
		{
			SingletonBehaviour<TutorialManager>.Instance.GetCurState().ShowState();
		}
		if (m_Owner == Singleton<BattleInfo>.Instance.UserPlayer && SingletonBehaviour<TutorialManager>.Instance.IsNormalState(eTutorialStep.STEP_EVENTMATCH5) && m_Owner.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_GK)
		{
			SingletonBehaviour<TutorialManager>.Instance.GetCurState().ShowState();
		}
		if (m_Owner == Singleton<BattleInfo>.Instance.UserPlayer)
		{
			if (SingletonBehaviour<TutorialManager>.Instance.IsNormalState(eTutorialStep.STEP_EVENTMATCH6_7))
			{
				SingletonBehaviour<TutorialManager>.Instance.GetCurState().ShowState();
			}
			else if (SingletonBehaviour<TutorialManager>.Instance.IsNormalState(eTutorialStep.STEP_MATCH11))
			{
				SingletonBehaviour<TutorialManager>.Instance.GetCurState().ShowState();
			}
			else if (SingletonBehaviour<TutorialManager>.Instance.IsNormalState(eTutorialStep.STEP_MATCH11_10))
			{
				SingletonBehaviour<TutorialManager>.Instance.GetCurState().ShowState();
			}
			else if (SingletonBehaviour<TutorialManager>.Instance.IsNormalState(eTutorialStep.STEP_MATCH11_15))
			{
				SingletonBehaviour<TutorialManager>.Instance.GetCurState().ShowState();
			}
		}
		BattleAutoAIManager.Instance.SetEnableAutoAI();
		BattleAutoAIManager.Instance.AutoAIPlaying = false;
		User enemyUser = BattlePlayManager.Instance.GetEnemyUser(m_Owner);
		Card formationCard2 = enemyUser.GetFormationCard(eBATTLEPLAY_POSITION.POS_GK);
		// Hides the enemy GK status bar after a dead keeper when this card's active skill is not a
		// middle shot.
		if (formationCard2.IsDie() && BackBarPanelManager.Instance.IsEnableStatusGK(enemyUser) && m_CardInfo.data.ActiveSkill != null && !BattleSkillManager.Instance.IsHaveConditionSkill(m_CardInfo.data.ActiveSkill, eSKCONDITION.SK_Con_ActiveMiddleShoot))
		{
			BackBarPanelManager.Instance.SetEnableStatusGK(false, enemyUser);
		}
		// For the user's middle-shot skill, shows the rival keeper's info panel. If that keeper is
		// down, it also lights the GK status and logs the shoot chance.
		if (IsValidActiveSkill() && m_Owner == Singleton<BattleInfo>.Instance.UserPlayer && m_CardInfo.data.ActiveSkill != null && BattleSkillManager.Instance.IsHaveConditionSkill(m_CardInfo.data.ActiveSkill, eSKCONDITION.SK_Con_ActiveMiddleShoot))
		{
			Card formationCard3 = Singleton<BattleInfo>.Instance.RivalPlayer.GetFormationCard(eBATTLEPLAY_POSITION.POS_GK);
			BattlePanelManager.Instance.m_BattleGKInfo.gameObject.SetActive(true);
			BattlePanelManager.Instance.m_BattleGKInfo.SetGKInfo(formationCard3);
			if (formationCard3.IsDie() || formationCard3.IsBlackOut())
			{
				BackBarPanelManager.Instance.SetEnableStatusGK(true, BattlePlayManager.Instance.GetEnemyUser(m_Owner));
				BattleLogManager.Instance.CreateLog(null, m_Owner, eBATTLELOG.LOG_ShootChance, 0, 0, 0);
			}
		}
		// No skill info is offered when there are no targets and the other side holds the ball.
		bool offerSkillInfo = true;
		if (CardPanelManager.Instance.m_TargetObjectList.Count == 0 && m_Owner != BattlePlayManager.Instance.BallOwnCard.m_Owner)
		{
			offerSkillInfo = false;
		}
		// The info is shown when the skill is valid, exists and may be offered, and hidden when it
		// is invalid. A valid skill that is not offered leaves the panel as it was.
		if (IsValidActiveSkill(true) && m_CardInfo.data.ActiveSkill != null && offerSkillInfo)
		{
			BattlePanelManager.Instance.ShowActiveSkillInfo(true, m_CardInfo);
		}
		else if (!IsValidActiveSkill(true))
		{
			BattlePanelManager.Instance.ShowActiveSkillInfo(false, m_CardInfo);
		}
		BattlePanelManager.Instance.SetActiveGuardReserveInfo(false, false);
		Singleton<BattleInfo>.Instance.UserPlayer.ClearPrevCardSkillEffect();
		Singleton<BattleInfo>.Instance.RivalPlayer.ClearPrevCardSkillEffect();
	}

	/// <summary>
	/// Shows the pass badge only while the card holds a pass bonus. Its blink copies the direction
	/// and phase of CardPanelManager's shared m_MessengerAlpha, so all badges pulse together.
	/// </summary>
	public void ShowPassTypeEffect()
	{
		bool active = m_CardInfo.IncATKByPass != 0;
		m_ParentPassType.gameObject.SetActive(active);
		if (active)
		{
			bool hasActiveSkillPass = m_CardInfo.IsHaveActiveSkillPassTypeSkillEffects();
			m_ParentPassType.Find("Active").gameObject.SetActive(hasActiveSkillPass);
			TweenAlphaGroup component = m_ParentPassType.GetComponent<TweenAlphaGroup>();
			if (CardPanelManager.Instance.m_MessengerAlpha.direction == AnimationOrTween.Direction.Forward)
			{
				component.Play(true);
			}
			else
			{
				component.Play(false);
			}
			component.tweenFactor = CardPanelManager.Instance.m_MessengerAlpha.tweenFactor;
		}
	}

	/// <summary>
	/// Callback for PlayBattleCardUp: puts a bubble with the played sound's name 130 units above
	/// the card.
	/// </summary>
	public void CardUpSpeechBubble(string SoundName)
	{
		BattleSceneManager.Instance.CreateSpeechBubble(m_transform, 0f, 130f, true, SoundName, -2f);
	}

	/// <summary>
	/// Drops the callback before rewinding, so the rewind does not fire it again, then hides the
	/// highlight.
	/// </summary>
	private void EndActionOrderAlpha(UITweener tween)
	{
		tween.GetComponent<TweenAlpha>().onFinished = null;
		tween.GetComponent<TweenAlpha>().Play(false);
		tween.GetComponent<TweenAlpha>().Reset();
		tween.gameObject.SetActive(false);
	}

	/// <summary>
	/// Manual attack. It resets priority and the ATB gauge first. With no targets, the card wins
	/// the line and the scene moves to the line-move state; otherwise the attack is resolved at
	/// once.
	/// </summary>
	public void AttackBtnClick()
	{
		Debug.Log("AttackBtnClick");
		BaseCommandClick();
		SWFPanelManager.Instance.m_bGreat = false;
		m_CardInfo.ActionStatus = ACTIONSTATUS.ATTACK;
		m_CardInfo.RemoveOneMoreAction();
		m_CardInfo.InitATB();
		UpdateATB();
		if (CardPanelManager.Instance.m_TargetObjectList.Count == 0)
		{
			BattlePlayManager.Instance.SetLineWinner(m_Owner, BattlePlayManager.Instance.GetEnemyUser(m_Owner));
			CardPanelManager.Instance.SetLinePushCard(this);
			BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_LINEMOVE);
		}
		else
		{
			ExecuteAttack();
		}
	}

	/// <summary>
	/// AI attack. It skips BaseCommandClick, RemoveOneMoreAction and the ATB reset of the manual
	/// path, but hides the command UI and records the target leader.
	/// </summary>
	public void AutoPlayAttackBtnClick()
	{
		Debug.Log("AutoPlayAttackBtnClick");
		SWFPanelManager.Instance.m_bGreat = false;
		m_CardInfo.ActionStatus = ACTIONSTATUS.ATTACK;
		CommandPanelManager.Instance.HideCommand();
		HideATKInfo();
		BattleCard targetListLeaderCard = CardPanelManager.Instance.GetTargetListLeaderCard();
		BattlePanelManager.Instance.SetAttackAndTargetLeader(this, targetListLeaderCard);
		if (CardPanelManager.Instance.m_TargetObjectList.Count == 0)
		{
			BattlePlayManager.Instance.SetLineWinner(m_Owner, BattlePlayManager.Instance.GetEnemyUser(m_Owner));
			CardPanelManager.Instance.SetLinePushCard(this);
			BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_LINEMOVE);
		}
		else
		{
			ExecuteAttack();
		}
	}

	/// <summary>
	/// Resolves an attack on every card in the target list. Skills and criticals run first for the
	/// leader, then the counter check, then the skills and criticals of the other targets. After
	/// that come damage both ways, the success or counter decision, and points.
	/// </summary>
	private void ExecuteAttack()
	{
		// Records the target count on this card and on each target before any damage uses it.
		SetTargetCount();
		if (BattleSkillManager.Instance.IsHavePassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_Attack))
		{
			BattleSkillManager.Instance.CreateTimingPassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_Attack);
		}
		if (BattleSkillManager.Instance.IsHaveActiveEffectCountSkill(m_CardInfo, eSKCONDITION.SK_Con_Attack))
		{
			BattleSkillManager.Instance.ProcActiveSkillEffectCount(m_CardInfo, eSKCONDITION.SK_Con_Attack);
		}
		BattleSkillManager.Instance.CreateTriggerActionSkill(m_CardInfo, eSKCONDITION.SK_Con_Attack);
		CreateAtAttackPassiveSkill(ACTIONSTATUS.ATTACK);
		if (BattleSkillManager.Instance.IsHavePassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_AtAction))
		{
			BattleSkillManager.Instance.CreateTimingPassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_AtAction);
		}
		BattleSkillManager.Instance.CreateTriggerActionSkill(m_CardInfo, eSKCONDITION.SK_Con_AtAction);
		BattleCard targetListLeaderCard = CardPanelManager.Instance.GetTargetListLeaderCard();
		// The leader's attacked-skills run before the counter check. The other targets get theirs
		// only if no counter happens.
		CreateAtAttackedPassiveSkillTarget(ACTIONSTATUS.ATTACK, targetListLeaderCard.m_CardInfo);
		// Only the leader rolls criticals before the counter, so a counter can depend on them.
		SetCreateCriticalBeforeCounter(targetListLeaderCard.m_CardInfo);
		bool succeeded = false;
		// The counter check uses the leader only. On a counter nothing in the else block runs,
		// succeeded stays false and line push ends below.
		BattlePlayManager.Instance.SetCounter(this, targetListLeaderCard, false);
		if (BattlePlayManager.Instance.CounterAttack)
		{
			BattlePanelManager.Instance.ShowSpecialCounterAttack();
		}
		else
		{
			// Same skills for the other targets. The leader is skipped because it was handled
			// above.
			CreateAtAttackedPassiveSkillException(ACTIONSTATUS.ATTACK, targetListLeaderCard.m_CardInfo);
			SetCreateCriticalAfterCounter(targetListLeaderCard.m_CardInfo);
			bool isElementBonusLog = false;
			bool isTargetElementBonusLog = false;
			int damageDealt = 0;
			int runningDamageSum = 0;
			BattleCard targetCard = null;
			m_CardInfo.InflictDamage = 0;
			// Each target adds the damage it takes to its own Damage, and this card adds the
			// steal-based damage it takes back from that target.
			for (int i = 0; i < CardPanelManager.Instance.m_TargetObjectList.Count; i++)
			{
				BattleCard component = CardPanelManager.Instance.m_TargetObjectList[i].GetComponent<BattleCard>();
				component.SetAttackDamage(this, component, CardPanelManager.Instance.m_TargetObjectList.Count);
				eRESULT_ELEMENT resultElement = BattlePlayManager.Instance.GetResultElement(m_CardInfo.data.CharInfo.Ch_Element, component.m_CardInfo.data.CharInfo.Ch_Element);
				if (resultElement == eRESULT_ELEMENT.WIN && !isElementBonusLog)
				{
					isElementBonusLog = true;
					BattleLogManager.Instance.CreateLog(null, m_Owner, eBATTLELOG.LOG_ElementBonus);
				}
				resultElement = BattlePlayManager.Instance.GetResultElement(component.m_CardInfo.data.CharInfo.Ch_Element, m_CardInfo.data.CharInfo.Ch_Element);
				if (resultElement == eRESULT_ELEMENT.WIN && !isTargetElementBonusLog)
				{
					isTargetElementBonusLog = true;
					BattleLogManager.Instance.CreateLog(null, component.m_Owner, eBATTLELOG.LOG_ElementBonus);
				}
				SetDamageBySteal(this, component, 1, i);
				damageDealt += component.Damage;
				runningDamageSum += Damage;
				// A target's InflictDamage becomes this card's running Damage total. For example,
				// with 30 taken back from the first target and 20 from the second, the first gets
				// 30 and the second 50.
				component.m_CardInfo.InflictDamage = 0;
				m_CardInfo.InflictDamage += component.Damage;
				component.m_CardInfo.InflictDamage += Damage;
			}
			// The bonus gauge scales with the number of targets and is truncated. For example, 3
			// targets at a rate of 100.5 give 301.
			int extraATB = (int)(CardPanelManager.Instance.m_TargetObjectList.Count * m_CardInfo.Over2IncRateATB);
			m_CardInfo.ATB += extraATB;
			bool mutualKnockout = false;
			bool dealtAtLeastTaken = false;
			float damageTaken = Damage;
			float damageToTargets = 0f;
			BattleCard minInflictTarget = null;
			float minInflictDamage = -1f;
			BattleCard lastDyingTarget = null;
			// lastDyingTarget ends as the last target, in list order, that would die.
			// minInflictTarget changes only when a target's InflictDamage is at most
			// minInflictDamage, which starts at -1.
			for (int j = 0; j < CardPanelManager.Instance.m_TargetObjectList.Count; j++)
			{
				BattleCard component2 = CardPanelManager.Instance.m_TargetObjectList[j].GetComponent<BattleCard>();
				damageToTargets += component2.Damage;
				if (minInflictDamage >= component2.m_CardInfo.InflictDamage)
				{
					minInflictTarget = component2;
					minInflictDamage = component2.m_CardInfo.InflictDamage;
				}
				if (component2.IsWillDie())
				{
					lastDyingTarget = component2;
				}
			}
			// dealtAtLeastTaken means the targets together take at least as much damage as this
			// card takes back.
			dealtAtLeastTaken = damageToTargets >= damageTaken;
			for (int k = 0; k < CardPanelManager.Instance.m_TargetObjectList.Count; k++)
			{
				BattleCard component3 = CardPanelManager.Instance.m_TargetObjectList[k].GetComponent<BattleCard>();
				// Mutual knockout. Only the first such target decides, guarded by mutualKnockout. If
				// this card dealt at least as much, it survives on minimum HP and the attack succeeds.
				// Otherwise a counter is raised and a target is kept alive instead.
				if (IsWillDie() && component3.IsWillDie())
				{
					if (dealtAtLeastTaken && !mutualKnockout)
					{
						mutualKnockout = true;
						succeeded = true;
						BattlePlayManager.Instance.CounterByAttackSteal = false;
						targetCard = component3;
						SetMinimumHPFromGreat();
					}
					else if (!dealtAtLeastTaken && !mutualKnockout)
					{
						mutualKnockout = true;
						succeeded = false;
						BattlePlayManager.Instance.CounterByAttackSteal = true;
						if (minInflictTarget != null)
						{
							minInflictTarget.SetMinimumHPFromGreat();
						}
						else
						{
							component3.SetMinimumHPFromGreat();
						}
					}
				}
				else if (!mutualKnockout && lastDyingTarget == component3)
				{
					succeeded = true;
					targetCard = component3;
				}
				else if (!mutualKnockout && lastDyingTarget == null && IsWillDie())
				{
					BattlePlayManager.Instance.CounterByAttackSteal = true;
				}
			}
			SWFPanelManager.Instance.m_bGreat = mutualKnockout;
			if (BattlePlayManager.Instance.CounterByAttackSteal)
			{
				BattlePanelManager.Instance.ShowSpeicalCounterByAttackSteal();
			}
			else if (succeeded)
			{
				// On a success the leader is shown as the knocked-out card whenever it will die,
				// even if another target was picked above.
				if (targetListLeaderCard != null && targetListLeaderCard.IsWillDie())
				{
					targetCard = targetListLeaderCard;
				}
				BattlePlayManager.Instance.AttackSuccess = true;
				BattlePanelManager.Instance.ShowSpecialAttackDefense(targetCard);
				BattleSkillManager.Instance.CreateTimingPassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_SuccessAttack);
			}
			else
			{
				BattlePanelManager.Instance.ShowNormalAttack();
				BackBarPanelManager.Instance.DisableAllCommandBG();
			}
			// Points come from the total damage dealt to all targets.
			m_CardInfo.Point = BattlePlayManager.Instance.GetAttackPoint(damageDealt);
		}
		// Flags the pass bonus to be cleared when the card next returns to its origin (see
		// EndBackToOrigin).
		m_CardInfo.MustInitIncATKByPass = true;
		m_CardInfo.IncATKBySkillPass = false;
		CardPanelManager.Instance.InitAttackCardCriticalATK();
		// A successful attack keeps the line push unless the owner is at the GK position; any
		// other result ends it.
		InitLinePushCard(succeeded, m_Owner.m_CurrentPosition);
		m_CardInfo.ActionStatus = ACTIONSTATUS.NONE;
		UpdateATB();
		BaseCommandClickEnd();
		ShowPassTypeEffect();
	}

	/// <summary>
	/// Manual pass. It adds 20 spirits to the owner, fires pass skills, sends the ball to the
	/// teammate with the highest gauge and gives that card a pass bonus.
	/// </summary>
	public void PassBtnClick()
	{
		Debug.Log("PassBtnClick");
		BaseCommandClick();
		m_CardInfo.ActionStatus = ACTIONSTATUS.PASS;
		m_CardInfo.RemoveOneMoreAction();
		m_CardInfo.InitATB();
		UpdateATB();
		m_Owner.BattleSpirits += 20;
		if (BattleSkillManager.Instance.IsHavePassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_Pass))
		{
			BattleSkillManager.Instance.CreateTimingPassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_Pass);
		}
		if (BattleSkillManager.Instance.IsHaveActiveEffectCountSkill(m_CardInfo, eSKCONDITION.SK_Con_Pass))
		{
			BattleSkillManager.Instance.ProcActiveSkillEffectCount(m_CardInfo, eSKCONDITION.SK_Con_Pass);
		}
		BattleSkillManager.Instance.CreateTriggerActionSkill(m_CardInfo, eSKCONDITION.SK_Con_Pass);
		if (BattleSkillManager.Instance.IsHavePassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_AtAction))
		{
			BattleSkillManager.Instance.CreateTimingPassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_AtAction);
		}
		BattleSkillManager.Instance.CreateTriggerActionSkill(m_CardInfo, eSKCONDITION.SK_Con_AtAction);
		// Picks a teammate other than this card. It is null when there is none, and then no ball
		// moves.
		BattleCard highestATBCard = CardPanelManager.Instance.GetHighestATBCard(m_Owner, this);
		if (highestATBCard != null)
		{
			BattlePlayManager.Instance.PassReceiveCard = highestATBCard;
			CardPanelManager.Instance.SetBallMove(this, highestATBCard, EndBallMoveCardToCardByPass, EndBallPass);
			BattleCard sender = this;
			BattleCard receiver = BattlePlayManager.Instance.PassReceiveCard;
			// The bonus is PASS plus PASS times the receiver's ATK rate, plus TEC times its TEC
			// rate, plus PASS times its pass-effect rate, each part truncated. For example, PASS
			// 100, TEC 50 and rates 0.2, 0.1 and 0.5 give 100 + 20 + 5 + 50 = 175.
			int passAtk = sender.m_CardInfo.PASS;
			int atkBonus = (int)(sender.m_CardInfo.PASS * receiver.m_CardInfo.IncATKByRateATKByPass);
			int tecBonus = (int)(sender.m_CardInfo.TEC * receiver.m_CardInfo.IncATKByRateTECByPass);
			int passEffectBonus = (int)(passAtk * receiver.m_CardInfo.RateByPassEffect);
			passAtk += atkBonus;
			passAtk += tecBonus;
			passAtk += passEffectBonus;
			// A receiver that already holds a bonus from an active-skill pass keeps it. It is
			// flagged so that EndBallPass skips the normal pass effect.
			if (receiver.m_CardInfo.IsHaveActiveSkillPassTypeSkillEffects() && receiver.m_CardInfo.IncATKByPass != 0)
			{
				receiver.m_CardInfo.IgnoreNormalPassEffect = true;
			}
			else
			{
				receiver.m_CardInfo.IncATKByPass = passAtk;
			}
		}
		SetActionOrderEnd();
		m_EnableEffect.gameObject.SetActive(false);
		// bPass true ends any line push without setting PassAfterLineAction.
		InitLinePushCard(false, m_Owner.m_CurrentPosition, true);
		BackBarPanelManager.Instance.DisableAllCommandBG();
		CardPanelManager.Instance.TargetListBackToOrigin();
		CardPanelManager.Instance.MoveOutCardsBackToOrigin();
		m_CardInfo.Point = BattlePlayManager.Instance.GetPassPoint(BattlePlayManager.Instance.GetIncATKByPass(m_CardInfo));
		// When a ball is moving, EndBallPass restarts the gauges. Otherwise the zoom-out callback
		// has to do it.
		if (highestATBCard != null)
		{
			BattleSceneManager.Instance.NormalZoomOut(null);
		}
		else
		{
			BattleSceneManager.Instance.NormalZoomOut(BattleSceneManager.Instance.ReStartATB);
		}
		m_CardInfo.MustInitIncATKByPass = true;
		m_CardInfo.IncATKBySkillPass = false;
		m_CardInfo.ActionStatus = ACTIONSTATUS.NONE;
		UpdateATB();
		BaseCommandClickEnd();
		ShowPassTypeEffect();
	}

	/// <summary>
	/// AI pass. A null receiver is looked up as a valid skill-pass target. Unlike the manual pass,
	/// the receiver is marked as a skill pass and its bonus is always overwritten.
	/// </summary>
	public void AutoPlayPassBtnClick(BattleCard ReceiveCard)
	{
		Debug.Log("AutoPlayPassBtnClick");
		if (ReceiveCard == null)
		{
			ReceiveCard = CardPanelManager.Instance.GetValidActivePassSkillTargetCard(m_Owner, this);
		}
		m_CardInfo.ActionStatus = ACTIONSTATUS.PASS;
		m_Owner.BattleSpirits += 20;
		if (BattleSkillManager.Instance.IsHavePassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_Pass))
		{
			BattleSkillManager.Instance.CreateTimingPassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_Pass);
		}
		if (BattleSkillManager.Instance.IsHaveActiveEffectCountSkill(m_CardInfo, eSKCONDITION.SK_Con_Pass))
		{
			BattleSkillManager.Instance.ProcActiveSkillEffectCount(m_CardInfo, eSKCONDITION.SK_Con_Pass);
		}
		BattleSkillManager.Instance.CreateTriggerActionSkill(m_CardInfo, eSKCONDITION.SK_Con_Pass);
		if (BattleSkillManager.Instance.IsHavePassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_AtAction))
		{
			BattleSkillManager.Instance.CreateTimingPassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_AtAction);
		}
		BattleSkillManager.Instance.CreateTriggerActionSkill(m_CardInfo, eSKCONDITION.SK_Con_AtAction);
		if (ReceiveCard != null)
		{
			BattlePlayManager.Instance.PassReceiveCard = ReceiveCard;
			BattlePlayManager.Instance.PassReceiveCard.m_CardInfo.IncATKBySkillPass = true;
			CardPanelManager.Instance.SetBallMove(this, ReceiveCard, EndBallMoveCardToCardByPass, EndBallPass);
			int passAtk = m_CardInfo.PASS;
			int atkBonus = (int)(m_CardInfo.PASS * ReceiveCard.m_CardInfo.IncATKByRateATKByPass);
			int tecBonus = (int)(m_CardInfo.TEC * ReceiveCard.m_CardInfo.IncATKByRateTECByPass);
			int passEffectBonus = (int)(passAtk * ReceiveCard.m_CardInfo.RateByPassEffect);
			passAtk += atkBonus;
			passAtk += tecBonus;
			passAtk += passEffectBonus;
			ReceiveCard.m_CardInfo.IncATKByPass = passAtk;
		}
		else
		{
			// No receiver means no ball move, so the gauges are restarted here.
			BattleSceneManager.Instance.ReStartATB(null);
		}
		m_CardInfo.Point = BattlePlayManager.Instance.GetPassPoint(BattlePlayManager.Instance.GetIncATKByPass(m_CardInfo));
		m_CardInfo.MustInitIncATKByPass = true;
		m_CardInfo.IncATKBySkillPass = false;
		m_CardInfo.ActionStatus = ACTIONSTATUS.NONE;
		UpdateATB();
		BaseCommandClickEnd();
		ShowPassTypeEffect();
	}

	/// <summary>
	/// Manual steal. It resets priority and gauge, records the leader, then resolves the steal.
	/// </summary>
	public void StealBtnClick()
	{
		Debug.Log("StealBtnClick");
		BaseCommandClick();
		SWFPanelManager.Instance.m_bGreat = false;
		m_CardInfo.ActionStatus = ACTIONSTATUS.STEAL;
		m_CardInfo.RemoveOneMoreAction();
		m_CardInfo.InitATB();
		UpdateATB();
		BattleCard targetListLeaderCard = CardPanelManager.Instance.GetTargetListLeaderCard();
		BattlePanelManager.Instance.SetAttackAndTargetLeader(this, targetListLeaderCard);
		ExecuteSteal();
	}

	/// <summary>
	/// AI steal. It hides the command UI and skips the gauge and priority resets of the manual
	/// path.
	/// </summary>
	public void AutoPlayStealBtnClick()
	{
		Debug.Log("AutoPlayStealBtnClick");
		SWFPanelManager.Instance.m_bGreat = false;
		CommandPanelManager.Instance.HideCommand();
		HideATKInfo();
		m_CardInfo.ActionStatus = ACTIONSTATUS.STEAL;
		BattleCard targetListLeaderCard = CardPanelManager.Instance.GetTargetListLeaderCard();
		BattlePanelManager.Instance.SetAttackAndTargetLeader(this, targetListLeaderCard);
		ExecuteSteal();
	}

	/// <summary>
	/// Resolves a steal the same way ExecuteAttack resolves an attack, with STEAL and ATK swapped.
	/// Targets take steal damage and this card takes attack damage back. A success moves ball
	/// ownership instead of starting a line push.
	/// </summary>
	private void ExecuteSteal()
	{
		SetTargetCount();
		if (BattleSkillManager.Instance.IsHavePassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_Steal))
		{
			BattleSkillManager.Instance.CreateTimingPassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_Steal);
		}
		if (BattleSkillManager.Instance.IsHaveActiveEffectCountSkill(m_CardInfo, eSKCONDITION.SK_Con_Steal))
		{
			BattleSkillManager.Instance.ProcActiveSkillEffectCount(m_CardInfo, eSKCONDITION.SK_Con_Steal);
		}
		BattleSkillManager.Instance.CreateTriggerActionSkill(m_CardInfo, eSKCONDITION.SK_Con_Steal);
		CreateAtAttackPassiveSkill(ACTIONSTATUS.STEAL);
		if (BattleSkillManager.Instance.IsHavePassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_AtAction))
		{
			BattleSkillManager.Instance.CreateTimingPassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_AtAction);
		}
		BattleSkillManager.Instance.CreateTriggerActionSkill(m_CardInfo, eSKCONDITION.SK_Con_AtAction);
		BattleCard targetListLeaderCard = CardPanelManager.Instance.GetTargetListLeaderCard();
		CreateAtAttackedPassiveSkillTarget(ACTIONSTATUS.STEAL, targetListLeaderCard.m_CardInfo);
		SetCreateCriticalBeforeCounter(targetListLeaderCard.m_CardInfo);
		// The argument order is the reverse of ExecuteAttack: the leader is passed first here.
		BattlePlayManager.Instance.SetCounter(targetListLeaderCard, this);
		if (BattlePlayManager.Instance.CounterAttack)
		{
			BattlePanelManager.Instance.ShowSpecialCounterAttack(false);
			// Tells the line-move logic that a counter came from a steal.
			BattlePlayManager.Instance.CounterByStealForLineMove = true;
		}
		else
		{
			CreateAtAttackedPassiveSkillException(ACTIONSTATUS.STEAL, targetListLeaderCard.m_CardInfo);
			SetCreateCriticalAfterCounter(targetListLeaderCard.m_CardInfo);
			bool isElementBonusLog = false;
			bool isTargetElementBonusLog = false;
			int damageDealt = 0;
			int runningDamageSum = 0;
			bool succeeded = false;
			BattleCard targetCard = null;
			m_CardInfo.InflictDamage = 0;
			for (int i = 0; i < CardPanelManager.Instance.m_TargetObjectList.Count; i++)
			{
				BattleCard component = CardPanelManager.Instance.m_TargetObjectList[i].GetComponent<BattleCard>();
				component.SetStealDamage(this, component, CardPanelManager.Instance.m_TargetObjectList.Count);
				eRESULT_ELEMENT resultElement = BattlePlayManager.Instance.GetResultElement(m_CardInfo.data.CharInfo.Ch_Element, component.m_CardInfo.data.CharInfo.Ch_Element);
				if (resultElement == eRESULT_ELEMENT.WIN && !isElementBonusLog)
				{
					isElementBonusLog = true;
					BattleLogManager.Instance.CreateLog(null, m_Owner, eBATTLELOG.LOG_ElementBonus);
				}
				resultElement = BattlePlayManager.Instance.GetResultElement(component.m_CardInfo.data.CharInfo.Ch_Element, m_CardInfo.data.CharInfo.Ch_Element);
				if (resultElement == eRESULT_ELEMENT.WIN && !isTargetElementBonusLog)
				{
					isTargetElementBonusLog = true;
					BattleLogManager.Instance.CreateLog(null, component.m_Owner, eBATTLELOG.LOG_ElementBonus);
				}
				SetDamageByAttack(this, component, 1, i);
				damageDealt += component.Damage;
				runningDamageSum += Damage;
				component.m_CardInfo.InflictDamage = 0;
				m_CardInfo.InflictDamage += component.Damage;
				component.m_CardInfo.InflictDamage += Damage;
			}
			bool mutualKnockout = false;
			bool dealtAtLeastTaken = false;
			float damageTaken = Damage;
			float damageToTargets = 0f;
			BattleCard minInflictTarget = null;
			float minInflictDamage = -1f;
			BattleCard lastDyingTarget = null;
			for (int j = 0; j < CardPanelManager.Instance.m_TargetObjectList.Count; j++)
			{
				BattleCard component2 = CardPanelManager.Instance.m_TargetObjectList[j].GetComponent<BattleCard>();
				damageToTargets += component2.Damage;
				if (minInflictDamage >= component2.m_CardInfo.InflictDamage)
				{
					minInflictTarget = component2;
					minInflictDamage = component2.m_CardInfo.InflictDamage;
				}
				if (component2.IsWillDie())
				{
					lastDyingTarget = component2;
				}
			}
			dealtAtLeastTaken = damageToTargets >= damageTaken;
			for (int k = 0; k < CardPanelManager.Instance.m_TargetObjectList.Count; k++)
			{
				BattleCard component3 = CardPanelManager.Instance.m_TargetObjectList[k].GetComponent<BattleCard>();
				if (IsWillDie() && component3.IsWillDie())
				{
					if (dealtAtLeastTaken && !mutualKnockout)
					{
						mutualKnockout = true;
						succeeded = true;
						BattlePlayManager.Instance.CounterByAttackSteal = false;
						targetCard = component3;
						SetMinimumHPFromGreat();
					}
					else if (!dealtAtLeastTaken && !mutualKnockout)
					{
						mutualKnockout = true;
						succeeded = false;
						BattlePlayManager.Instance.CounterByAttackSteal = true;
						if (minInflictTarget != null)
						{
							minInflictTarget.SetMinimumHPFromGreat();
						}
						else
						{
							component3.SetMinimumHPFromGreat();
						}
					}
				}
				else if (!mutualKnockout && lastDyingTarget == component3)
				{
					succeeded = true;
					targetCard = component3;
				}
				else if (!mutualKnockout && lastDyingTarget == null && IsWillDie())
				{
					BattlePlayManager.Instance.CounterByAttackSteal = true;
				}
			}
			SWFPanelManager.Instance.m_bGreat = mutualKnockout;
			if (BattlePlayManager.Instance.CounterByAttackSteal)
			{
				BattlePanelManager.Instance.ShowSpeicalCounterByAttackSteal();
			}
			else if (succeeded)
			{
				// On success, ball ownership goes to BattlePlayManager's AttackCard, and its ball
				// animation is turned off.
				BattlePlayManager.Instance.DefenseSuccess = true;
				BattlePanelManager.Instance.ShowSpecialAttackDefense(targetCard);
				BattleSkillManager.Instance.CreateTimingPassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_SuccessAttack);
				BattlePlayManager.Instance.SetBallOwner(BattlePlayManager.Instance.AttackCard);
				BattlePlayManager.Instance.AttackCard.EnableBallOwnAnim(false);
			}
			else
			{
				BattlePanelManager.Instance.ShowNormalAttack();
				BackBarPanelManager.Instance.DisableAllCommandBG();
			}
			m_CardInfo.Point = BattlePlayManager.Instance.GetStealPoint(damageDealt);
		}
		m_CardInfo.MustInitIncATKByPass = true;
		m_CardInfo.IncATKBySkillPass = false;
		// A steal always ends any line push, whatever the result.
		InitLinePushCard(false, m_Owner.m_CurrentPosition);
		m_CardInfo.ActionStatus = ACTIONSTATUS.NONE;
		UpdateATB();
		m_CardInfo.StealCounterAtFWLine = false;
		BaseCommandClickEnd();
		ShowPassTypeEffect();
	}

	/// <summary>
	/// The acting card counts every target, while each target counts only this one card.
	/// </summary>
	private void SetTargetCount()
	{
		m_CardInfo.TargetCount = CardPanelManager.Instance.m_TargetObjectList.Count;
		for (int i = 0; i < CardPanelManager.Instance.m_TargetObjectList.Count; i++)
		{
			Card card = CardPanelManager.Instance.m_TargetObjectList[i].GetComponent<BattleCard>().m_CardInfo;
			card.TargetCount = 1;
		}
	}

	/// <summary>
	/// Fires this card's own at-attack skills. "ToMe" skills target this card and "ToYou" skills
	/// target every card in the target list. Both passive timing and active effect-count skills
	/// run.
	/// </summary>
	private void CreateAtAttackPassiveSkill(ACTIONSTATUS eActionStatus)
	{
		if (BattleSkillManager.Instance.IsValidAtAttackPassiveSkill(m_CardInfo))
		{
			List<Card> targets = new List<Card>();
			if (BattleSkillManager.Instance.IsHavePassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_AtAttackToMe))
			{
				targets.Clear();
				targets.Add(m_CardInfo);
				BattleSkillManager.Instance.CreateTimingPassiveSkill(m_CardInfo, targets, eSKCONDITION.SK_Con_AtAttackToMe, true);
			}
			if (BattleSkillManager.Instance.IsHavePassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_AtAttackToYou))
			{
				targets.Clear();
				for (int i = 0; i < CardPanelManager.Instance.m_TargetObjectList.Count; i++)
				{
					targets.Add(CardPanelManager.Instance.m_TargetObjectList[i].GetComponent<BattleCard>().m_CardInfo);
				}
				BattleSkillManager.Instance.CreateTimingPassiveSkill(m_CardInfo, targets, eSKCONDITION.SK_Con_AtAttackToYou, true);
			}
		}
		if (BattleSkillManager.Instance.IsHavePassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_AtAttack))
		{
			BattleSkillManager.Instance.CreateTimingPassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_AtAttack);
		}
		BattleSkillManager.Instance.CreateTriggerActionSkill(m_CardInfo, eSKCONDITION.SK_Con_AtAttack);
		if (BattleSkillManager.Instance.IsHaveActiveEffectCountSkill(m_CardInfo, eSKCONDITION.SK_Con_AtAttackToMe))
		{
			BattleSkillManager.Instance.ProcActiveSkillEffectCount(m_CardInfo, eSKCONDITION.SK_Con_AtAttackToMe);
		}
		if (BattleSkillManager.Instance.IsHaveActiveEffectCountSkill(m_CardInfo, eSKCONDITION.SK_Con_AtAttackToYou))
		{
			BattleSkillManager.Instance.ProcActiveSkillEffectCount(m_CardInfo, eSKCONDITION.SK_Con_AtAttackToYou);
		}
	}

	/// <summary>
	/// Fires attacked-skills for every target except ExceptionTargetCard; null excludes none.
	/// "ToYou" skills target this acting card, and the action-specific conditions depend on
	/// eActionStatus.
	/// </summary>
	private void CreateAtAttackedPassiveSkillException(ACTIONSTATUS eActionStatus, Card ExceptionTargetCard)
	{
		for (int i = 0; i < CardPanelManager.Instance.m_TargetObjectList.Count; i++)
		{
			Card card = CardPanelManager.Instance.m_TargetObjectList[i].GetComponent<BattleCard>().m_CardInfo;
			if (card != ExceptionTargetCard)
			{
				if (BattleSkillManager.Instance.IsValidAtAttackedPassiveSkill(card))
				{
					List<Card> targets = new List<Card>();
					if (BattleSkillManager.Instance.IsHavePassiveSkill(card, eSKCONDITION.SK_Con_AtAttackedToMe))
					{
						targets.Clear();
						targets.Add(card);
						BattleSkillManager.Instance.CreateTimingPassiveSkill(card, targets, eSKCONDITION.SK_Con_AtAttackedToMe);
					}
					if (BattleSkillManager.Instance.IsHavePassiveSkill(card, eSKCONDITION.SK_Con_AtAttackedToYou))
					{
						targets.Clear();
						targets.Add(m_CardInfo);
						BattleSkillManager.Instance.CreateTimingPassiveSkill(card, targets, eSKCONDITION.SK_Con_AtAttackedToYou);
					}
					if (eActionStatus == ACTIONSTATUS.ATTACK)
					{
						if (BattleSkillManager.Instance.IsHavePassiveSkill(card, eSKCONDITION.SK_Con_AtAttackAttackedToYou))
						{
							targets.Clear();
							targets.Add(m_CardInfo);
							BattleSkillManager.Instance.CreateTimingPassiveSkill(card, targets, eSKCONDITION.SK_Con_AtAttackAttackedToYou);
						}
					}
					else if (eActionStatus == ACTIONSTATUS.STEAL)
					{
						if (BattleSkillManager.Instance.IsHavePassiveSkill(card, eSKCONDITION.SK_Con_AtStealAttackedToYou))
						{
							targets.Clear();
							targets.Add(m_CardInfo);
							BattleSkillManager.Instance.CreateTimingPassiveSkill(card, targets, eSKCONDITION.SK_Con_AtStealAttackedToYou);
						}
					}
					else if (eActionStatus == ACTIONSTATUS.SHOOT && BattleSkillManager.Instance.IsHavePassiveSkill(card, eSKCONDITION.SK_Con_AtShootAttackedToYou))
					{
						targets.Clear();
						targets.Add(m_CardInfo);
						BattleSkillManager.Instance.CreateTimingPassiveSkill(card, targets, eSKCONDITION.SK_Con_AtShootAttackedToYou);
					}
				}
				if (BattleSkillManager.Instance.IsHavePassiveSkill(card, eSKCONDITION.SK_Con_AtAttacked))
				{
					BattleSkillManager.Instance.CreateTimingPassiveSkill(card, eSKCONDITION.SK_Con_AtAttacked);
				}
				BattleSkillManager.Instance.CreateTriggerActionSkill(card, eSKCONDITION.SK_Con_AtAttacked);
				if (BattleSkillManager.Instance.IsHaveActiveEffectCountSkill(card, eSKCONDITION.SK_Con_AtAttackedToMe))
				{
					BattleSkillManager.Instance.ProcActiveSkillEffectCount(card, eSKCONDITION.SK_Con_AtAttackedToMe);
				}
				if (BattleSkillManager.Instance.IsHaveActiveEffectCountSkill(card, eSKCONDITION.SK_Con_AtAttackedToYou))
				{
					BattleSkillManager.Instance.ProcActiveSkillEffectCount(card, eSKCONDITION.SK_Con_AtAttackedToYou);
				}
				if (eActionStatus == ACTIONSTATUS.ATTACK)
				{
					if (BattleSkillManager.Instance.IsHavePassiveSkill(card, eSKCONDITION.SK_Con_AttackedByAttack))
					{
						BattleSkillManager.Instance.CreateTimingPassiveSkill(card, eSKCONDITION.SK_Con_AttackedByAttack);
					}
					BattleSkillManager.Instance.CreateTriggerActionSkill(card, eSKCONDITION.SK_Con_AttackedByAttack);
				}
				else if (eActionStatus == ACTIONSTATUS.STEAL)
				{
					if (BattleSkillManager.Instance.IsHavePassiveSkill(card, eSKCONDITION.SK_Con_AttackedBySteal))
					{
						BattleSkillManager.Instance.CreateTimingPassiveSkill(card, eSKCONDITION.SK_Con_AttackedBySteal);
					}
					BattleSkillManager.Instance.CreateTriggerActionSkill(card, eSKCONDITION.SK_Con_AttackedBySteal);
				}
				else if (eActionStatus == ACTIONSTATUS.SHOOT)
				{
					if (BattleSkillManager.Instance.IsHavePassiveSkill(card, eSKCONDITION.SK_Con_AttackedByShoot))
					{
						BattleSkillManager.Instance.CreateTimingPassiveSkill(card, eSKCONDITION.SK_Con_AttackedByShoot);
					}
					BattleSkillManager.Instance.CreateTriggerActionSkill(card, eSKCONDITION.SK_Con_AttackedByShoot);
				}
			}
		}
	}

	/// <summary>
	/// Same as the method above, but only for TargetCard. The two together cover each target
	/// exactly once.
	/// </summary>
	private void CreateAtAttackedPassiveSkillTarget(ACTIONSTATUS eActionStatus, Card TargetCard)
	{
		for (int i = 0; i < CardPanelManager.Instance.m_TargetObjectList.Count; i++)
		{
			Card card = CardPanelManager.Instance.m_TargetObjectList[i].GetComponent<BattleCard>().m_CardInfo;
			if (card != TargetCard)
			{
				continue;
			}
			if (BattleSkillManager.Instance.IsValidAtAttackedPassiveSkill(card))
			{
				List<Card> targets = new List<Card>();
				if (BattleSkillManager.Instance.IsHavePassiveSkill(card, eSKCONDITION.SK_Con_AtAttackedToMe))
				{
					targets.Clear();
					targets.Add(card);
					BattleSkillManager.Instance.CreateTimingPassiveSkill(card, targets, eSKCONDITION.SK_Con_AtAttackedToMe);
				}
				if (BattleSkillManager.Instance.IsHavePassiveSkill(card, eSKCONDITION.SK_Con_AtAttackedToYou))
				{
					targets.Clear();
					targets.Add(m_CardInfo);
					BattleSkillManager.Instance.CreateTimingPassiveSkill(card, targets, eSKCONDITION.SK_Con_AtAttackedToYou);
				}
				if (eActionStatus == ACTIONSTATUS.ATTACK)
				{
					if (BattleSkillManager.Instance.IsHavePassiveSkill(card, eSKCONDITION.SK_Con_AtAttackAttackedToYou))
					{
						targets.Clear();
						targets.Add(m_CardInfo);
						BattleSkillManager.Instance.CreateTimingPassiveSkill(card, targets, eSKCONDITION.SK_Con_AtAttackAttackedToYou);
					}
				}
				else if (eActionStatus == ACTIONSTATUS.STEAL)
				{
					if (BattleSkillManager.Instance.IsHavePassiveSkill(card, eSKCONDITION.SK_Con_AtStealAttackedToYou))
					{
						targets.Clear();
						targets.Add(m_CardInfo);
						BattleSkillManager.Instance.CreateTimingPassiveSkill(card, targets, eSKCONDITION.SK_Con_AtStealAttackedToYou);
					}
				}
				else if (eActionStatus == ACTIONSTATUS.SHOOT && BattleSkillManager.Instance.IsHavePassiveSkill(card, eSKCONDITION.SK_Con_AtShootAttackedToYou))
				{
					targets.Clear();
					targets.Add(m_CardInfo);
					BattleSkillManager.Instance.CreateTimingPassiveSkill(card, targets, eSKCONDITION.SK_Con_AtShootAttackedToYou);
				}
			}
			if (BattleSkillManager.Instance.IsHavePassiveSkill(card, eSKCONDITION.SK_Con_AtAttacked))
			{
				BattleSkillManager.Instance.CreateTimingPassiveSkill(card, eSKCONDITION.SK_Con_AtAttacked);
			}
			BattleSkillManager.Instance.CreateTriggerActionSkill(card, eSKCONDITION.SK_Con_AtAttacked);
			if (BattleSkillManager.Instance.IsHaveActiveEffectCountSkill(card, eSKCONDITION.SK_Con_AtAttackedToMe))
			{
				BattleSkillManager.Instance.ProcActiveSkillEffectCount(card, eSKCONDITION.SK_Con_AtAttackedToMe);
			}
			if (BattleSkillManager.Instance.IsHaveActiveEffectCountSkill(card, eSKCONDITION.SK_Con_AtAttackedToYou))
			{
				BattleSkillManager.Instance.ProcActiveSkillEffectCount(card, eSKCONDITION.SK_Con_AtAttackedToYou);
			}
			if (eActionStatus == ACTIONSTATUS.ATTACK)
			{
				if (BattleSkillManager.Instance.IsHavePassiveSkill(card, eSKCONDITION.SK_Con_AttackedByAttack))
				{
					BattleSkillManager.Instance.CreateTimingPassiveSkill(card, eSKCONDITION.SK_Con_AttackedByAttack);
				}
				BattleSkillManager.Instance.CreateTriggerActionSkill(card, eSKCONDITION.SK_Con_AttackedByAttack);
			}
			else if (eActionStatus == ACTIONSTATUS.STEAL)
			{
				if (BattleSkillManager.Instance.IsHavePassiveSkill(card, eSKCONDITION.SK_Con_AttackedBySteal))
				{
					BattleSkillManager.Instance.CreateTimingPassiveSkill(card, eSKCONDITION.SK_Con_AttackedBySteal);
				}
				BattleSkillManager.Instance.CreateTriggerActionSkill(card, eSKCONDITION.SK_Con_AttackedBySteal);
			}
			else if (eActionStatus == ACTIONSTATUS.SHOOT)
			{
				if (BattleSkillManager.Instance.IsHavePassiveSkill(card, eSKCONDITION.SK_Con_AttackedByShoot))
				{
					BattleSkillManager.Instance.CreateTimingPassiveSkill(card, eSKCONDITION.SK_Con_AttackedByShoot);
				}
				BattleSkillManager.Instance.CreateTriggerActionSkill(card, eSKCONDITION.SK_Con_AttackedByShoot);
			}
		}
	}

	/// <summary>
	/// Fires the attacked-by-attack condition for every card in the target list. The two methods
	/// below do the same for steal and shoot.
	/// </summary>
	private void CreateAttackedByAttackSkill()
	{
		for (int i = 0; i < CardPanelManager.Instance.m_TargetObjectList.Count; i++)
		{
			Card cardInfo = CardPanelManager.Instance.m_TargetObjectList[i].GetComponent<BattleCard>().m_CardInfo;
			if (BattleSkillManager.Instance.IsHavePassiveSkill(cardInfo, eSKCONDITION.SK_Con_AttackedByAttack))
			{
				BattleSkillManager.Instance.CreateTimingPassiveSkill(cardInfo, eSKCONDITION.SK_Con_AttackedByAttack);
			}
			BattleSkillManager.Instance.CreateTriggerActionSkill(cardInfo, eSKCONDITION.SK_Con_AttackedByAttack);
		}
	}

	private void CreateAttackedByStealSkill()
	{
		for (int i = 0; i < CardPanelManager.Instance.m_TargetObjectList.Count; i++)
		{
			Card cardInfo = CardPanelManager.Instance.m_TargetObjectList[i].GetComponent<BattleCard>().m_CardInfo;
			if (BattleSkillManager.Instance.IsHavePassiveSkill(cardInfo, eSKCONDITION.SK_Con_AttackedBySteal))
			{
				BattleSkillManager.Instance.CreateTimingPassiveSkill(cardInfo, eSKCONDITION.SK_Con_AttackedBySteal);
			}
			BattleSkillManager.Instance.CreateTriggerActionSkill(cardInfo, eSKCONDITION.SK_Con_AttackedBySteal);
		}
	}

	private void CreateAttackedByShootSkill()
	{
		for (int i = 0; i < CardPanelManager.Instance.m_TargetObjectList.Count; i++)
		{
			Card cardInfo = CardPanelManager.Instance.m_TargetObjectList[i].GetComponent<BattleCard>().m_CardInfo;
			if (BattleSkillManager.Instance.IsHavePassiveSkill(cardInfo, eSKCONDITION.SK_Con_AttackedByShoot))
			{
				BattleSkillManager.Instance.CreateTimingPassiveSkill(cardInfo, eSKCONDITION.SK_Con_AttackedByShoot);
			}
			BattleSkillManager.Instance.CreateTriggerActionSkill(cardInfo, eSKCONDITION.SK_Con_AttackedByShoot);
		}
	}

	/// <summary>
	/// Block. It lowers the ball holder's gauge through CardPanelManager before this card's own
	/// gauge resets, fires block skills, then returns all cards to place and restarts the gauges
	/// after the zoom-out.
	/// </summary>
	public void BlockBtnClick()
	{
		Debug.Log("BlockBtnClick");
		BaseCommandClick();
		m_CardInfo.ActionStatus = ACTIONSTATUS.BLOCK;
		m_CardInfo.RemoveOneMoreAction();
		CardPanelManager.Instance.SetDecBallOwnCardATBByBlock(this);
		m_CardInfo.InitATB();
		UpdateATB();
		if (BattleSkillManager.Instance.IsHavePassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_AtBlock))
		{
			BattleSkillManager.Instance.CreateTimingPassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_AtBlock);
		}
		BattleSkillManager.Instance.CreateTriggerActionSkill(m_CardInfo, eSKCONDITION.SK_Con_AtBlock);
		if (BattleSkillManager.Instance.IsHavePassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_AtAction))
		{
			BattleSkillManager.Instance.CreateTimingPassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_AtAction);
		}
		BattleSkillManager.Instance.CreateTriggerActionSkill(m_CardInfo, eSKCONDITION.SK_Con_AtAction);
		SetActionOrderEnd();
		BackToOrigin();
		BackBarPanelManager.Instance.DisableAllCommandBG();
		CardPanelManager.Instance.TargetListBackToOrigin();
		CardPanelManager.Instance.MoveOutCardsBackToOrigin();
		BattleSceneManager.Instance.NormalZoomOut(BattleSceneManager.Instance.ReStartATB);
		InitLinePushCard(false, m_Owner.m_CurrentPosition);
		m_CardInfo.MustInitIncATKByPass = true;
		m_CardInfo.IncATKBySkillPass = false;
		m_CardInfo.ActionStatus = ACTIONSTATUS.NONE;
		// Clears every status flag, including the action-order and action-end marks.
		m_CardInfo.m_Status = CARDSTATUS.NONE;
		UpdateATB();
		BaseCommandClickEnd();
		ShowPassTypeEffect();
	}

	/// <summary>
	/// For the user's manual play it opens a confirmation popup that calls back into
	/// ActiveSkillOkBtnClick, with a target-choice step first for long-pass skills. Auto play and
	/// the rival skip the popup.
	/// </summary>
	public void SkillBtnClick()
	{
		Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(m_CardInfo.data.CharInfo.Skill_Main_ID);
		if (m_Owner == Singleton<BattleInfo>.Instance.UserPlayer)
		{
			if (BattleAutoAIManager.Instance.m_EnableAuto)
			{
				ActiveSkillOkBtnClick();
				return;
			}
			PopupPanelManager.Instance.ShowSkillInfoUsePopup();
			if (BattleSkillManager.Instance.IsHaveConditionSkill(skill, eSKCONDITION.SK_Con_ActiveLongPass))
			{
				PopupPanelManager.Instance.TransformSkillInfoUse.GetComponent<SkillInfoPopupBehaviour>().Open(skill, (byte)m_CardInfo.data.MainSkLv, m_CardInfo.data.Lv, null, LongPassActiveSkillOkBtnClick, true, false, null, null, m_CardInfo);
			}
			else
			{
				PopupPanelManager.Instance.TransformSkillInfoUse.GetComponent<SkillInfoPopupBehaviour>().Open(skill, (byte)m_CardInfo.data.MainSkLv, m_CardInfo.data.Lv, null, ActiveSkillOkBtnClick, true, false, null, null, m_CardInfo);
			}
		}
		else
		{
			ActiveSkillOkBtnClick();
		}
	}

	/// <summary>
	/// Shot. On the first call the enemy keeper may start its guard. The shot then waits for the
	/// guard's skill bar and comes back here with bCheckActiveGuard false.
	/// </summary>
	public void ShootBtnClick(bool bCheckActiveGuard = true)
	{
		Debug.Log("ShootBtnClick");
		if (bCheckActiveGuard)
		{
			User enemyUser = BattlePlayManager.Instance.GetEnemyUser(m_Owner);
			BattleCard gKBattleCard = CardPanelManager.Instance.GetGKBattleCard(enemyUser);
			bool guards = SetEnemyGKActiveGuard(enemyUser);
			if (guards)
			{
				// On the reserve path the flag is still false here, so this assignment fires the
				// guard skill through the setter. On the auto path it is already true and nothing
				// more happens.
				gKBattleCard.GoalKeeperGuard = true;
				SkillPanelManager.Instance.SetShowGoalKeeperGuardSkillEffectBar(gKBattleCard, gKBattleCard.m_CardInfo.data.ActiveSkill, delegate
				{
					ShootBtnClick(false);
				});
				return;
			}
		}
		BaseCommandClick();
		m_CardInfo.ActionStatus = ACTIONSTATUS.SHOOT;
		m_CardInfo.RemoveOneMoreAction();
		m_CardInfo.InitATB();
		UpdateATB();
		if (BattleSkillManager.Instance.IsHavePassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_Shoot))
		{
			BattleSkillManager.Instance.CreateTimingPassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_Shoot);
		}
		if (BattleSkillManager.Instance.IsHaveActiveEffectCountSkill(m_CardInfo, eSKCONDITION.SK_Con_Shoot))
		{
			BattleSkillManager.Instance.ProcActiveSkillEffectCount(m_CardInfo, eSKCONDITION.SK_Con_Shoot);
		}
		BattleSkillManager.Instance.CreateTriggerActionSkill(m_CardInfo, eSKCONDITION.SK_Con_Shoot);
		// The defending side is the one opposite the ball holder. When no leader was chosen, its
		// GK stands in.
		User enemyUser2 = BattlePlayManager.Instance.GetEnemyUser(BattlePlayManager.Instance.BallOwnCard.m_Owner);
		BattleCard battleCard = CardPanelManager.Instance.GetTargetListLeaderCard();
		if (battleCard == null)
		{
			battleCard = CardPanelManager.Instance.GetGKBattleCard(enemyUser2);
		}
		ExecuteShootSuccess(battleCard);
		m_CardInfo.ActionStatus = ACTIONSTATUS.NONE;
	}

	/// <summary>
	/// Shot started by a skill. It has no guard check, no priority or gauge reset and no
	/// BaseCommandClick.
	/// </summary>
	public void PlayShootBtnClickBySkill()
	{
		Debug.Log("PlayShootBtnClickBySkill");
		m_CardInfo.ActionStatus = ACTIONSTATUS.SHOOT;
		if (BattleSkillManager.Instance.IsHavePassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_Shoot))
		{
			BattleSkillManager.Instance.CreateTimingPassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_Shoot);
		}
		if (BattleSkillManager.Instance.IsHaveActiveEffectCountSkill(m_CardInfo, eSKCONDITION.SK_Con_Shoot))
		{
			BattleSkillManager.Instance.ProcActiveSkillEffectCount(m_CardInfo, eSKCONDITION.SK_Con_Shoot);
		}
		BattleSkillManager.Instance.CreateTriggerActionSkill(m_CardInfo, eSKCONDITION.SK_Con_Shoot);
		User enemyUser = BattlePlayManager.Instance.GetEnemyUser(BattlePlayManager.Instance.BallOwnCard.m_Owner);
		BattleCard battleCard = CardPanelManager.Instance.GetTargetListLeaderCard();
		if (battleCard == null)
		{
			battleCard = CardPanelManager.Instance.GetGKBattleCard(enemyUser);
		}
		ExecuteShootSuccess(battleCard);
		m_CardInfo.ActionStatus = ACTIONSTATUS.NONE;
	}

	/// <summary>
	/// Resolves a shot on every target. Every target's attacked-skills run, since no card is
	/// excluded, and every target rolls a critical with no roll back. A goal is scored when a GK
	/// target will die.
	/// </summary>
	private void ExecuteShootSuccess(BattleCard TargetLeaderCard)
	{
		BattlePlayManager.Instance.ShootSuccess = true;
		m_CardInfo.ActionStatus = ACTIONSTATUS.SHOOT;
		m_CardInfo.RemoveOneMoreAction();
		SetTargetCount();
		if (BattleSkillManager.Instance.IsHavePassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_AtAction))
		{
			BattleSkillManager.Instance.CreateTimingPassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_AtAction);
		}
		BattleSkillManager.Instance.CreateTriggerActionSkill(m_CardInfo, eSKCONDITION.SK_Con_AtAction);
		CreateAtAttackPassiveSkill(ACTIONSTATUS.SHOOT);
		CreateAtAttackedPassiveSkillException(ACTIONSTATUS.SHOOT, null);
		SetCreateCriticalBeforeCounter(null, false);
		bool isElementBonusLog = false;
		int damageDealt = 0;
		bool isGoal = false;
		m_CardInfo.InflictDamage = 0;
		for (int i = 0; i < CardPanelManager.Instance.m_TargetObjectList.Count; i++)
		{
			BattleCard component = CardPanelManager.Instance.m_TargetObjectList[i].GetComponent<BattleCard>();
			component.SetShootDamage(this, component, CardPanelManager.Instance.m_TargetObjectList.Count);
			eRESULT_ELEMENT resultElement = BattlePlayManager.Instance.GetResultElement(m_CardInfo.data.CharInfo.Ch_Element, component.m_CardInfo.data.CharInfo.Ch_Element);
			if (resultElement == eRESULT_ELEMENT.WIN && !isElementBonusLog)
			{
				isElementBonusLog = true;
				BattleLogManager.Instance.CreateLog(null, m_Owner, eBATTLELOG.LOG_ElementBonus);
			}
			damageDealt += component.Damage;
			m_CardInfo.InflictDamage += component.Damage;
			if (component.IsGK() && component.IsWillDie())
			{
				isGoal = true;
			}
		}
		Card formationCard = TargetLeaderCard.m_Owner.GetFormationCard(eBATTLEPLAY_POSITION.POS_GK);
		// A goal is also scored when the keeper on the leader's side is dead or blacked out, or
		// when nothing blocks the shot. TargetLeaderCard must not be null.
		if (formationCard.IsDie() || formationCard.IsBlackOut() || CardPanelManager.Instance.m_TargetObjectList.Count == 0)
		{
			isGoal = true;
		}
		BattlePlayManager.Instance.AttackSuccess = isGoal;
		BattlePanelManager.Instance.SetAttackCardByShoot();
		BackBarPanelManager.Instance.DisableAllCommandBG();
		// Shot points are replaced by goal points when the shot scores.
		m_CardInfo.Point = BattlePlayManager.Instance.GetShootPoint(damageDealt);
		if (isGoal)
		{
			m_CardInfo.Point = BattlePlayManager.Instance.GetGoalPoint(damageDealt);
		}
		CardPanelManager.Instance.InitAttackCardCriticalATK();
		if (m_CardInfo.IsUserPlayerCard())
		{
			Singleton<ColosseumExtManager>.Instance.IncreaseCount(eC2MATCH_ACTIONTYPE.SHOOT);
		}
		// The outcome plays out when the shot animation ends, in CardPanelManager's EndShootMove.
		SetShootMove(CardPanelManager.Instance.EndShootMove);
		m_CardInfo.MustInitIncATKByPass = true;
		m_CardInfo.IncATKBySkillPass = false;
		m_CardInfo.ActionStatus = ACTIONSTATUS.NONE;
		UpdateATB();
		BaseCommandClickEnd();
		ShowPassTypeEffect();
	}

	/// <summary>
	/// The AI entry runs exactly the manual middle shot.
	/// </summary>
	public void AutoPlayMiddleShootBtnClick()
	{
		Debug.Log("AutoPlayMiddleShootBtnClick");
		MiddleShootBtnClick();
	}

	public void MiddleShootBtnClick()
	{
		Debug.Log("MiddleShootBtnClick");
		BaseCommandClick();
		m_CardInfo.ActionStatus = ACTIONSTATUS.SHOOT;
		if (BattleSkillManager.Instance.IsHavePassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_Shoot))
		{
			BattleSkillManager.Instance.CreateTimingPassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_Shoot);
		}
		if (BattleSkillManager.Instance.IsHaveActiveEffectCountSkill(m_CardInfo, eSKCONDITION.SK_Con_Shoot))
		{
			BattleSkillManager.Instance.ProcActiveSkillEffectCount(m_CardInfo, eSKCONDITION.SK_Con_Shoot);
		}
		BattleSkillManager.Instance.CreateTriggerActionSkill(m_CardInfo, eSKCONDITION.SK_Con_Shoot);
		User enemyUser = BattlePlayManager.Instance.GetEnemyUser(BattlePlayManager.Instance.BallOwnCard.m_Owner);
		BattleCard targetListLeaderCard = CardPanelManager.Instance.GetTargetListLeaderCard();
		// The panel gets the leader before the GK fallback, so it can receive null.
		BattlePanelManager.Instance.SetAttackAndTargetLeader(this, targetListLeaderCard);
		if (targetListLeaderCard == null)
		{
			targetListLeaderCard = CardPanelManager.Instance.GetGKBattleCard(enemyUser);
		}
		ExecuteMiddleShootSuccess(targetListLeaderCard);
	}

	/// <summary>
	/// Like ExecuteShootSuccess, but the card's position is stored for the scene and a temporary GK
	/// card is appended to the target list, so the keeper always takes middle-shot damage.
	/// </summary>
	private void ExecuteMiddleShootSuccess(BattleCard TargetLeaderCard)
	{
		BattlePlayManager.Instance.ShootSuccess = true;
		m_CardInfo.ActionStatus = ACTIONSTATUS.SHOOT;
		m_CardInfo.RemoveOneMoreAction();
		SetTargetCount();
		BattleSceneManager.Instance.MiddleShootCardPos = m_transform.localPosition;
		AddTempGKBattleCard(TargetLeaderCard);
		User enemyUser = BattlePlayManager.Instance.GetEnemyUser(m_Owner);
		if (BattleSkillManager.Instance.IsHavePassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_AtAction))
		{
			BattleSkillManager.Instance.CreateTimingPassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_AtAction);
		}
		BattleSkillManager.Instance.CreateTriggerActionSkill(m_CardInfo, eSKCONDITION.SK_Con_AtAction);
		CreateAtAttackPassiveSkill(ACTIONSTATUS.SHOOT);
		CreateAtAttackedPassiveSkillException(ACTIONSTATUS.SHOOT, null);
		SetCreateCriticalBeforeCounter(null, false);
		bool isElementBonusLog = false;
		int damageDealt = 0;
		bool isGoal = false;
		m_CardInfo.InflictDamage = 0;
		for (int i = 0; i < CardPanelManager.Instance.m_TargetObjectList.Count; i++)
		{
			BattleCard component = CardPanelManager.Instance.m_TargetObjectList[i].GetComponent<BattleCard>();
			component.SetMiddleShootDamage(this, component, CardPanelManager.Instance.m_TargetObjectList.Count);
			eRESULT_ELEMENT resultElement = BattlePlayManager.Instance.GetResultElement(m_CardInfo.data.CharInfo.Ch_Element, component.m_CardInfo.data.CharInfo.Ch_Element);
			if (resultElement == eRESULT_ELEMENT.WIN && !isElementBonusLog)
			{
				isElementBonusLog = true;
				BattleLogManager.Instance.CreateLog(null, m_Owner, eBATTLELOG.LOG_ElementBonus);
			}
			damageDealt += component.Damage;
			m_CardInfo.InflictDamage += component.Damage;
			if (component.IsGK() && component.IsWillDie())
			{
				isGoal = true;
			}
		}
		Card formationCard = enemyUser.GetFormationCard(eBATTLEPLAY_POSITION.POS_GK);
		if (formationCard.IsDie() || formationCard.IsBlackOut() || CardPanelManager.Instance.m_TargetObjectList.Count == 0)
		{
			isGoal = true;
		}
		BattlePlayManager.Instance.AttackSuccess = isGoal;
		BattlePanelManager.Instance.SetAttackCardByShoot();
		BackBarPanelManager.Instance.DisableAllCommandBG();
		m_CardInfo.Point = BattlePlayManager.Instance.GetShootPoint(damageDealt);
		if (isGoal)
		{
			m_CardInfo.Point = BattlePlayManager.Instance.GetGoalPoint(damageDealt);
		}
		CardPanelManager.Instance.InitAttackCardCriticalATK();
		if (m_CardInfo.IsUserPlayerCard())
		{
			Singleton<ColosseumExtManager>.Instance.IncreaseCount(eC2MATCH_ACTIONTYPE.SHOOT);
		}
		SetShootMove(CardPanelManager.Instance.EndMiddleShootMove);
		m_CardInfo.MustInitIncATKByPass = true;
		m_CardInfo.IncATKBySkillPass = false;
		m_CardInfo.ActionStatus = ACTIONSTATUS.NONE;
		UpdateATB();
		BaseCommandClickEnd();
		ShowPassTypeEffect();
	}

	/// <summary>
	/// Binds the temporary GK slot of the defending user to that user's formation GK and appends it
	/// to the shared target list. The defending user comes from the leader, or is the enemy of this
	/// card's owner when there is no leader.
	/// </summary>
	private void AddTempGKBattleCard(BattleCard GKTargetLeaderCard)
	{
		User user = null;
		if (GKTargetLeaderCard == null)
		{
			user = BattlePlayManager.Instance.GetEnemyUser(m_Owner);
		}
		else
		{
			user = GKTargetLeaderCard.m_Owner;
		}
		BattleCard gKBattleCard = CardPanelManager.Instance.GetPlayerTempGKBattleCard(user);
		Card formationCard = user.GetFormationCard(eBATTLEPLAY_POSITION.POS_GK);
		gKBattleCard.SetCardInfo(formationCard, user);
		CardPanelManager.Instance.m_TargetObjectList.Add(gKBattleCard.gameObject);
	}

	/// <summary>
	/// Wait. CardPanelManager adjusts the gauge, the cards return to place and the line push ends.
	/// With bZoom false the zoom-out, and the gauge restart in its callback, are skipped, so the
	/// caller must restart the gauges.
	/// </summary>
	public void WaitBtnClick(bool bZoom = true, bool bDisableBG = true)
	{
		Debug.Log("WaitBtnClick");
		BaseCommandClick();
		m_CardInfo.ActionStatus = ACTIONSTATUS.WAIT;
		m_CardInfo.RemoveOneMoreAction();
		CardPanelManager.Instance.SetHalfATBByWait(this);
		SetActionOrderEnd();
		BackToOrigin();
		if (bDisableBG)
		{
			BackBarPanelManager.Instance.DisableAllCommandBG();
		}
		CardPanelManager.Instance.TargetListBackToOrigin();
		CardPanelManager.Instance.MoveOutCardsBackToOrigin();
		if (bZoom)
		{
			BattleSceneManager.Instance.NormalZoomOut(BattleSceneManager.Instance.ReStartATB);
		}
		InitLinePushCard(false, m_Owner.m_CurrentPosition);
		m_CardInfo.ActionStatus = ACTIONSTATUS.NONE;
		UpdateATB();
		BaseCommandClickEnd();
	}

	/// <summary>
	/// AI long pass. It finds a receiver if none is set, creates the active skill, fires pass and
	/// at-action skills, and plays the long-pass move, which ends in CardPanelManager's
	/// EndLongPassMove.
	/// </summary>
	public void AutoPlayLongPassBtnClick()
	{
		Debug.Log("AutoPlayLongPassBtnClick");
		CommandPanelManager.Instance.HideCommand();
		HideATKInfo();
		m_CardInfo.ActionStatus = ACTIONSTATUS.LONGPASS;
		BackBarPanelManager.Instance.DisableAllCommandBG();
		CardPanelManager.Instance.InitAttackCardCriticalATK();
		if (BattlePlayManager.Instance.LongPassReceiveCard == null)
		{
			BattlePlayManager.Instance.SetLongPassReceiveCard();
		}
		BattleSkillManager.Instance.CreateBattleActiveSkill(this, m_CardInfo.data.ActiveSkill, m_Owner);
		if (BattleSkillManager.Instance.IsHavePassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_Pass))
		{
			BattleSkillManager.Instance.CreateTimingPassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_Pass);
		}
		if (BattleSkillManager.Instance.IsHaveActiveEffectCountSkill(m_CardInfo, eSKCONDITION.SK_Con_Pass))
		{
			BattleSkillManager.Instance.ProcActiveSkillEffectCount(m_CardInfo, eSKCONDITION.SK_Con_Pass);
		}
		BattleSkillManager.Instance.CreateTriggerActionSkill(m_CardInfo, eSKCONDITION.SK_Con_Pass);
		if (BattleSkillManager.Instance.IsHavePassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_AtAction))
		{
			BattleSkillManager.Instance.CreateTimingPassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_AtAction);
		}
		BattleSkillManager.Instance.CreateTriggerActionSkill(m_CardInfo, eSKCONDITION.SK_Con_AtAction);
		SetLongPassMove(CardPanelManager.Instance.EndLongPassMove);
		m_CardInfo.MustInitIncATKByPass = true;
		m_CardInfo.IncATKBySkillPass = false;
		m_CardInfo.ActionStatus = ACTIONSTATUS.NONE;
		UpdateATB();
		BaseCommandClickEnd();
		ShowPassTypeEffect();
	}

	/// <summary>
	/// True only when this card's side holds the ball, the card is a GK, and the owner's current
	/// position is not GK.
	/// </summary>
	public bool VaildLongPass()
	{
		if (m_Owner != BattlePlayManager.Instance.BallOwnCard.m_Owner)
		{
			return false;
		}
		if (!IsGK())
		{
			return false;
		}
		if (m_Owner.m_CurrentPosition == eBATTLEPLAY_POSITION.POS_GK)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Kick-off pass. It pauses the intro kick-off when that state is active, adds the pass gauge
	/// bonus to the ball side's CENTER card, and shows the command background. EndKickOff then
	/// zooms out and starts the battle.
	/// </summary>
	public void KickOffPassBtnClick()
	{
		Debug.Log("KickOffPassBtnClick");
		BaseCommandClick();
		m_CardInfo.ActionStatus = ACTIONSTATUS.PASS;
		if (BattleSceneManager.Instance.GetComponent<BattleState_Intro>() != null)
		{
			BattleSceneManager.Instance.GetComponent<BattleState_Intro>().PlayPauseKickOff();
		}
		BattleCard battleCard = CardPanelManager.Instance.GetBattleCard(BattlePlayManager.Instance.BallOwnCard.m_Owner, eDETAILPOS.CENTER);
		battleCard.m_CardInfo.IncATBByPass(BattlePlayManager.Instance.GetIncAGByPass());
		battleCard.UpdateATB();
		BackBarPanelManager.Instance.EnableCommandBG(BattlePlayManager.Instance.BallOwnCard.m_Owner, false, BattlePlayManager.Instance.BallOwnCard.m_CardInfo.data, EndKickOff);
		CardPanelManager.Instance.HideKickOffCard(BattlePlayManager.Instance.BallOwnCard);
		BattlePlayManager.Instance.SetBallOwnerByKickOffPass();
		m_CardInfo.ActionStatus = ACTIONSTATUS.NONE;
		UpdateATB();
		BaseCommandClickEnd();
	}

	private void EndKickOff(UITweener tween)
	{
		BackBarPanelManager.Instance.HideCommandCardTexture();
		BattleSceneManager.Instance.NormalZoomOut(EndKickOffZoomOut);
	}

	private void EndKickOffZoomOut(UITweener tween)
	{
		BattlePanelManager.Instance.EnableZoomEffect(false);
		BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_START);
	}

	/// <summary>
	/// In a line push, slides the card 800 off field (user cards down, rival cards up) with no end
	/// callback. Otherwise it tweens position and scale back to origin and cleans up in
	/// EndBackToOrigin.
	/// </summary>
	public void BackToOrigin()
	{
		if (LinePush)
		{
			float pushOffset = ((m_Owner == Singleton<BattleInfo>.Instance.UserPlayer) ? (-800f) : 800f);
			Vector3 to = base.transform.localPosition + Vector3.up * pushOffset;
			TweenPosition tweenPosition = TweenPosition.Begin(base.gameObject, 0.15f, to);
			tweenPosition.method = UITweener.Method.EaseInOut;
		}
		else
		{
			TweenPosition tweenPosition2 = TweenPosition.Begin(base.gameObject, 0.2f, m_OriginPos);
			tweenPosition2.method = UITweener.Method.EaseInOut;
			tweenPosition2.onFinished = EndBackToOrigin;
			m_OriginScale = CardPanelManager.Instance.GetCardOriginScale(m_CardInfo);
			TweenScale tweenScale = TweenScale.Begin(base.gameObject, 0.2f, m_OriginScale);
			tweenScale.method = UITweener.Method.EaseInOut;
		}
		m_EnableEffect.gameObject.SetActive(false);
	}

	/// <summary>
	/// The card may be unbound before the tween ends, hence the null check. The pass bonus is
	/// cleared only when an action flagged it.
	/// </summary>
	private void EndBackToOrigin(UITweener tween)
	{
		if (m_CardInfo == null)
		{
			return;
		}
		m_CardInfo.AllClearRemainSkillEffect();
		m_CardInfo.AllClearActiveSkillEffectCount();
		m_CardInfo.ClearCardSkillEffectShowed();
		if (m_CardInfo.MustInitIncATKByPass)
		{
			m_CardInfo.MustInitIncATKByPass = false;
			m_CardInfo.InitIncATKByPass();
			m_CardInfo.ClearActiveSkillPassTypeSkillEffects();
			ShowPassTypeEffect();
		}
	}

	/// <summary>
	/// The same off-field slide as the line-push branch of BackToOrigin.
	/// </summary>
	public void BackToOriginLinePush()
	{
		float pushOffset = ((m_Owner == Singleton<BattleInfo>.Instance.UserPlayer) ? (-800f) : 800f);
		Vector3 to = base.transform.localPosition + Vector3.up * pushOffset;
		TweenPosition tweenPosition = TweenPosition.Begin(base.gameObject, 0.15f, to);
		tweenPosition.method = UITweener.Method.EaseInOut;
	}

	/// <summary>
	/// Keeps x and z and moves y to -500 for user cards or +500 for rival cards.
	/// </summary>
	public void MoveOutTarget()
	{
		float y = ((m_Owner == Singleton<BattleInfo>.Instance.UserPlayer) ? (-500f) : 500f);
		Vector3 to = Vector3.right * m_transform.localPosition.x + Vector3.up * y + Vector3.forward * m_transform.localPosition.z;
		TweenPosition.Begin(base.gameObject, 0.15f, to);
	}

	/// <summary>
	/// Marks the action as done and blocks further clicks on this card.
	/// </summary>
	public void SetActionOrderEnd()
	{
		m_CardInfo.m_Status |= CARDSTATUS.ACTIONEND;
		m_BtnMsg.enabled = false;
		m_BtnMsgCollider.enabled = false;
	}

	public void SetTargetEnd()
	{
		m_CardInfo.m_Status |= CARDSTATUS.TARGETEND;
	}

	/// <summary>
	/// The keeper may guard only with enough spirits and skill gauge, while alive, and when its
	/// active skill's condition holds.
	/// </summary>
	public bool IsValidActiveGoalKeeperGuard()
	{
		if (!IsValidSkillSpirits())
		{
			return false;
		}
		if (!m_CardInfo.IsValidSkillATB())
		{
			return false;
		}
		if (m_CardInfo.IsDie())
		{
			return false;
		}
		if (!BattleSkillManager.Instance.IsValidActiveCondition(m_CardInfo.data.ActiveSkill, this))
		{
			return false;
		}
		return true;
	}

	public CActiveGoalKeeperGuard GetActiveGoalKeeperGuard()
	{
		return m_ActiveGoalKeeperGuard;
	}

	/// <summary>
	/// Decides, just before a shot, whether this keeper guards. Both flags are cleared first. It
	/// returns true only when it sets the reserve flag or the guard flag.
	/// </summary>
	public bool SetEnableActiveGoalKeeperGuard()
	{
		GoalKeeperGuard = false;
		GoalKeeperGuardReserve = false;
		if (!IsValidActiveGuard())
		{
			return false;
		}
		BattleCard ballOwnCard = BattlePlayManager.Instance.BallOwnCard;
		// Against an active-skill pass bonus or a skill shot, the user's reservation is honoured,
		// and auto play or the rival always guards.
		if (ballOwnCard.m_CardInfo.IsHaveActiveSkillPassTypeSkillEffects() || ballOwnCard.m_CardInfo.ActionStatus == ACTIONSTATUS.SKILL_SHOOT)
		{
			if (m_Owner == Singleton<BattleInfo>.Instance.UserPlayer && m_CardInfo.ReserveActiveGuard)
			{
				GoalKeeperGuardReserve = true;
				m_ActiveGoalKeeperGuard.SetReserveGuardEffect();
				return true;
			}
			if (BattleAutoAIManager.Instance.m_EnableAuto || m_Owner == Singleton<BattleInfo>.Instance.RivalPlayer)
			{
				GoalKeeperGuard = true;
				m_ActiveGoalKeeperGuard.SetAutoGuardEffect();
				return true;
			}
		}
		else
		{
			if (m_Owner == Singleton<BattleInfo>.Instance.UserPlayer && m_CardInfo.ReserveActiveGuard)
			{
				GoalKeeperGuardReserve = true;
				m_ActiveGoalKeeperGuard.SetReserveGuardEffect();
				return true;
			}
			// Against an ordinary shot, auto play or the rival guards only when the sample damage
			// would knock the keeper out. For example, 120 against 100 HP guards, and 90 does not.
			int sampleShootDamage = BattleAIManager.Instance.GetSampleShootDamage(ballOwnCard.m_CardInfo, m_CardInfo);
			if (sampleShootDamage >= m_CardInfo.HP && (BattleAutoAIManager.Instance.m_EnableAuto || m_Owner == Singleton<BattleInfo>.Instance.RivalPlayer))
			{
				GoalKeeperGuard = true;
				m_ActiveGoalKeeperGuard.SetAutoGuardEffect();
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Requires an active skill with the keeper-guard condition, no guard already running, and a
	/// usable active skill.
	/// </summary>
	private bool IsValidActiveGuard()
	{
		if (m_CardInfo.data.ActiveSkill == null)
		{
			return false;
		}
		if (!BattleSkillManager.Instance.IsHaveConditionSkill(m_CardInfo.data.ActiveSkill, eSKCONDITION.SK_Con_ActiveKeeperGuard))
		{
			return false;
		}
		if (GoalKeeperGuard)
		{
			return false;
		}
		if (!IsValidActiveSkill())
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Auto play and the rival may always guard. The user may guard only after reserving it.
	/// </summary>
	private bool CanActiveGoalKeeperGuard()
	{
		if (BattleAutoAIManager.Instance.m_EnableAuto || m_Owner == Singleton<BattleInfo>.Instance.RivalPlayer)
		{
			return true;
		}
		if (m_Owner == Singleton<BattleInfo>.Instance.UserPlayer && m_CardInfo.ReserveActiveGuard)
		{
			return true;
		}
		return false;
	}

	public void InitGoalKeeperGuard()
	{
		GoalKeeperGuard = false;
		GoalKeeperGuardReserve = false;
		SetDisableBattleCardBtnMsg();
		m_ActiveGoalKeeperGuard.StopGoalKeeperGuard();
	}

	/// <summary>
	/// Runs the keeper's active skill, spends the spirits it needs and resets its skill gauge. The
	/// GoalKeeperGuard setter calls it on the change from false to true.
	/// </summary>
	public void CreateBattleActiveSkillGoalKeeperGuard()
	{
		BattleSkillManager.Instance.CreateBattleActiveSkill(this, m_CardInfo.data.ActiveSkill, m_Owner);
		ConsumeSkillSpirits(m_CardInfo, m_CardInfo.data.ActiveSkill);
		m_CardInfo.InitSkillATB();
		if (m_CardInfo.IsUserPlayerCard())
		{
			Singleton<ColosseumExtManager>.Instance.IncreaseCount(eC2MATCH_ACTIONTYPE.ACTIVESKILL);
		}
	}

	/// <summary>
	/// The only action is to close an open battle-card info popup when the press is released. The
	/// checks that follow return without doing anything.
	/// </summary>
	private void OnPress(bool isPressed)
	{
		if (!isPressed && PopupPanelManager.Instance.IsShowBattleCardInfo())
		{
			PopupPanelManager.Instance.TransformBattleCardInfo.gameObject.SetActive(false);
			return;
		}
		if (SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL))
		{
			return;
		}
		if (!CardPanelManager.Instance.StopATB)
		{
			return;
		}
		if (CardPanelManager.Instance.SelectSkillTarget)
		{
			return;
		}
		if (BattleSceneManager.Instance.ShowGoalSWF)
		{
			return;
		}
		if (BattleSceneManager.Instance.m_CurrentBattleState == eSTATE_BATTLESCENE.STATE_STAGEEND)
		{
			return;
		}
		if (isPressed && m_CardInfo == null)
		{
			return;
		}
	}

	/// <summary>
	/// True when both cards share a detail position or their integer values differ by one. For
	/// example, 0 and 2 give false. nProbability is not read.
	/// </summary>
	public bool IsValidTarget(BattleCard ActionCard, int nProbability)
	{
		if (ActionCard.m_DetailPos == m_DetailPos)
		{
			return true;
		}
		int posDistance = Mathf.Abs((int)ActionCard.m_DetailPos - (int)m_DetailPos);
		if (posDistance > 1)
		{
			return false;
		}
		return true;
	}

	public bool IsValidTarget()
	{
		if (!m_CardInfo.IsValidTarget())
		{
			return false;
		}
		return true;
	}

	public bool IsFindSamePosTarget(BattleCard ActionCard)
	{
		if (ActionCard.m_DetailPos == m_DetailPos)
		{
			return true;
		}
		return false;
	}

	public void SetEnableTarget()
	{
		m_CardInfo.m_Status |= CARDSTATUS.VALIDTARGET;
	}

	public bool IsEnableTarget()
	{
		if ((m_CardInfo.m_Status & CARDSTATUS.VALIDTARGET) == CARDSTATUS.VALIDTARGET)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Makes the card clickable. UIButtonMessage calls TargetCardClick by name. A pending rewind is
	/// cancelled so the target effect starts fresh.
	/// </summary>
	public void SetEnableTargetEffect()
	{
		m_BtnMsg.enabled = true;
		m_BtnMsgCollider.enabled = true;
		m_BtnMsg.functionName = "TargetCardClick";
		if (IsInvoking("RewindEnableTargetEffect"))
		{
			CancelInvoke("RewindEnableTargetEffect");
		}
		m_SprAnimInstant.gameObject.SetActive(true);
		m_SprAnimInstant.Show();
	}

	/// <summary>
	/// The skill-ready glow is shown only on the user's own cards.
	/// </summary>
	public void SetEnableSkillEffect()
	{
		if (m_Owner != Singleton<BattleInfo>.Instance.UserPlayer)
		{
			return;
		}
		if (!IsValidActiveSkill())
		{
			return;
		}
		m_EnableEffect.gameObject.SetActive(true);
	}

	/// <summary>
	/// The skill is looked up by Skill_Main_ID, while the spirit check reads data.ActiveSkill.
	/// IsCommand is passed through to the condition check.
	/// </summary>
	public bool IsValidActiveSkill(bool IsCommand = false)
	{
		Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(m_CardInfo.data.CharInfo.Skill_Main_ID);
		if (skill == null)
		{
			return false;
		}
		if (!IsValidSkillSpirits())
		{
			return false;
		}
		if (!m_CardInfo.IsValidSkillATB())
		{
			return false;
		}
		if (!BattleSkillManager.Instance.IsValidActiveCondition(skill, this, IsCommand))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Reverses SetEnableTargetEffect. The cleared function name means no message can be sent.
	/// </summary>
	public void SetDisableTargetEffect()
	{
		m_BtnMsg.enabled = false;
		m_BtnMsgCollider.enabled = false;
		m_BtnMsg.functionName = string.Empty;
		m_SprAnimInstant.gameObject.SetActive(false);
		if (IsInvoking("RewindEnableTargetEffect"))
		{
			CancelInvoke("RewindEnableTargetEffect");
		}
	}

	public void SetDisableBattleCardBtnMsg()
	{
		m_BtnMsg.enabled = false;
		m_BtnMsgCollider.enabled = false;
	}

	/// <summary>
	/// Null-safe, so SetCardInfo can call it before a card is bound.
	/// </summary>
	public void SetDisableTarget()
	{
		if (m_CardInfo != null)
		{
			m_CardInfo.m_Status &= ~CARDSTATUS.VALIDTARGET;
		}
	}

	/// <summary>
	/// Acts only while a skill target is being chosen. Input is then turned off so a second click
	/// is ignored.
	/// </summary>
	private void TargetCardClick(GameObject CardObject)
	{
		if (CardPanelManager.Instance.SelectSkillTarget)
		{
			SkillTargetSelectClick(CardObject);
		}
		m_BtnMsg.enabled = false;
		m_BtnMsgCollider.enabled = false;
	}

	/// <summary>
	/// Applies the skill of the acting card in CardPanelManager to this card as its single target.
	/// It then closes target selection on both sides and starts any follow-up play.
	/// </summary>
	private void SkillTargetSelectClick(GameObject TargetObject)
	{
		BattleCard battleActionCard = CardPanelManager.Instance.m_BattleActionCard;
		Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(battleActionCard.m_CardInfo.data.CharInfo.Skill_Main_ID);
		List<Card> targets = new List<Card>();
		targets.Add(m_CardInfo);
		BattleSkillManager.Instance.CreateBattleActiveSkillTarget(battleActionCard, skill, battleActionCard.m_Owner, targets);
		SkillPanelManager.Instance.StartSkillEffect();
		CardPanelManager.Instance.SetDisableTargetEffect(Singleton<BattleInfo>.Instance.UserPlayer);
		CardPanelManager.Instance.SetDisableTargetEffect(Singleton<BattleInfo>.Instance.RivalPlayer);
		CardPanelManager.Instance.SkillTargetCard = TargetObject.GetComponent<BattleCard>();
		SK_Con_Base sK_Con_Base = BattleSkillManager.Instance.IsAutoPlayAfterActiveSkill(skill, battleActionCard);
		if (sK_Con_Base != null)
		{
			sK_Con_Base.ExecuteAutoPlayByActiveSkill(battleActionCard);
		}
		if (BattleSkillManager.Instance.IsActiveIncHPSkill(skill))
		{
			m_Owner.ActiveIncHPSkillCount++;
		}
		BattlePanelManager.Instance.ShowActiveSkillInfo(false, m_CardInfo);
		CardPanelManager.Instance.ShowAllCardSkillEffectIcon(false);
	}

	/// <summary>
	/// Snaps both HP bars to the current HP with no animation and removes running slider animators
	/// first. A dead card is marked dead and stops bouncing. The label rounds up, so HP 12.3 shows
	/// 13.
	/// </summary>
	public void InitUpdateHP()
	{
		CSmoothDecreaseUISlider component = m_SliderHP.GetComponent<CSmoothDecreaseUISlider>();
		if (component != null)
		{
			UnityEngine.Object.Destroy(component);
		}
		CSmoothIncreaseUISlider component2 = m_SliderHP.GetComponent<CSmoothIncreaseUISlider>();
		if (component2 != null)
		{
			UnityEngine.Object.Destroy(component2);
		}
		m_SliderHPSprite.gameObject.SetActive(true);
		m_SliderHP.sliderValue = UIUtil.GetSlicedProgressBarValue(m_SliderHP.transform, m_fFullGageSize, m_CardInfo.HP, m_CardInfo.MaxHP);
		if (m_CardInfo.HP <= 0f)
		{
			m_SliderHP.sliderValue = 0f;
		}
		m_SliderHPRed.sliderValue = m_SliderHP.sliderValue;
		if (m_CardInfo.HP <= 0f)
		{
			m_CardInfo.SetDead(InitUpdateStatus, SetStatusGK);
			m_CardInfo.InflictDamage = 0;
			SetBounce(false);
			ShowPassTypeEffect();
		}
		else
		{
			m_CardInfo.InitDeadTick();
			SetBounce(true);
		}
		m_LabelHP.text = ((int)Mathf.Ceil(m_CardInfo.HP)).ToString();
		UpdateStatus();
		SetStatusGK();
		if (IsGK())
		{
			SetHPRedFlash();
		}
	}

	/// <summary>
	/// Redraws HP after a change. nDecHP is the amount shown in the popup label; 0 shows none. The
	/// red bar animates from the old value to the new one over 0.5 s, unless the card dies, in
	/// which case it snaps.
	/// </summary>
	public void UpdateHP(int nDecHP = 0, bool bShowLabel = true, Action EndActionDecrease = null)
	{
		// The value before the update is where the red bar's animation starts.
		float sliderValue = m_SliderHP.sliderValue;
		m_SliderHP.sliderValue = UIUtil.GetSlicedProgressBarValue(m_SliderHP.transform, m_fFullGageSize, m_CardInfo.HP, m_CardInfo.MaxHP);
		if (m_CardInfo.HP <= 0f)
		{
			m_SliderHP.sliderValue = 0f;
		}
		// Death is handled only when damage was actually dealt. A zero-damage call at 0 HP takes
		// the animation branch.
		if (m_CardInfo.HP <= 0f && nDecHP != 0)
		{
			m_CardInfo.SetDead(InitUpdateStatus, SetStatusGK);
			m_SliderHPRed.sliderValue = m_SliderHP.sliderValue;
			SetStatusGK();
			m_CardInfo.InflictDamage = 0;
			SetBounce(false);
			ShowPassTypeEffect();
		}
		else
		{
			float sliderValue2 = m_SliderHP.sliderValue;
			CSmoothDecreaseUISlider component = m_SliderHPRed.GetComponent<CSmoothDecreaseUISlider>();
			if (component != null)
			{
				UnityEngine.Object.Destroy(component);
			}
			// A fresh animator replaces any running one. EndActionDecrease and the other callers'
			// end actions run when it finishes.
			component = (CSmoothDecreaseUISlider)m_SliderHPRed.gameObject.AddComponent("CSmoothDecreaseUISlider");
			component.SetParam(sliderValue, sliderValue2, 0.5f);
			component.SetEndAction(null, EndActionDecrease);
		}
		m_LabelHP.text = ((int)Mathf.Ceil(m_CardInfo.HP)).ToString();
		// The critical label is used when this card rolled a critical against any target, or was
		// hit by one.
		if (IsHaveCriticaled() || m_CardInfo.AttackedCritical)
		{
			if (bShowLabel && nDecHP != 0)
			{
				m_ParentDamageCritical.gameObject.SetActive(true);
				m_LabelDamageCritical0.text = nDecHP.ToString();
				SetLabelDamageScale(m_LabelDamageCritical0, m_LabelDamageCritical1);
				TweenPosDamage(m_LabelDamageCritical0);
				m_SprAnimCriticalTxt.Reset();
				m_SprAnimCriticalEffect.Reset();
			}
		}
		else if (bShowLabel && nDecHP != 0)
		{
			m_ParentDamage.gameObject.SetActive(true);
			m_LabelDamage.text = nDecHP.ToString();
			SetLabelDamageScale(m_LabelDamage);
			TweenPosDamage(m_LabelDamage);
			m_SprAnimDamageEffect.Reset();
		}
		UpdateStatus();
	}

	/// <summary>
	/// Floats the damage label's parent 30 units upward over one second, starting at +20 for a GK
	/// and -40 otherwise.
	/// </summary>
	private void TweenPosDamage(UILabel labeldamage)
	{
		GameObject gameObject = labeldamage.transform.parent.gameObject;
		gameObject.SetActive(true);
		TweenPosition tweenPosition = TweenPosition.Begin(gameObject, 1f, Vector3.zero);
		tweenPosition.method = UITweener.Method.EaseInOut;
		tweenPosition.from = (m_CardInfo.IsGK ? (Vector3.up * 20f) : (Vector3.up * -40f));
		tweenPosition.to = tweenPosition.from + Vector3.up * 30f;
		tweenPosition.onFinished = EndMoveDamage;
	}

	private void EndMoveDamage(UITweener tween)
	{
		m_ParentDamage.gameObject.SetActive(false);
		m_ParentDamageCritical.gameObject.SetActive(false);
	}

	/// <summary>
	/// Grows the label scale from 18 to 22 until its width passes 200, keeping the first scale that
	/// passes. For example, a relative width of 10 stops at 21, since 20 gives exactly 200. If 200
	/// is never passed, the scale ends at 22. The second label copies text and scale.
	/// </summary>
	private void SetLabelDamageScale(UILabel labeldamage0, UILabel labeldamage1 = null)
	{
		float maxWidth = 200f;
		float minScale = 18f;
		float maxScale = 22f;
		for (float scale = minScale; scale <= maxScale; scale += 1f)
		{
			labeldamage0.transform.localScale = Vector3.right * scale + Vector3.up * scale + Vector3.forward;
			float width = labeldamage0.relativeSize.x * labeldamage0.transform.localScale.x;
			if (width > maxWidth)
			{
				break;
			}
		}
		if (labeldamage1 != null)
		{
			labeldamage1.text = labeldamage0.text;
			labeldamage1.transform.localScale = labeldamage0.transform.localScale;
			labeldamage1.GetComponent<CSwitchOnOffLabel>().Reset();
		}
	}

	/// <summary>
	/// GK only. The red bar flashes while 0 &lt; HP &lt;= GKRedFlashHP, and the normal fill is
	/// hidden during the flash.
	/// </summary>
	private void SetHPRedFlash()
	{
		float hP = m_CardInfo.HP;
		if (hP > 0f && hP <= m_CardInfo.GKRedFlashHP && !m_SliderHPRedSprite.GetComponent<TweenAlpha>().enabled)
		{
			SetEnableHPRedFlash(true);
		}
		else if (hP > m_CardInfo.GKRedFlashHP && m_SliderHPRedSprite.GetComponent<TweenAlpha>().enabled)
		{
			SetEnableHPRedFlash(false);
		}
		if (IsEnableHPRedFlash())
		{
			m_SliderHPSprite.gameObject.SetActive(false);
		}
	}

	private bool IsEnableHPRedFlash()
	{
		return m_SliderHPRedSprite.GetComponent<TweenAlpha>().enabled;
	}

	/// <summary>
	/// Play followed by Reset restarts the flash. Turning it off restores full alpha and shows the
	/// normal fill again.
	/// </summary>
	private void SetEnableHPRedFlash(bool bEnable)
	{
		if (bEnable)
		{
			m_SliderHPSprite.gameObject.SetActive(false);
			m_SliderHPRedSprite.GetComponent<TweenAlpha>().Play(true);
			m_SliderHPRedSprite.GetComponent<TweenAlpha>().Reset();
		}
		else
		{
			m_SliderHPSprite.gameObject.SetActive(true);
			m_SliderHPRedSprite.GetComponent<TweenAlpha>().enabled = false;
			m_SliderHPRedSprite.GetComponent<UISprite>().alpha = 1f;
		}
	}

	/// <summary>
	/// Animates the bars up to the new HP, capped at 1, over 0.2 s. Only active bars animate, and
	/// both start from the HP bar's current value.
	/// </summary>
	public void UpdateIncHP()
	{
		float sliderValue = m_SliderHP.sliderValue;
		float newValue = Mathf.Min(1f, UIUtil.GetSlicedProgressBarValue(m_SliderHP.transform, m_fFullGageSize, m_CardInfo.HP, m_CardInfo.MaxHP));
		CSmoothIncreaseUISlider cSmoothIncreaseUISlider;
		if (m_SliderHP.gameObject.activeSelf)
		{
			cSmoothIncreaseUISlider = (CSmoothIncreaseUISlider)m_SliderHP.gameObject.AddComponent("CSmoothIncreaseUISlider");
			cSmoothIncreaseUISlider.SetParam(sliderValue, newValue, 0.2f);
		}
		if (m_SliderHPRed.gameObject.activeSelf)
		{
			cSmoothIncreaseUISlider = (CSmoothIncreaseUISlider)m_SliderHPRed.gameObject.AddComponent("CSmoothIncreaseUISlider");
			cSmoothIncreaseUISlider.SetParam(sliderValue, newValue, 0.2f);
		}
	}

	private void EndDamageCritical(UITweener tween)
	{
		tween.transform.parent.gameObject.SetActive(false);
	}

	private void EndDamage(UITweener tween)
	{
		tween.transform.parent.gameObject.SetActive(false);
	}

	/// <summary>
	/// Per-tick redraw from CIncATBCompo. While a red-bar decrease animation is running, the red
	/// bar is left alone so the two do not fight.
	/// </summary>
	public void UpdateHPByTick()
	{
		m_LabelHP.text = ((int)Mathf.Ceil(m_CardInfo.HP)).ToString();
		if (m_CardInfo.HP <= 0f)
		{
			m_SliderHP.sliderValue = 0f;
			return;
		}
		if (IsGK())
		{
			SetHPRedFlash();
		}
		m_SliderHP.sliderValue = UIUtil.GetSlicedProgressBarValue(m_SliderHP.transform, m_fFullGageSize, m_CardInfo.HP, m_CardInfo.MaxHP);
		if (m_SliderHPRed.GetComponent<CSmoothDecreaseUISlider>() == null)
		{
			m_SliderHPRed.sliderValue = m_SliderHP.sliderValue;
		}
		UpdateSkillEffectIcon();
	}

	/// <summary>
	/// Syncs the DIE flag with HP (HP &gt; 0 clears it) and shows the dead and blackout overlays.
	/// </summary>
	public void UpdateStatus()
	{
		if (m_CardInfo.HP > 0f)
		{
			m_CardInfo.m_Status &= ~CARDSTATUS.DIE;
		}
		else
		{
			m_CardInfo.m_Status |= CARDSTATUS.DIE;
		}
		bool isDead = m_CardInfo.IsDie();
		m_transform.Find("BattleCard").Find("StatusDie").gameObject.SetActive(isDead);
		bool isBlackOut = m_CardInfo.IsBlackOut();
		m_transform.Find("BattleCard").Find("StatusBlackOut").gameObject.SetActive(isBlackOut);
	}

	/// <summary>
	/// Callback given to SetDead. It also snaps the label and both bars and sets the bounce from
	/// the death state.
	/// </summary>
	public void InitUpdateStatus()
	{
		if (m_CardInfo.HP > 0f)
		{
			m_CardInfo.m_Status &= ~CARDSTATUS.DIE;
		}
		else
		{
			m_CardInfo.m_Status |= CARDSTATUS.DIE;
		}
		bool isDead = m_CardInfo.IsDie();
		m_transform.Find("BattleCard").Find("StatusDie").gameObject.SetActive(isDead);
		bool isBlackOut = m_CardInfo.IsBlackOut();
		m_transform.Find("BattleCard").Find("StatusBlackOut").gameObject.SetActive(isBlackOut);
		m_LabelHP.text = ((int)Mathf.Ceil(m_CardInfo.HP)).ToString();
		m_SliderHP.sliderValue = UIUtil.GetSlicedProgressBarValue(m_SliderHP.transform, m_fFullGageSize, m_CardInfo.HP, m_CardInfo.MaxHP);
		m_SliderHPRed.sliderValue = m_SliderHP.sliderValue;
		if (IsGK())
		{
			SetHPRedFlash();
		}
		SetBounce(!isDead);
	}

	public bool IsWillDie()
	{
		// Includes the pending damage. For example, HP 50 with Damage 50 counts as dying.
		return m_CardInfo.HP - Damage <= 0f;
	}

	/// <summary>
	/// For a downed GK, shows "warning" on the user's side or "chance" on the rival's, in step with
	/// the shared blink, and logs the GK going down. A GK that is up hides the mark. Non-GK cards
	/// are untouched.
	/// </summary>
	public void SetStatusGK()
	{
		if (IsGK() && (m_CardInfo.IsDie() || m_CardInfo.IsBlackOut()))
		{
			m_ParentStatusGK.gameObject.SetActive(true);
			bool isUserSide = ((m_Owner == Singleton<BattleInfo>.Instance.UserPlayer) ? true : false);
			m_ParentStatusGK.Find("warning").gameObject.SetActive(isUserSide);
			m_ParentStatusGK.Find("chance").gameObject.SetActive(!isUserSide);
			TweenAlpha tweenAlpha = null;
			tweenAlpha = ((!isUserSide) ? m_ParentStatusGK.Find("chance").GetComponent<TweenAlpha>() : m_ParentStatusGK.Find("warning").GetComponent<TweenAlpha>());
			tweenAlpha.Reset();
			tweenAlpha.enabled = true;
			tweenAlpha.Play(true);
			tweenAlpha.tweenFactor = CardPanelManager.Instance.m_MessengerAlpha.tweenFactor;
			BackBarPanelManager.Instance.SetEnableStatusGK(true, m_Owner);
			BattleLogManager.Instance.CreateLog(null, m_Owner, eBATTLELOG.LOG_GKDown);
		}
		else if (IsGK() && !m_CardInfo.IsDie() && !m_CardInfo.IsBlackOut())
		{
			m_ParentStatusGK.gameObject.SetActive(false);
			BackBarPanelManager.Instance.SetEnableStatusGK(false, m_Owner);
		}
	}

	public void SetOriginPos(Vector3 OriginPos, Vector3 OriginScale)
	{
		m_OriginPos = OriginPos;
		m_OriginScale = OriginScale;
	}

	public Vector3 GetOriginPos()
	{
		return m_OriginPos;
	}

	/// <summary>
	/// The gauge is drawn against 3000 using the HP gauge width. A value of 0 or less empties it,
	/// and a full gauge shows the max animation.
	/// </summary>
	public void UpdateATB()
	{
		m_SliderATB.sliderValue = UIUtil.GetSlicedProgressBarValue(m_SliderATB.transform, m_fFullGageSize, m_CardInfo.ATB, 3000f);
		if (m_CardInfo.ATB <= 0)
		{
			m_SliderATB.sliderValue = 0f;
		}
		bool active = m_CardInfo.IsMaxATB();
		m_SprAnimMaxATB.gameObject.SetActive(active);
	}

	/// <summary>
	/// Registered in SetCardInfo as the instant-effect action. It restarts the scale and alpha
	/// pulse and checks back after 0.5 s.
	/// </summary>
	private void TargetEffect()
	{
		Transform transform = m_SprAnimInstant.transform.Find("Effect");
		transform.GetComponent<UISprite>().enabled = true;
		TweenScale component = transform.GetComponent<TweenScale>();
		component.Play(true);
		component.Reset();
		TweenAlpha component2 = transform.GetComponent<TweenAlpha>();
		component2.Play(true);
		component2.Reset();
		Invoke("RewindEnableTargetEffect", 0.5f);
	}

	/// <summary>
	/// Replays the pulse while the card is still clickable, which gives a loop, and hides it once
	/// input is off.
	/// </summary>
	private void RewindEnableTargetEffect()
	{
		if (!m_BtnMsg.enabled)
		{
			m_SprAnimInstant.gameObject.SetActive(false);
		}
		else
		{
			m_SprAnimInstant.Show();
		}
	}

	public void SetShowGray(bool bShow)
	{
		m_SprGray.gameObject.SetActive(bShow);
	}

	/// <summary>
	/// Resets the long-pass receiver, then lets the user pick one. ActiveSkillOkBtnClick runs after
	/// the choice.
	/// </summary>
	private void LongPassActiveSkillOkBtnClick()
	{
		BattlePlayManager.Instance.InitLongPassReceiveCard();
		BattlePlayManager.Instance.SetLongPassReceive();
		BattleCard ballOwnCard = BattlePlayManager.Instance.BallOwnCard;
		PopupPanelManager.Instance.LongPassTargetPopup.SetPopup(ballOwnCard.m_Owner as Player, ballOwnCard, ActiveSkillOkBtnClick);
	}

	/// <summary>
	/// Fires the active skill. It resets both gauges, spends spirits and plays the effect. A
	/// targeted skill waits for a target, a long-pass skill shows a bar, and any other skill is
	/// created at once.
	/// </summary>
	private void ActiveSkillOkBtnClick()
	{
		Debug.Log("ActiveSkillOkBtnClick");
		m_CardInfo.InitPriority();
		CommandPanelManager.Instance.CommandClick = true;
		if (SingletonBehaviour<TutorialManager>.Instance.IsNormalState(eTutorialStep.STEP_EVENTMATCH4_2))
		{
			SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
		}
		else if (SingletonBehaviour<TutorialManager>.Instance.IsNormalState(eTutorialStep.STEP_EVENTMATCH6_8))
		{
			SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
		}
		else if (SingletonBehaviour<TutorialManager>.Instance.IsNormalState(eTutorialStep.STEP_MATCH11_2))
		{
			SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
		}
		else if (SingletonBehaviour<TutorialManager>.Instance.IsNormalState(eTutorialStep.STEP_MATCH11_9))
		{
			SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
		}
		m_CardInfo.ActionStatus = ACTIONSTATUS.SKILL;
		m_CardInfo.InitATB();
		m_CardInfo.InitSkillATB();
		UpdateATB();
		CommandPanelManager.Instance.HideCommand();
		HideATKInfo();
		CardPanelManager.Instance.SelectSkillTarget = false;
		CardPanelManager.Instance.SkillTargetCard = null;
		m_BtnMsg.enabled = false;
		m_BtnMsgCollider.enabled = false;
		Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(m_CardInfo.data.CharInfo.Skill_Main_ID);
		ConsumeSkillSpirits(m_CardInfo, skill);
		// A targeted skill continues in TargetSkillEndZoomOutAction, where the target is chosen.
		if (BattleSkillManager.Instance.IsTargetActiveSkill(skill))
		{
			SK_Con_Base sK_Con_Base = BattleSkillManager.Instance.IsAutoPlayAfterActiveSkill(skill, CardPanelManager.Instance.m_BattleActionCard);
			if (sK_Con_Base != null)
			{
				SkillPanelManager.Instance.SetShowSkillEffect(this, skill, TargetSkillEndZoomOutAction, EndShowAutoPlaySkillEffect);
			}
			else
			{
				SkillPanelManager.Instance.SetShowSkillEffect(this, skill, TargetSkillEndZoomOutAction, EndShowSkillEffect);
			}
		}
		else if (BattleSkillManager.Instance.IsHaveConditionSkill(skill, eSKCONDITION.SK_Con_ActiveLongPass))
		{
			SkillPanelManager.Instance.SetShowSkillEffectBar(this, skill, ActionEndShowEffectBar);
		}
		else
		{
			// An untargeted skill takes effect here, before its animation plays.
			BattleSkillManager.Instance.CreateBattleActiveSkill(this, skill, m_Owner);
			SK_Con_Base sK_Con_Base2 = null;
			sK_Con_Base2 = BattleSkillManager.Instance.IsAutoPlayAfterActiveSkill(skill, CardPanelManager.Instance.m_BattleActionCard);
			if (sK_Con_Base2 != null)
			{
				SkillPanelManager.Instance.SetShowSkillEffectBar(this, skill, ActionEndShowEffectBar);
			}
			else
			{
				SkillPanelManager.Instance.SetShowSkillEffect(this, skill, NonTargetSkillEndZoomOutAction, EndShowSkillEffect);
			}
			User user;
			if (m_Owner == Singleton<BattleInfo>.Instance.UserPlayer)
			{
				user = Singleton<BattleInfo>.Instance.RivalPlayer;
			}
			else
			{
				user = Singleton<BattleInfo>.Instance.UserPlayer;
			}
			CardPanelManager.Instance.SetDisableTargetEffect(user);
			m_CardInfo.TargetCount = CardPanelManager.Instance.m_TargetObjectList.Count;
			if (BattleSkillManager.Instance.IsActiveIncHPSkill(skill))
			{
				m_Owner.ActiveIncHPSkillCount++;
			}
			// A shooting skill marks the card as a skill shot so the enemy keeper may guard
			// against it.
			if (BattleSkillManager.Instance.IsHaveConditionSkill(skill, eSKCONDITION.SK_Con_ActiveShoot))
			{
				m_CardInfo.ActionStatus = ACTIONSTATUS.SKILL_SHOOT;
			}
			if (m_CardInfo.ActionStatus == ACTIONSTATUS.SKILL_SHOOT)
			{
				SetEnemyGKActiveGuard(user);
			}
		}
		int specializeSkillLv = m_CardInfo.GetSpecializeSkillLv(0);
		int lv = m_CardInfo.data.Lv;
		// Only skills with effect text are logged.
		if (skill.Sk_effect_text != "0")
		{
			BattleLogManager.Instance.CreateLog(m_CardInfo, m_Owner, eBATTLELOG.LOG_SkillActive, skill.Sk_ID, lv, specializeSkillLv);
		}
		m_CardInfo.ActionStatus = ACTIONSTATUS.NONE;
		BattlePlayManager.Instance.UseSkill = true;
		if (m_CardInfo.IsUserPlayerCard())
		{
			Singleton<ColosseumExtManager>.Instance.IncreaseCount(eC2MATCH_ACTIONTYPE.ACTIVESKILL);
		}
	}

	/// <summary>
	/// False when the enemy has no GK card.
	/// </summary>
	private bool SetEnemyGKActiveGuard(User EnemyPlayer)
	{
		BattleCard gKBattleCard = CardPanelManager.Instance.GetGKBattleCard(EnemyPlayer);
		if (gKBattleCard != null)
		{
			return gKBattleCard.SetEnableActiveGoalKeeperGuard();
		}
		return false;
	}

	/// <summary>
	/// Runs the follow-up auto play after the effect bar, then resets the skill gauge again.
	/// </summary>
	private void ActionEndShowEffectBar()
	{
		Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(m_CardInfo.data.CharInfo.Skill_Main_ID);
		SK_Con_Base sK_Con_Base = BattleSkillManager.Instance.IsAutoPlayAfterActiveSkill(skill, CardPanelManager.Instance.m_BattleActionCard);
		if (sK_Con_Base != null)
		{
			sK_Con_Base.ExecuteAutoPlayByActiveSkill(this);
		}
		m_CardInfo.InitSkillATB();
	}

	/// <summary>
	/// After a targeted skill's zoom-out, turns on target selection. Auto play and the rival pick a
	/// target and click it through code. The user gets highlighted targets on the enemy side or on
	/// their own side; on their own side the caster is not a target. Other target sections stop
	/// after the reset.
	/// </summary>
	private void TargetSkillEndZoomOutAction(UITweener tween)
	{
		CardPanelManager.Instance.SkillTargetCard = null;
		CardPanelManager.Instance.TargetListBackToOrigin();
		CardPanelManager.Instance.MoveOutCardsBackToOrigin();
		BattlePanelManager.Instance.EnableZoomEffect(false);
		BackBarPanelManager.Instance.DisableAllCommandBG();
		Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(m_CardInfo.data.CharInfo.Skill_Main_ID);
		CardPanelManager.Instance.SelectSkillTarget = true;
		User user;
		if (m_Owner == Singleton<BattleInfo>.Instance.UserPlayer)
		{
			user = Singleton<BattleInfo>.Instance.RivalPlayer;
		}
		else
		{
			user = Singleton<BattleInfo>.Instance.UserPlayer;
		}
		eSKTARGET targetSection = (eSKTARGET)skill.Sk_Target_Section;
		if (targetSection == eSKTARGET.SK_Tar_EnemyTarget)
		{
			if (BattleAutoAIManager.Instance.m_EnableAuto || Singleton<BattleInfo>.Instance.RivalPlayer == m_Owner)
			{
				BattleCard validActiveSkillEnemyTargetCard = CardPanelManager.Instance.GetValidActiveSkillEnemyTargetCard(user, this);
				if (validActiveSkillEnemyTargetCard != null)
				{
					validActiveSkillEnemyTargetCard.TargetCardClick(validActiveSkillEnemyTargetCard.gameObject);
				}
				else
				{
					Debug.Log("Can't Find Enemy Target ~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");
				}
			}
			else
			{
				CardPanelManager.Instance.SetEnableTargetStatusAllCard(user);
				CardPanelManager.Instance.SetEnableTargetEffect(user);
				CardPanelManager.Instance.SetDisableTargetEffect(m_Owner);
			}
		}
		else
		{
			if (targetSection != eSKTARGET.SK_Tar_OwnerTarget)
			{
				return;
			}
			if (BattleAutoAIManager.Instance.m_EnableAuto || Singleton<BattleInfo>.Instance.RivalPlayer == m_Owner)
			{
				BattleCard validActivePassSkillTargetCard = CardPanelManager.Instance.GetValidActivePassSkillTargetCard(m_Owner, this);
				if (validActivePassSkillTargetCard != null)
				{
					validActivePassSkillTargetCard.TargetCardClick(validActivePassSkillTargetCard.gameObject);
				}
				else
				{
					Debug.Log("Can't Find LongPass Reciever~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");
				}
			}
			else
			{
				CardPanelManager.Instance.SetEnableTargetStatusAllCard(m_Owner);
				SetDisableTarget();
				CardPanelManager.Instance.SetEnableTargetEffect(m_Owner);
				CardPanelManager.Instance.SetDisableTargetEffect(user);
			}
		}
	}

	/// <summary>
	/// After an untargeted skill, shows its icon when it has one, returns the cards and starts the
	/// skill effects.
	/// </summary>
	private void NonTargetSkillEndZoomOutAction(UITweener tween)
	{
		Skill activeSkill = CardPanelManager.Instance.m_BattleActionCard.m_CardInfo.data.ActiveSkill;
		if (BattleSkillManager.Instance.IsValidActiveCardSkillEffectIcon(activeSkill))
		{
			SkillPanelManager.Instance.CreateActiveSkillEffectIcon(CardPanelManager.Instance.m_BattleActionCard.m_CardInfo);
		}
		CardPanelManager.Instance.ShowAllCardSkillEffectIcon(true);
		CardPanelManager.Instance.TargetListBackToOrigin();
		CardPanelManager.Instance.MoveOutCardsBackToOrigin();
		BattlePanelManager.Instance.EnableZoomEffect(false);
		BackBarPanelManager.Instance.DisableAllCommandBG();
		SkillPanelManager.Instance.StartSkillEffect();
		BattlePanelManager.Instance.ShowActiveSkillInfo(false);
	}

	/// <summary>
	/// Gives the acting card another action at once: a full gauge (3000, the gauge maximum), the
	/// one-more-action flag and a priority bump, then rebuilds the action order.
	/// </summary>
	private void EndShowSkillEffect()
	{
		SkillPanelManager.Instance.ClearActiveSkillEffectIcon();
		CardPanelManager.Instance.HideCardSkillEffectIconBG(Singleton<BattleInfo>.Instance.UserPlayer);
		CardPanelManager.Instance.HideCardSkillEffectIconBG(Singleton<BattleInfo>.Instance.RivalPlayer);
		CardPanelManager.Instance.SelectSkillTarget = false;
		CardPanelManager.Instance.m_BattleActionCard.m_CardInfo.ATB = 3000;
		CardPanelManager.Instance.m_BattleActionCard.m_CardInfo.ActiveSkillOneMoreAction = true;
		CardPanelManager.Instance.m_BattleActionCard.UpdateATB();
		CardPanelManager.Instance.m_BattleActionCard.m_CardInfo.Priority++;
		CardPanelManager.Instance.SetActionOrderList();
		CardPanelManager.Instance.CardsUpdateSkillEffectIcon(Singleton<BattleInfo>.Instance.UserPlayer);
		CardPanelManager.Instance.CardsUpdateSkillEffectIcon(Singleton<BattleInfo>.Instance.RivalPlayer);
		CardPanelManager.Instance.DestroyActiveSkillEffect(Singleton<BattleInfo>.Instance.UserPlayer);
		CardPanelManager.Instance.DestroyActiveSkillEffect(Singleton<BattleInfo>.Instance.RivalPlayer);
		// A line-push card does not get the extra action. The priority bump is undone, the ball
		// passes to the teammate with the highest gauge when there is one, and that teammate
		// becomes the action card.
		if (CardPanelManager.Instance.m_BattleActionCard.LinePush)
		{
			CardPanelManager.Instance.m_BattleActionCard.m_CardInfo.Priority--;
			CardPanelManager.Instance.m_BattleActionCard.m_CardInfo.ActiveSkillOneMoreAction = false;
			BattleCard highestATBCard = CardPanelManager.Instance.GetHighestATBCard(CardPanelManager.Instance.m_BattleActionCard.m_Owner, CardPanelManager.Instance.m_BattleActionCard);
			if (highestATBCard != null)
			{
				CardPanelManager.Instance.SetBallMove(CardPanelManager.Instance.m_BattleActionCard, highestATBCard, EndBallMoveCardToCardByLinePushCard, EndBallPassByLinePush);
				CardPanelManager.Instance.m_BattleActionCard = highestATBCard;
			}
			else
			{
				CardPanelManager.Instance.SetStartAllCardATB();
				BattlePlayManager.Instance.SetRoundTick(true);
			}
		}
		else
		{
			CardPanelManager.Instance.SetStartAllCardATB();
			BattlePlayManager.Instance.SetRoundTick(true);
		}
		// Ends any line push on the card whose skill just finished.
		InitLinePushCard(false, m_Owner.m_CurrentPosition);
	}

	/// <summary>
	/// End of an auto-play skill effect: the acting card finishes its turn and returns to place.
	/// </summary>
	private void EndShowAutoPlaySkillEffect()
	{
		CardPanelManager.Instance.SelectSkillTarget = false;
		CardPanelManager.Instance.m_BattleActionCard.SetActionOrderEnd();
		CardPanelManager.Instance.m_BattleActionCard.BackToOrigin();
		CardPanelManager.Instance.CardsUpdateSkillEffectIcon(Singleton<BattleInfo>.Instance.UserPlayer);
		CardPanelManager.Instance.CardsUpdateSkillEffectIcon(Singleton<BattleInfo>.Instance.RivalPlayer);
		InitLinePushCard(false, m_Owner.m_CurrentPosition);
	}

	public void EndBallMoveCardToCardByLinePushCard(UITweener tween)
	{
		CardPanelManager.Instance.m_BattleActionCard.SetReceiveBall(BattlePlayManager.Instance.BallOwnCard, EndReceiveCardBounce);
		CSoundManager.Instance.PlaySound("snd_match_pass_part2");
	}

	/// <summary>
	/// After the line-push pass, the new action card holds the ball. The gauges restart 0.2 s
	/// later.
	/// </summary>
	private void EndBallPassByLinePush()
	{
		BattlePlayManager.Instance.BallOwnCard = CardPanelManager.Instance.m_BattleActionCard;
		BattlePlayManager.Instance.SetBallOwner(BattlePlayManager.Instance.BallOwnCard);
		StartCoroutine(StartBattlePlay());
	}

	private IEnumerator StartBattlePlay()
	{
		yield return new WaitForSeconds(0.2f);
		CardPanelManager.Instance.SetStartAllCardATB();
		BattlePlayManager.Instance.SetRoundTick(true);
	}

	/// <summary>
	/// Called on the target (this). Adds the damage it takes from AttackCard to Damage. The rate is
	/// the element bonus, plus the critical rate when the target was hit critically, plus the GK
	/// bonus. Base is ATK plus data.Attack times the target's reduction rate. The sum is split over
	/// TargetCount with integer division, passed through BattlePlayManager, cut by 30% for a GK,
	/// then adjusted by skills.
	/// </summary>
	public void SetAttackDamage(BattleCard AttackCard, BattleCard TargetCard, int TargetCount)
	{
		float elementWinRateDamage = 0f;
		if (BattlePlayManager.Instance.GetResultElement(AttackCard.m_CardInfo.data.CharInfo.Ch_Element, TargetCard.m_CardInfo.data.CharInfo.Ch_Element) == eRESULT_ELEMENT.WIN)
		{
			elementWinRateDamage = BattlePlayManager.Instance.GetElementWinRateDamage(AttackCard.m_CardInfo);
		}
		float damageRate = ((!TargetCard.m_CardInfo.AttackedCritical) ? elementWinRateDamage : (elementWinRateDamage + GetRateCriticalDamage(AttackCard.m_CardInfo, TargetCard.m_CardInfo, 0.5f)));
		if (TargetCard.IsGK())
		{
			damageRate += AttackCard.m_CardInfo.AddIncRateDamageToGK;
		}
		AttackCard.m_CardInfo.TargetCount = TargetCount;
		int baseAtk = AttackCard.m_CardInfo.ATK;
		baseAtk += (int)(AttackCard.m_CardInfo.data.Attack * TargetCard.m_CardInfo.DecRateInflictedRateAtkSteal);
		int rateBonus = (int)(baseAtk * damageRate);
		// For example, base 210 at rate 0.5 gives 210 + 105 = 315. With 2 targets that is 157.
		int damage = (baseAtk + rateBonus) / TargetCount;
		int cardAttackDamage = BattlePlayManager.Instance.GetCardAttackDamage(AttackCard.m_CardInfo, damage, m_CardInfo);
		if (TargetCard.IsGK())
		{
			// For example, 100 becomes 100 - 30 = 70.
			cardAttackDamage -= (int)(cardAttackDamage * 0.3f);
		}
		int damageBySkill = m_CardInfo.GetDamageBySkill(AttackCard.m_CardInfo, TargetCard.m_CardInfo, cardAttackDamage);
		Damage += damageBySkill;
	}

	/// <summary>
	/// Same as SetAttackDamage but with STEAL stats and the steal damage formula.
	/// </summary>
	public void SetStealDamage(BattleCard StealCard, BattleCard TargetCard, int TargetCount)
	{
		float elementWinRateDamage = 0f;
		if (BattlePlayManager.Instance.GetResultElement(StealCard.m_CardInfo.data.CharInfo.Ch_Element, TargetCard.m_CardInfo.data.CharInfo.Ch_Element) == eRESULT_ELEMENT.WIN)
		{
			elementWinRateDamage = BattlePlayManager.Instance.GetElementWinRateDamage(StealCard.m_CardInfo);
		}
		float damageRate = ((!TargetCard.m_CardInfo.AttackedCritical) ? elementWinRateDamage : (elementWinRateDamage + GetRateCriticalDamage(StealCard.m_CardInfo, TargetCard.m_CardInfo, 0.5f)));
		if (TargetCard.IsGK())
		{
			damageRate += StealCard.m_CardInfo.AddIncRateDamageToGK;
		}
		StealCard.m_CardInfo.TargetCount = TargetCount;
		int baseSteal = StealCard.m_CardInfo.STEAL;
		baseSteal += (int)(StealCard.m_CardInfo.data.Steal * TargetCard.m_CardInfo.DecRateInflictedRateAtkSteal);
		int rateBonus = (int)(baseSteal * damageRate);
		int damage = (baseSteal + rateBonus) / TargetCount;
		int cardStealDamage = BattlePlayManager.Instance.GetCardStealDamage(StealCard.m_CardInfo, damage, m_CardInfo);
		if (TargetCard.IsGK())
		{
			cardStealDamage -= (int)(cardStealDamage * 0.3f);
		}
		int damageBySkill = m_CardInfo.GetDamageBySkill(StealCard.m_CardInfo, TargetCard.m_CardInfo, cardStealDamage);
		Damage += damageBySkill;
	}

	/// <summary>
	/// Same as SetAttackDamage except that a GK target takes 50% more instead of 30% less. For
	/// example, 100 becomes 150.
	/// </summary>
	public void SetShootDamage(BattleCard AttackCard, BattleCard TargetCard, int TargetCount)
	{
		float elementWinRateDamage = 0f;
		if (BattlePlayManager.Instance.GetResultElement(AttackCard.m_CardInfo.data.CharInfo.Ch_Element, TargetCard.m_CardInfo.data.CharInfo.Ch_Element) == eRESULT_ELEMENT.WIN)
		{
			elementWinRateDamage = BattlePlayManager.Instance.GetElementWinRateDamage(AttackCard.m_CardInfo);
		}
		float damageRate = ((!TargetCard.m_CardInfo.AttackedCritical) ? elementWinRateDamage : (elementWinRateDamage + GetRateCriticalDamage(AttackCard.m_CardInfo, TargetCard.m_CardInfo, 0.5f)));
		if (TargetCard.IsGK())
		{
			damageRate += AttackCard.m_CardInfo.AddIncRateDamageToGK;
		}
		AttackCard.m_CardInfo.TargetCount = TargetCount;
		int baseAtk = AttackCard.m_CardInfo.ATK;
		baseAtk += (int)(AttackCard.m_CardInfo.data.Attack * TargetCard.m_CardInfo.DecRateInflictedRateAtkSteal);
		int rateBonus = (int)(baseAtk * damageRate);
		int damage = (baseAtk + rateBonus) / TargetCount;
		int cardAttackDamage = BattlePlayManager.Instance.GetCardAttackDamage(AttackCard.m_CardInfo, damage, m_CardInfo);
		if (TargetCard.IsGK())
		{
			cardAttackDamage += (int)(cardAttackDamage * 0.5f);
		}
		int damageBySkill = m_CardInfo.GetDamageBySkill(AttackCard.m_CardInfo, TargetCard.m_CardInfo, cardAttackDamage);
		Damage += damageBySkill;
	}

	/// <summary>
	/// Same as SetShootDamage. It divides by AttackCard's TargetCount, which was just set to
	/// TargetCount.
	/// </summary>
	public void SetMiddleShootDamage(BattleCard AttackCard, BattleCard TargetCard, int TargetCount)
	{
		float elementWinRateDamage = 0f;
		if (BattlePlayManager.Instance.GetResultElement(AttackCard.m_CardInfo.data.CharInfo.Ch_Element, TargetCard.m_CardInfo.data.CharInfo.Ch_Element) == eRESULT_ELEMENT.WIN)
		{
			elementWinRateDamage = BattlePlayManager.Instance.GetElementWinRateDamage(AttackCard.m_CardInfo);
		}
		float damageRate = ((!TargetCard.m_CardInfo.AttackedCritical) ? elementWinRateDamage : (elementWinRateDamage + GetRateCriticalDamage(AttackCard.m_CardInfo, TargetCard.m_CardInfo, 0.5f)));
		if (TargetCard.IsGK())
		{
			damageRate += AttackCard.m_CardInfo.AddIncRateDamageToGK;
		}
		AttackCard.m_CardInfo.TargetCount = TargetCount;
		int baseAtk = AttackCard.m_CardInfo.ATK;
		baseAtk += (int)(AttackCard.m_CardInfo.data.Attack * TargetCard.m_CardInfo.DecRateInflictedRateAtkSteal);
		int rateBonus = (int)(baseAtk * damageRate);
		int damage = (baseAtk + rateBonus) / AttackCard.m_CardInfo.TargetCount;
		int cardAttackDamage = BattlePlayManager.Instance.GetCardAttackDamage(AttackCard.m_CardInfo, damage, m_CardInfo);
		if (TargetCard.IsGK())
		{
			cardAttackDamage += (int)(cardAttackDamage * 0.5f);
		}
		int damageBySkill = m_CardInfo.GetDamageBySkill(AttackCard.m_CardInfo, TargetCard.m_CardInfo, cardAttackDamage);
		Damage += damageBySkill;
	}

	/// <summary>
	/// Damage a target returns to AttackCard, which is also this card at the call sites. The
	/// element bonus applies when this card loses to the target. The critical comes from
	/// AttackCard's list at TargetIndex. The damage is not split by target count and is added to
	/// AttackCard.Damage.
	/// </summary>
	public void SetDamageByAttack(BattleCard AttackCard, BattleCard TargetCard, int TargetCount = 1, int TargetIndex = 0)
	{
		float elementWinRateDamage = 0f;
		if (BattlePlayManager.Instance.GetResultElement(m_CardInfo.data.CharInfo.Ch_Element, TargetCard.m_CardInfo.data.CharInfo.Ch_Element) == eRESULT_ELEMENT.LOSE)
		{
			elementWinRateDamage = BattlePlayManager.Instance.GetElementWinRateDamage(TargetCard.m_CardInfo);
		}
		float damageRate = ((!AttackCard.IsCriticaled(TargetIndex)) ? elementWinRateDamage : (elementWinRateDamage + GetRateCriticalDamage(TargetCard.m_CardInfo, AttackCard.m_CardInfo, 0.5f)));
		if (AttackCard.IsGK())
		{
			damageRate += TargetCard.m_CardInfo.AddIncRateDamageToGK;
		}
		TargetCard.m_CardInfo.TargetCount = TargetCount;
		int baseAtk = TargetCard.m_CardInfo.ATK;
		baseAtk += (int)(TargetCard.m_CardInfo.data.Attack * AttackCard.m_CardInfo.DecRateInflictedRateAtkSteal);
		int rateBonus = (int)(baseAtk * damageRate);
		int damage = baseAtk + rateBonus;
		int damageByAttack = BattlePlayManager.Instance.GetDamageByAttack(TargetCard.m_CardInfo, damage, m_CardInfo);
		int damageBySkill = AttackCard.m_CardInfo.GetDamageBySkill(TargetCard.m_CardInfo, AttackCard.m_CardInfo, damageByAttack);
		AttackCard.Damage += damageBySkill;
	}

	/// <summary>
	/// Same as SetDamageByAttack with STEAL stats and the steal damage formula.
	/// </summary>
	public void SetDamageBySteal(BattleCard StealCard, BattleCard TargetCard, int TargetCount = 1, int TargetIndex = 0)
	{
		float elementWinRateDamage = 0f;
		if (BattlePlayManager.Instance.GetResultElement(m_CardInfo.data.CharInfo.Ch_Element, TargetCard.m_CardInfo.data.CharInfo.Ch_Element) == eRESULT_ELEMENT.LOSE)
		{
			elementWinRateDamage = BattlePlayManager.Instance.GetElementWinRateDamage(TargetCard.m_CardInfo);
		}
		float damageRate = ((!StealCard.IsCriticaled(TargetIndex)) ? elementWinRateDamage : (elementWinRateDamage + GetRateCriticalDamage(TargetCard.m_CardInfo, StealCard.m_CardInfo, 0.5f)));
		if (StealCard.IsGK())
		{
			damageRate += TargetCard.m_CardInfo.AddIncRateDamageToGK;
		}
		TargetCard.m_CardInfo.TargetCount = TargetCount;
		int baseSteal = TargetCard.m_CardInfo.STEAL;
		baseSteal += (int)(TargetCard.m_CardInfo.data.Steal * StealCard.m_CardInfo.DecRateInflictedRateAtkSteal);
		int rateBonus = (int)(baseSteal * damageRate);
		int damage = baseSteal + rateBonus;
		int damageBySteal = BattlePlayManager.Instance.GetDamageBySteal(TargetCard.m_CardInfo, damage, m_CardInfo);
		int damageBySkill = StealCard.m_CardInfo.GetDamageBySkill(TargetCard.m_CardInfo, StealCard.m_CardInfo, damageBySteal);
		StealCard.Damage += damageBySkill;
	}

	/// <summary>
	/// Sum of both rates and the default, floored at 0. For example, 0.2 - 0.3 + 0.5 = 0.4, and
	/// -0.9 + 0 + 0.5 gives 0.
	/// </summary>
	private float GetRateCriticalDamage(Card AttackCardInfo, Card TargetCardInfo, float fDefaultRateCriticalDamage)
	{
		float rate = AttackCardInfo.RateCriticalDamage + TargetCardInfo.DecRateInflictedCriticalDamage + fDefaultRateCriticalDamage;
		if (rate < 0f)
		{
			rate = 0f;
		}
		return rate;
	}

	/// <summary>
	/// Applies the pending damage. UpdateHP reads it before it is cleared, and EndActionDecrease
	/// runs when the red bar settles.
	/// </summary>
	public void DecreaseHPByDamage()
	{
		m_CardInfo.HP -= Damage;
		UpdateHP(Damage, true, EndActionDecrease);
		Damage = 0;
	}

	/// <summary>
	/// After the bar animation, heals RecoverHPByDamage times the damage dealt, capped at half of
	/// MaxHP. For example, rate 0.5 and 2000 dealt against MaxHP 1000 heals 500. The skill-only
	/// recovery is only recorded as an effect to show. The per-action combat fields are then
	/// cleared.
	/// </summary>
	private void EndActionDecrease()
	{
		float recoverHP = m_CardInfo.RecoverHPByDamage * m_CardInfo.InflictDamage;
		if (recoverHP > m_CardInfo.MaxHP * 0.5f)
		{
			recoverHP = m_CardInfo.MaxHP * 0.5f;
		}
		m_CardInfo.HP += recoverHP;
		m_LabelHP.text = ((int)Mathf.Ceil(m_CardInfo.HP)).ToString();
		float skillRecoverHP = m_CardInfo.RecoverHPByDamageOnlySkill * m_CardInfo.InflictDamage;
		if (skillRecoverHP > 0f)
		{
			ShowRecoverHPSkillEffectAtCreate((int)skillRecoverHP);
			CardSkillEffect item = new CardSkillEffect(eSKEFFECT.SK_Eff_IncHP, skillRecoverHP);
			m_CardInfo.AddShowCardSkillEffect(item);
		}
		UpdateIncHP();
		m_CardInfo.InflictDamage = 0;
		m_CardInfo.TargetCount = 0;
		m_CardInfo.Critical = false;
		m_CardInfo.CriticalAtk = 0f;
		m_CardInfo.AttackedCritical = false;
		UpdateSkillEffectIcon();
		if (IsGK())
		{
			SetHPRedFlash();
		}
		CardPanelManager.Instance.ShowAllCardSkillEffectIcon(false);
	}

	public void SetFightWhiteFlash()
	{
		m_FightFlash.gameObject.SetActive(true);
		m_FightFlash.GetComponent<TweenAlpha>().Reset();
		m_FightFlash.GetComponent<TweenAlpha>().Play(true);
		m_FightFlash.GetComponent<TweenAlpha>().onFinished = EndFightFlash;
	}

	public void EndFightFlash(UITweener tween)
	{
		m_FightFlash.gameObject.SetActive(false);
	}

	public void SetFightBrokenFlash()
	{
		m_BrokenFlash.SetActive(true);
		UISpriteAnimationInstant component = m_BrokenFlash.transform.Find("SprAnimEffect").GetComponent<UISpriteAnimationInstant>();
		component.Reset();
		component.OnFinished = EndFightBrokenFlash;
	}

	private void EndFightBrokenFlash()
	{
		m_BrokenFlash.SetActive(false);
	}

	/// <summary>
	/// Shows or hides the ball marker. Turning it on restarts its animation.
	/// </summary>
	public void EnableBallOwnAnim(bool bEnable)
	{
		m_ParentBallOwn.gameObject.SetActive(bEnable);
		if (bEnable)
		{
			m_ParentBallOwn.GetComponentInChildren<UISpriteAnimation>().Reset();
		}
	}

	/// <summary>
	/// Ends the line push unless bAgainLinePush is set and the position is not GK. Ending it
	/// removes the card from the action order. It sets PassAfterLineAction unless this was a pass
	/// or either counter flag is set.
	/// </summary>
	public void InitLinePushCard(bool bAgainLinePush, eBATTLEPLAY_POSITION eBattlePosition, bool bPass = false)
	{
		if ((!bAgainLinePush || eBattlePosition == eBATTLEPLAY_POSITION.POS_GK) && LinePush)
		{
			CardPanelManager.Instance.m_ActionOrderList.Remove(m_CardInfo);
			m_CardInfo.m_Status &= ~CARDSTATUS.LINEPUSH;
			LinePush = false;
			if (!bPass && !BattlePlayManager.Instance.CounterAttack && !BattlePlayManager.Instance.CounterByAttackSteal)
			{
				PassAfterLineAction = true;
			}
			m_bCardUp = false;
		}
	}

	/// <summary>
	/// Nudges the card 20 units away from ReceiveCard over 0.1 s, then calls EndBallPassMove.
	/// </summary>
	public void BallPassMove(UITweener.OnFinished EndBallPassMove, BattleCard ReceiveCard)
	{
		float nudgeX = ((!(ReceiveCard.transform.localPosition.x > m_transform.localPosition.x)) ? 20f : (-20f));
		TweenPosition tweenPosition = TweenPosition.Begin(base.gameObject, 0.1f, m_transform.localPosition + Vector3.right * nudgeX);
		tweenPosition.onFinished = EndBallPassMove;
	}

	/// <summary>
	/// The same nudge away from PassCard, ending in EndReceiveCardBounce.
	/// </summary>
	public void SetReceiveBall(BattleCard PassCard, UITweener.OnFinished EndReceiveCardBounce)
	{
		float nudgeX = ((!(PassCard.transform.localPosition.x > m_transform.localPosition.x)) ? 20f : (-20f));
		TweenPosition tweenPosition = TweenPosition.Begin(base.gameObject, 0.1f, m_transform.localPosition + Vector3.right * nudgeX);
		tweenPosition.onFinished = EndReceiveCardBounce;
	}

	/// <summary>
	/// Returns to origin x and y but at depth -20.
	/// </summary>
	public void BackToOriginActionDepthZ()
	{
		Vector3 to = new Vector3(m_OriginPos.x, m_OriginPos.y, -20f);
		TweenPosition tweenPosition = TweenPosition.Begin(base.gameObject, 0.2f, to);
		tweenPosition.method = UITweener.Method.EaseInOut;
	}

	/// <summary>
	/// Dips 10 units and back once.
	/// </summary>
	public void SetLongPassReceiveBall()
	{
		Vector3 to = m_transform.localPosition + Vector3.up * -10f;
		TweenPosition tweenPosition = TweenPosition.Begin(base.gameObject, 0.1f, to);
		tweenPosition.method = UITweener.Method.EaseInOut;
		tweenPosition.style = UITweener.Style.PingPongLimitedCount;
		tweenPosition.pingPongCount = 1;
	}

	/// <summary>
	/// Shot wind-up: the card moves by ar_fShootPos, grows to 1.4 and tilts 15 degrees over 0.5 s,
	/// then calls EndShootMove. Ball marker and bounce are turned off.
	/// </summary>
	public void SetShootMove(UITweener.OnFinished EndShootMove)
	{
		BattlePanelManager.Instance.ShowPrepareShootBall(this);
		Vector3 to = new Vector3(m_transform.localPosition.x + ar_fShootPos[0], m_transform.localPosition.y + ar_fShootPos[1], m_transform.localPosition.z);
		TweenPosition tweenPosition = TweenPosition.Begin(base.gameObject, 0.5f, to);
		tweenPosition.delay = 0f;
		tweenPosition.method = UITweener.Method.EaseInOut;
		tweenPosition.onFinished = EndShootMove;
		Vector3 to2 = new Vector3(1.4f, 1.4f, 1f);
		TweenScale tweenScale = TweenScale.Begin(base.gameObject, 0.5f, to2);
		tweenScale.delay = 0f;
		tweenScale.method = UITweener.Method.EaseInOut;
		Quaternion to3 = Quaternion.Euler(0f, 0f, 15f);
		TweenRotation tweenRotation = TweenRotation.Begin(base.gameObject, 0.5f, to3);
		tweenRotation.delay = 0f;
		tweenRotation.method = UITweener.Method.EaseInOut;
		EnableBallOwnAnim(false);
		SetBounce(false);
	}

	/// <summary>
	/// Long-pass wind-up, with offset, scale and tilt taken from the Player row or the other row.
	/// </summary>
	public void SetLongPassMove(UITweener.OnFinished EndLongPassMove)
	{
		int row = ((m_Owner is Player) ? 0 : 1);
		Vector3 to = new Vector3(m_transform.localPosition.x + ar_LongPassPos[row, 0], m_transform.localPosition.y + ar_LongPassPos[row, 1], m_transform.localPosition.z);
		TweenPosition tweenPosition = TweenPosition.Begin(base.gameObject, 0.5f, to);
		tweenPosition.delay = 0f;
		tweenPosition.method = UITweener.Method.EaseInOut;
		tweenPosition.onFinished = EndLongPassMove;
		float scale = ar_LongPassScale[row];
		Vector3 to2 = new Vector3(scale, scale, 1f);
		TweenScale tweenScale = TweenScale.Begin(base.gameObject, 0.5f, to2);
		tweenScale.delay = 0f;
		tweenScale.method = UITweener.Method.EaseInOut;
		float z = ar_LongPassRot[row];
		Quaternion to3 = Quaternion.Euler(0f, 0f, z);
		TweenRotation tweenRotation = TweenRotation.Begin(base.gameObject, 0.5f, to3);
		tweenRotation.delay = 0f;
		tweenRotation.method = UITweener.Method.EaseInOut;
		EnableBallOwnAnim(false);
		SetBounce(false);
		SWFPanelManager.Instance.ShowLongPassBall(true, this);
	}

	/// <summary>
	/// Reverses the wind-up offset from the current position in 0.07 s and returns the target
	/// position. Called after SetShootMove finishes, it lands back on the starting spot.
	/// </summary>
	public Vector3 SetBackBeforeShoot()
	{
		Vector3 vector = new Vector3(m_transform.localPosition.x - ar_fShootPos[0], m_transform.localPosition.y - ar_fShootPos[1], m_transform.localPosition.z);
		TweenPosition tweenPosition = TweenPosition.Begin(base.gameObject, 0.07f, vector);
		tweenPosition.delay = 0f;
		tweenPosition.method = UITweener.Method.EaseInOut;
		tweenPosition.onFinished = null;
		TweenScale tweenScale = TweenScale.Begin(base.gameObject, 0.07f, m_OriginScale);
		tweenScale.delay = 0f;
		tweenScale.method = UITweener.Method.EaseInOut;
		TweenRotation tweenRotation = TweenRotation.Begin(base.gameObject, 0.07f, Quaternion.Euler(Vector3.zero));
		tweenRotation.delay = 0f;
		tweenRotation.method = UITweener.Method.EaseInOut;
		return vector;
	}

	/// <summary>
	/// Reverses the long-pass offset in 0.05 s and restores scale and rotation.
	/// </summary>
	public void SetBackBeforeLongPass()
	{
		EnableBallOwnAnim(false);
		int row = ((m_Owner is Player) ? 0 : 1);
		Vector3 to = new Vector3(m_transform.localPosition.x - ar_LongPassPos[row, 0], m_transform.localPosition.y - ar_LongPassPos[row, 1], m_transform.localPosition.z);
		TweenPosition tweenPosition = TweenPosition.Begin(base.gameObject, 0.05f, to);
		tweenPosition.delay = 0f;
		tweenPosition.method = UITweener.Method.EaseInOut;
		tweenPosition.onFinished = null;
		TweenScale tweenScale = TweenScale.Begin(base.gameObject, 0.05f, m_OriginScale);
		tweenScale.delay = 0f;
		tweenScale.method = UITweener.Method.EaseInOut;
		TweenRotation tweenRotation = TweenRotation.Begin(base.gameObject, 0.05f, Quaternion.Euler(Vector3.zero));
		tweenRotation.delay = 0f;
		tweenRotation.method = UITweener.Method.EaseInOut;
	}

	/// <summary>
	/// The text key depends on whether the supporting card shares a position with the target list.
	/// </summary>
	public void SetTeamwork(bool bEnable, bool bIsSamePosInTargetList)
	{
		m_ParentTeamwork.gameObject.SetActive(bEnable);
		string arg = ((!bIsSamePosInTargetList) ? "ui_battle_supporteffect2" : "ui_battle_supporteffect1");
		UIPauseSpriteAnimation component = m_ParentTeamwork.Find("SprTeamwork").GetComponent<UIPauseSpriteAnimation>();
		component.Reset();
		component.SetActionLastIndex(EndTeamwork);
		UILabel component2 = m_ParentTeamwork.Find("LabelTeamwork").GetComponent<UILabel>();
		component2.text = SingletonBehaviour<DBManager>.Instance.GetText(arg);
	}

	private void EndTeamwork()
	{
		m_ParentTeamwork.gameObject.SetActive(false);
	}

	public void SetInvalidDEF(bool bEnable)
	{
		m_ParentInvalidDEF.gameObject.SetActive(bEnable);
		m_ParentInvalidDEF.Find("Label").GetComponent<UILabel>().text = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_match_defense_impossible");
		UIPauseSpriteAnimation component2 = m_ParentInvalidDEF.Find("SprInvalidDef").GetComponent<UIPauseSpriteAnimation>();
		component2.Reset();
		component2.SetActionLastIndex(EndInvalidDEF);
	}

	private void EndInvalidDEF()
	{
		m_ParentInvalidDEF.gameObject.SetActive(false);
	}

	/// <summary>
	/// PassReceiveCard may have been cleared. It is then found again from PassReceiveCardCheck.
	/// </summary>
	public void EndBallMoveCardToCardByPass(UITweener tween)
	{
		if (BattlePlayManager.Instance.PassReceiveCard == null)
		{
			BattlePlayManager.Instance.PassReceiveCard = CardPanelManager.Instance.FindBattleCard(BattlePlayManager.Instance.PassReceiveCardCheck);
		}
		BattlePlayManager.Instance.PassReceiveCard.SetReceiveBall(BattlePlayManager.Instance.BallOwnCard, EndReceiveCardBounce);
		CSoundManager.Instance.PlaySound("snd_match_pass_part2");
	}

	/// <summary>
	/// The tween belongs to the receiving card, which returns to its origin at front depth.
	/// </summary>
	private void EndReceiveCardBounce(UITweener tween)
	{
		BattleCard component = tween.GetComponent<BattleCard>();
		component.BackToOriginActionDepthZ();
		CardPanelManager.Instance.PlayBallMovePutGround();
	}

	/// <summary>
	/// Finishes a pass. The receiver gains the pass gauge bonus and the pass effect, unless the
	/// flag says to skip it, and becomes the ball holder. The gauges restart. With no receiver, the
	/// gauges just restart.
	/// </summary>
	private void EndBallPass()
	{
		BattleCard battleCard = BattlePlayManager.Instance.PassReceiveCard;
		if (battleCard == null)
		{
			battleCard = CardPanelManager.Instance.FindBattleCard(BattlePlayManager.Instance.PassReceiveCardCheck);
			BattlePlayManager.Instance.PassReceiveCard = battleCard;
		}
		if (battleCard == null)
		{
			BattleSceneManager.Instance.ReStartATB(null);
			return;
		}
		int incAGByPass = BattlePlayManager.Instance.GetIncAGByPass();
		battleCard.m_CardInfo.ATB += incAGByPass;
		if (!battleCard.m_CardInfo.IgnoreNormalPassEffect)
		{
			battleCard.ShowPassEffect(incAGByPass, battleCard.m_CardInfo.IncATKByPass);
		}
		battleCard.m_CardInfo.IgnoreNormalPassEffect = false;
		battleCard.UpdateATB();
		battleCard.ShowPassTypeEffect();
		BattlePlayManager.Instance.SetBallOwner(battleCard);
		// Priority is raised only while the order list is rebuilt, so the receiver is ordered
		// first without keeping the raise.
		battleCard.m_CardInfo.Priority++;
		CardPanelManager.Instance.SetActionOrderList();
		battleCard.m_CardInfo.Priority--;
		BattlePlayManager.Instance.PassReceiveCard = null;
		BattleSceneManager.Instance.ReStartATB(null);
	}

	public void ShowPassEffect(int nIncATB, int nIncATK)
	{
		m_EffectByPass.gameObject.SetActive(true);
		m_EffectByPass.SetEffect(nIncATB, nIncATK);
	}

	public void ShowBlockEffect(float fDecRateATB)
	{
		m_EffectByBlock.gameObject.SetActive(true);
		m_EffectByBlock.SetEffect(fDecRateATB);
	}

	/// <summary>
	/// Null-safe: an unbound card is not a GK.
	/// </summary>
	public bool IsGK()
	{
		if (m_CardInfo == null)
		{
			return false;
		}
		return m_CardInfo.IsGK;
	}

	public void ShowReceiveSkillEffectAtCreate()
	{
	}

	/// <summary>
	/// Shows pending skill-effect icons, at most 3 at a time, centered 50 apart. If an icon is
	/// still animating, the method hooks itself to the one with the highest index and waits.
	/// </summary>
	public void ShowCardSkillEffect()
	{
		if (m_ParentCardSkillEffectIcon.childCount != 0)
		{
			CardSkillEffectIcon cardSkillEffectIcon = null;
			int lastIndex = -1;
			foreach (Transform item in m_ParentCardSkillEffectIcon)
			{
				CardSkillEffectIcon component = item.GetComponent<CardSkillEffectIcon>();
				if (component.Index > lastIndex && component.Tween.enabled)
				{
					lastIndex = component.Index;
					cardSkillEffectIcon = component;
				}
			}
			if (cardSkillEffectIcon != null)
			{
				cardSkillEffectIcon.SetLastIndexAction(ShowCardSkillEffect);
				return;
			}
		}
		int unshownCount = 0;
		for (int i = 0; i < m_CardInfo.ShowCardSkillEffectList.Count; i++)
		{
			CardSkillEffect cardSkillEffect = m_CardInfo.ShowCardSkillEffectList[i];
			if (!cardSkillEffect.m_bShowed)
			{
				unshownCount++;
			}
		}
		// For example, 5 pending effects show 3 now. The third icon calls back and shows the
		// remaining 2.
		int batchCount = ((unshownCount < 3) ? unshownCount : 3);
		float firstPosX = UIUtil.GetFirstPositionByCenterAlign(0f, -50f, batchCount);
		int shownCount = 0;
		CardSkillEffectIcon cardSkillEffectIcon2 = null;
		for (int j = 0; j < m_CardInfo.ShowCardSkillEffectList.Count; j++)
		{
			CardSkillEffect cardSkillEffect2 = m_CardInfo.ShowCardSkillEffectList[j];
			if (cardSkillEffect2.m_bShowed)
			{
				continue;
			}
			if (shownCount >= 3)
			{
				continue;
			}
			cardSkillEffect2.m_bShowed = true;
			cardSkillEffectIcon2 = CreateSkillEffectIcon(cardSkillEffect2, m_ParentCardSkillEffectIcon.gameObject, shownCount, firstPosX, -50f);
			if (BattleSkillManager.Instance.IsEffectHP(cardSkillEffect2.m_eEffect))
			{
				SetShowReceiveSkillEffect();
			}
			if (unshownCount > 3 && shownCount == 2)
			{
				cardSkillEffectIcon2.SetLastIndexAction(ShowCardSkillEffect);
			}
			shownCount++;
		}
	}

	/// <summary>
	/// The background colour and ball animation follow the last pending effect, blue for a buff and
	/// orange otherwise. Background and effects are shown only when something is pending.
	/// </summary>
	public void ShowCardSkillEffectBG(bool bActive)
	{
		m_SprCardSkillEffectIconBG.gameObject.SetActive(bActive);
		m_ParentCardSkillEffects.gameObject.SetActive(bActive);
		bool hasUnshown = false;
		if (bActive)
		{
			for (int i = 0; i < m_CardInfo.ShowCardSkillEffectList.Count; i++)
			{
				CardSkillEffect cardSkillEffect = m_CardInfo.ShowCardSkillEffectList[i];
				if (!cardSkillEffect.m_bShowed)
				{
					bool isBuff = BattleSkillManager.Instance.IsSkillEffectBuff(cardSkillEffect.m_eEffect);
					m_SprCardSkillEffectIconBG.spriteName = ((!isBuff) ? "ef_skill_back_org" : "ef_skill_back_blue");
					string namePrefix = ((!isBuff) ? "ef_redball_ani_" : "ef_blueball_ani_");
					foreach (Transform item in m_ParentCardSkillEffects)
					{
						item.GetComponentInChildren<UISpriteAnimation>().namePrefix = namePrefix;
					}
					hasUnshown = true;
				}
			}
		}
		if (bActive)
		{
			m_SprCardSkillEffectIconBG.gameObject.SetActive(hasUnshown);
			m_ParentCardSkillEffects.gameObject.SetActive(hasUnshown);
		}
	}

	public void ShowRecoverHPSkillEffectAtCreate(int nIncHP)
	{
	}

	public void ShowRecoverHPSkillEffect(eSKEFFECT type, float fIncRateHP)
	{
	}

	/// <summary>
	/// Pulses the card to 1.2 once and flashes the highlight for 0.4 s. The finished scale tween is
	/// removed.
	/// </summary>
	public void SetShowReceiveSkillEffect()
	{
		Vector3 to = Vector3.one * 1.2f;
		TweenScale tweenScale = TweenScale.Begin(base.gameObject, 0.2f, to);
		tweenScale.method = UITweener.Method.EaseInOut;
		tweenScale.style = UITweener.Style.PingPongLimitedCount;
		tweenScale.pingPongCount = 1;
		tweenScale.onFinished = EndScaleShowSkillEffect;
		m_EnableSelect.gameObject.SetActive(true);
		m_EnableSelect.GetComponent<TweenAlpha>().Play(true);
		m_EnableSelect.GetComponent<TweenAlpha>().Reset();
		m_EnableSelect.GetComponent<TweenAlpha>().duration = 0.4f;
		m_EnableSelect.GetComponent<TweenAlpha>().onFinished = EndActionOrderAlpha;
	}

	private void EndScaleShowSkillEffect(UITweener tween)
	{
		UnityEngine.Object.Destroy(tween);
	}

	public void SetShowActiveSkillEffect()
	{
		Vector3 to = Vector3.one * 1.2f;
		TweenScale tweenScale = TweenScale.Begin(base.gameObject, 0.2f, to);
		tweenScale.method = UITweener.Method.EaseInOut;
		tweenScale.style = UITweener.Style.PingPongLimitedCount;
		tweenScale.pingPongCount = 1;
		tweenScale.onFinished = EndScaleShowSkillEffect;
		m_EnableSelect.gameObject.SetActive(true);
		m_EnableSelect.GetComponent<TweenAlpha>().Play(true);
		m_EnableSelect.GetComponent<TweenAlpha>().Reset();
		m_EnableSelect.GetComponent<TweenAlpha>().duration = 0.4f;
		m_EnableSelect.GetComponent<TweenAlpha>().onFinished = EndActionOrderAlpha;
	}

	/// <summary>
	/// Fills buff slots SprIcon0 to SprIcon3 with one icon per distinct skill id. Only active
	/// skills or skills with a buff effect count, and only while their lifetime is above zero and
	/// their conditions hold. Unused slots are hidden.
	/// </summary>
	public void UpdateSkillEffectIcon()
	{
		float tweenFactor = m_ParentSkillBuffEffectIcon.Find("SprIcon0").GetComponent<TweenAlpha>().tweenFactor;
		List<int> shownSkillIds = new List<int>();
		foreach (SKCardEffect item in from prop in m_CardInfo.ListSKEffect
			where prop.IsValidConditionList()
			select prop)
		{
			Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(item.SkillId);
			if (skill == null)
			{
				continue;
			}
			if (item.SkillType != eSkType.active && skill.Sk_skill_buffeffect == 0)
			{
				continue;
			}
			if (shownSkillIds.Count >= 4)
			{
				continue;
			}
			if (item.LivedATB <= 0)
			{
				continue;
			}
			bool alreadyShown = false;
			foreach (int shownId in shownSkillIds)
			{
				if (shownId == skill.Sk_ID)
				{
					alreadyShown = true;
				}
			}
			if (!alreadyShown)
			{
				GameObject gameObject = m_ParentSkillBuffEffectIcon.Find(string.Format("SprIcon{0}", shownSkillIds.Count)).gameObject;
				gameObject.SetActive(true);
				gameObject.GetComponent<UISprite>().spriteName = Singleton<ResourceManager>.Instance.GetBuffIconName(item.eSkillEffect);
				gameObject.GetComponent<TweenAlpha>().Play(true);
				gameObject.GetComponent<TweenAlpha>().tweenFactor = CardPanelManager.Instance.m_MessengerAlpha.tweenFactor;
				if (m_ParentPassType.gameObject.activeSelf)
				{
					m_ParentPassType.GetComponent<TweenAlphaGroup>().Play(true);
					m_ParentPassType.GetComponent<TweenAlphaGroup>().tweenFactor = CardPanelManager.Instance.m_MessengerAlpha.tweenFactor;
				}
				shownSkillIds.Add(skill.Sk_ID);
			}
		}
		for (int slot = shownSkillIds.Count; slot < 4; slot++)
		{
			m_ParentSkillBuffEffectIcon.Find(string.Format("SprIcon{0}", slot)).gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Deducts the skill's spirit cost from the owner's pool.
	/// </summary>
	public void ConsumeSkillSpirits(Card SkillCardInfo, Skill SkillData)
	{
		int needSkillSpirits = BattlePlayManager.Instance.GetNeedSkillSpirits(SkillCardInfo);
		m_Owner.BattleSpirits -= needSkillSpirits;
	}

	/// <summary>
	/// False when the card has no active skill.
	/// </summary>
	public bool IsValidSkillSpirits()
	{
		if (m_CardInfo.data.ActiveSkill == null)
		{
			return false;
		}
		int needSkillSpirits = BattlePlayManager.Instance.GetNeedSkillSpirits(m_CardInfo);
		if (m_Owner.BattleSpirits >= needSkillSpirits)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Shared start of the manual commands. It resets priority, rebuilds the order, hides the GK
	/// and skill panels, and advances the log and skill action indexes.
	/// </summary>
	private void BaseCommandClick()
	{
		m_CardInfo.InitPriority();
		CardPanelManager.Instance.SetActionOrderList();
		BattlePanelManager.Instance.m_BattleGKInfo.CloseGKInfo();
		BattlePanelManager.Instance.ShowActiveSkillInfo(false, m_CardInfo);
		BattleLogManager.Instance.IncreaseLogIndex();
		BattleSkillManager.Instance.IncreaseActionIndex();
	}

	/// <summary>
	/// Shared end. It clears one-more-action when the flag asks for it, hides the skill icons and
	/// refreshes the pass badge.
	/// </summary>
	private void BaseCommandClickEnd()
	{
		if (m_CardInfo.NeedInitOneMoreAction)
		{
			m_CardInfo.HaveOneMoreAction = false;
			m_CardInfo.NeedInitOneMoreAction = false;
		}
		CardPanelManager.Instance.ShowAllCardSkillEffectIcon(false);
		ShowPassTypeEffect();
	}

	public void StartBattleAI()
	{
		m_BattleAI.StartBattleAI(this);
	}

	/// <summary>
	/// Rolls this card's critical against TargetCard. During the tutorial the roll always fails.
	/// The chance is CriticalChance minus the target's resist, passed as a percentage. For example,
	/// 0.25 - 0.05 becomes 20. With bEnableTargetCard the result is appended to the target's
	/// AttackedCriticalList and the critical skills fire.
	/// </summary>
	public bool SetCritical(BattleCard TargetCard, bool bEnableTargetCard = false)
	{
		m_CardInfo.Critical = false;
		m_CardInfo.CriticalAtk = 0f;
		TargetCard.m_CardInfo.AttackedCritical = false;
		if (SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL))
		{
			if (bEnableTargetCard)
			{
				TargetCard.m_CardInfo.AttackedCriticalList.Add(TargetCard.m_CardInfo.AttackedCritical);
			}
			return false;
		}
		float critChance = m_CardInfo.CriticalChance + (0f - TargetCard.m_CardInfo.RateCriticalResist);
		if (critChance > 0f && Util.IsSuccessProbability(100, (int)(Mathf.Max(0f, critChance) * 100f)))
		{
			m_CardInfo.Critical = true;
			TargetCard.m_CardInfo.AttackedCritical = true;
			if (bEnableTargetCard)
			{
				if (BattleSkillManager.Instance.IsHavePassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_CriticalAttack))
				{
					BattleSkillManager.Instance.CreateTimingPassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_CriticalAttack);
				}
				if (BattleSkillManager.Instance.IsHaveActiveEffectCountSkill(m_CardInfo, eSKCONDITION.SK_Con_CriticalAttack))
				{
					BattleSkillManager.Instance.ProcActiveSkillEffectCount(m_CardInfo, eSKCONDITION.SK_Con_CriticalAttack);
				}
				BattleSkillManager.Instance.CreateTriggerActionSkill(m_CardInfo, eSKCONDITION.SK_Con_CriticalAttack);
			}
		}
		if (bEnableTargetCard)
		{
			TargetCard.m_CardInfo.AttackedCriticalList.Add(TargetCard.m_CardInfo.AttackedCritical);
		}
		return m_CardInfo.Critical;
	}

	/// <summary>
	/// Clears this card's critical list, then rolls for the counter card only, or for every target
	/// when that card is null. Each target also rolls back at this card, appending to this card's
	/// list. Critical skills fire if any roll hit.
	/// </summary>
	private void SetCreateCriticalBeforeCounter(Card CounterCard, bool CreateTargetCardCritical = true)
	{
		m_CardInfo.AttackedCriticalList.Clear();
		int criticalCount = 0;
		for (int i = 0; i < CardPanelManager.Instance.m_TargetObjectList.Count; i++)
		{
			BattleCard component = CardPanelManager.Instance.m_TargetObjectList[i].GetComponent<BattleCard>();
			if (CounterCard != null && component.m_CardInfo != CounterCard)
			{
				continue;
			}
			component.m_CardInfo.AttackedCriticalList.Clear();
			bool isCritical = SetCritical(component);
			criticalCount += (isCritical ? 1 : 0);
			if (CreateTargetCardCritical)
			{
				component.SetCritical(this, true);
			}
		}
		if (criticalCount > 0)
		{
			if (BattleSkillManager.Instance.IsHavePassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_CriticalAttack))
			{
				BattleSkillManager.Instance.CreateTimingPassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_CriticalAttack);
			}
			if (BattleSkillManager.Instance.IsHaveActiveEffectCountSkill(m_CardInfo, eSKCONDITION.SK_Con_CriticalAttack))
			{
				BattleSkillManager.Instance.ProcActiveSkillEffectCount(m_CardInfo, eSKCONDITION.SK_Con_CriticalAttack);
			}
			BattleSkillManager.Instance.CreateTriggerActionSkill(m_CardInfo, eSKCONDITION.SK_Con_CriticalAttack);
		}
	}

	/// <summary>
	/// Rolls for every target except the counter card and appends to the same lists. Critical
	/// skills fire only if this card had not already hit before the counter.
	/// </summary>
	private void SetCreateCriticalAfterCounter(Card CounterCard, bool CreateTargetCardCritical = true)
	{
		bool critical = m_CardInfo.Critical;
		int criticalCount = 0;
		for (int i = 0; i < CardPanelManager.Instance.m_TargetObjectList.Count; i++)
		{
			BattleCard component = CardPanelManager.Instance.m_TargetObjectList[i].GetComponent<BattleCard>();
			if (component.m_CardInfo == CounterCard)
			{
				continue;
			}
			component.m_CardInfo.AttackedCriticalList.Clear();
			bool isCritical = SetCritical(component);
			criticalCount += (isCritical ? 1 : 0);
			if (CreateTargetCardCritical)
			{
				component.SetCritical(this, true);
			}
		}
		if (!critical && criticalCount > 0)
		{
			if (BattleSkillManager.Instance.IsHavePassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_CriticalAttack))
			{
				BattleSkillManager.Instance.CreateTimingPassiveSkill(m_CardInfo, eSKCONDITION.SK_Con_CriticalAttack);
			}
			if (BattleSkillManager.Instance.IsHaveActiveEffectCountSkill(m_CardInfo, eSKCONDITION.SK_Con_CriticalAttack))
			{
				BattleSkillManager.Instance.ProcActiveSkillEffectCount(m_CardInfo, eSKCONDITION.SK_Con_CriticalAttack);
			}
			BattleSkillManager.Instance.CreateTriggerActionSkill(m_CardInfo, eSKCONDITION.SK_Con_CriticalAttack);
		}
	}

	private void SetCreateCriticalTarget(bool Self, Card TargetCard, bool bEnableTargetCard = true)
	{
	}

	private void SetCreateCriticalException(bool Self, Card ExceptionCard, bool bEnableTargetCard = true)
	{
	}

	/// <summary>
	/// An index past the list returns false.
	/// </summary>
	public bool IsCriticaled(int nTargetIndex)
	{
		if (nTargetIndex >= m_CardInfo.AttackedCriticalList.Count)
		{
			return false;
		}
		return m_CardInfo.AttackedCriticalList[nTargetIndex];
	}

	public bool IsHaveCriticaled()
	{
		foreach (bool attackedCritical in m_CardInfo.AttackedCriticalList)
		{
			if (attackedCritical)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Overwrites Damage so the card survives with a sliver. HP 57.4 takes 57 and keeps 0.4. HP 57
	/// at MaxHP 100 becomes 57.001 and keeps 0.001. Full HP 100 takes 99 and keeps 1.
	/// </summary>
	public void SetMinimumHPFromGreat()
	{
		Damage = (int)m_CardInfo.HP;
		if (m_CardInfo.HP - Damage <= 0.0001f && m_CardInfo.MaxHP - m_CardInfo.HP < 1f)
		{
			if ((float)m_CardInfo.MaxHP - (float)Damage <= 0.0001f)
			{
				Damage = (int)m_CardInfo.HP - 1;
			}
		}
		else if (m_CardInfo.HP - Damage <= 0.0001f)
		{
			m_CardInfo.HP = Damage + 0.001f;
		}
	}

	/// <summary>
	/// Opens the info popup only outside the tutorial and while the stage has no result.
	/// </summary>
	private void BattleCardInfoClick()
	{
		if (!SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL))
		{
			if (BattlePlayManager.Instance.StageResult != eSTAGERESULT.NOTHING)
			{
				return;
			}
			PopupPanelManager.Instance.ShowBattleCardInfoPopup();
			PopupPanelManager.Instance.TransformBattleCardInfo.GetComponent<BattleCardInfoPopup>().SetBattleCardInfoPopup(m_CardInfo);
		}
	}

	public bool IsValidMiddleShootSkill()
	{
		if (!IsValidActiveSkill())
		{
			return false;
		}
		if (!BattleSkillManager.Instance.IsHaveConditionSkill(m_CardInfo.data.ActiveSkill, eSKCONDITION.SK_Con_ActiveMiddleShoot))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Instantiates the icon prefab under ParentObject and places it by index, start and spacing.
	/// </summary>
	private CardSkillEffectIcon CreateSkillEffectIcon(CardSkillEffect EffectInfo, GameObject ParentObject, int nIndex, float fStartY, float fHeight)
	{
		GameObject gameObject = NGUITools.AddChild(ParentObject, CardPanelManager.Instance.SkillEffectIconPrefab);
		CardSkillEffectIcon component = gameObject.GetComponent<CardSkillEffectIcon>();
		component.SetObject(EffectInfo, nIndex, fStartY, fHeight);
		return component;
	}

	public bool IsBounce()
	{
		return TwPosBounce.enabled;
	}

	/// <summary>
	/// Dead cards never bounce. The bounce height depends on the side. Turning it off resets the
	/// tween and the inner card's offset.
	/// </summary>
	public void SetBounce(bool bEnable)
	{
		if (bEnable)
		{
			if (m_CardInfo.IsDie())
			{
				return;
			}
			int sideIndex = ((!m_CardInfo.IsUserPlayerCard()) ? 1 : 0);
			TwPosBounce.from = Vector3.zero;
			TwPosBounce.to = Vector3.up * ar_fBouncePosY[sideIndex];
			TwPosBounce.enabled = true;
		}
		else
		{
			TwPosBounce.Initialize();
			m_ParentBattleCard.localPosition = Vector3.zero;
		}
	}

	public void DestroyActiveSkillEffect()
	{
		if (m_CardSkillEffectActive != null)
		{
			UnityEngine.Object.Destroy(m_CardSkillEffectActive.gameObject);
		}
		m_CardSkillEffectActive = null;
	}

	/// <summary>
	/// Shows ATK when the user's side holds the ball and STEAL otherwise, whichever side this card
	/// is on.
	/// </summary>
	public void SetATKInfo()
	{
		m_ParentATKInfo.gameObject.SetActive(true);
		TweenPosition component = m_ParentATKInfo.GetComponent<TweenPosition>();
		component.Play(true);
		component.Reset();
		if (BattlePlayManager.Instance.BallOwnCard.m_Owner == Singleton<BattleInfo>.Instance.UserPlayer)
		{
			m_LabelATKInfo.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_stat_attack");
			m_LabelATKInfoValue.text = m_CardInfo.ATK.ToString();
		}
		else
		{
			m_LabelATKInfo.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_stat_steal");
			m_LabelATKInfoValue.text = m_CardInfo.STEAL.ToString();
		}
	}

	/// <summary>
	/// Tolerates a call before Initialize has cached the node.
	/// </summary>
	public void HideATKInfo()
	{
		if (m_ParentATKInfo != null)
		{
			m_ParentATKInfo.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Lets the user reserve or cancel a keeper guard by hand. It is ignored under auto play, for
	/// the rival, while a guard is running, or when the card is dead.
	/// </summary>
	public void SetReserveDuringActiveSkill(bool bReserve)
	{
		if (!IsValidActiveGuard())
		{
			return;
		}
		if (BattleAutoAIManager.Instance.m_EnableAuto || m_Owner == Singleton<BattleInfo>.Instance.RivalPlayer)
		{
			return;
		}
		if (GoalKeeperGuard || m_CardInfo.IsDie())
		{
			return;
		}
		GoalKeeperGuardReserve = bReserve;
		if (bReserve)
		{
			m_ActiveGoalKeeperGuard.SetReserveGuardEffect();
		}
		else
		{
			m_ActiveGoalKeeperGuard.StopGoalKeeperGuard();
		}
	}
}
