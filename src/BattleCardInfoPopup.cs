/*
 * Shows a battle card's details in a popup: name, active skill with its spirit gauge and cooldown
 * dial, card art, rarity stars, weather badges, combat stats and a grid of buff icons.
 * SetBattleCardInfoPopup must run first, because it stores the card, character and skill that
 * every other method reads, and it fills every section once. After that, FixedUpdate refreshes the
 * skill, stats and buff list on each physics tick with the realtime flag set, and it also
 * refreshes the expanded buff list while that list is open. BuffSkillEffectList is rebuilt by
 * SetBuffList and feeds both the fixed icon slots and the icons created for the expanded list.
 * Enabling and disabling register and unregister the popup with the back button manager.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;


public class BattleCardInfoPopup : MonoBehaviour 
{
	public Transform ParentGameStat;
	public Transform ParentActiveSkill;
	public Transform ParentBuffGrid;
	
	/// <summary>
	/// These are set only by SetBattleCardInfoPopup, and the refresh methods read them with no null
	/// checks, so that call must come before the first FixedUpdate.
	/// </summary>
	private Card		m_CardInfo;
	private Character 	m_CharacterInfo;
	private Skill		m_ActiveSkill;

	public	UILabel			LabelName;
	public  UISprite		SprActiveSkillIcon;
	public  UILabel			LabelActiveDesc;
	public  UILabel			LabelActiveCoolTime;
	public  Transform		ParentSkillSpirits;
	
	public  UISprite		SprFrame;
	public  UISprite		SprBack;
	public	UITexture		TexCard;
	public	UILabel			LabelCost;
	public	Transform		ParentRarityStar;
	
	public	Transform		ParentSkillATB;
	public	Transform		ParentMinuteHand;
	public	UILabel			LabelActiveSkillATB;
	public	UISprite		SprRoundBox;

	public	MatchWeather	m_MatchWeather;
	public	UISprite		SprWeatherImmunity;
	
	public	MatchWeather	m_MatchWeatherExt;
	public	UISprite		SprWeatherExtImmunity;

	/// <summary>
	/// Horizontal gap between the two weather badges when an extra weather is shown; the second
	/// badge sits exactly this far to the right of the first.
	/// </summary>
	private	const float		c_fMatchWeatherWidth = 80;
	
	public	TweenPosition 	TwPosInfoDecDamage;
	
	public	UILabel			LabelBuffCount;
	public	Transform		ParentBuffSkillListPopup;
	public	Transform		ParentBuffSkillListPopupGrid;
	public	UIDraggablePanel BuffSkillListPopupScroll;
	
	public	GameObject		PrefabBuffSkillIcon2;
	
	/// <summary>
	/// Full x scale of one spirit gauge segment; a partly filled segment gets a matching fraction
	/// of it.
	/// </summary>
	private	float			MaxSpiritWidth = 38;
	private float			SprSpiritHeight = 10;
	
	/// <summary>
	/// Half a star cell width, negated, computed in Awake; SetRarityStar multiplies it to shift the
	/// star row left as more stars are shown.
	/// </summary>
	private	float			m_WidthPerStar = 1.0f;
	
	public	GameObject		BtnCheatObject;
	/// <summary>
	/// Buffs with duplicate skill ids removed, rebuilt on every SetBuffList; entry i fills icon
	/// slot i and popup icon i.
	/// </summary>
	private	List<SKCardEffect>	BuffSkillEffectList = new List<SKCardEffect>();
	
	/// <summary>
	/// One click collider per row of the buff grid; with two entries, no more than two rows get a
	/// collider.
	/// </summary>
	public  BoxCollider[]	arColliderLine = new BoxCollider[2];
	/// <summary>
	/// Fixed pool of icon slots; buffs past its length are still counted but get no icon.
	/// </summary>
	public  BattleBuffSkillIcon[]	arBattleBuffSkillIconList = new BattleBuffSkillIcon[14];
	/// <summary>
	/// Icons created for the expanded list; they are grown and trimmed to match
	/// BuffSkillEffectList.
	/// </summary>
	private	List<BattleBuffSkillIcon2>	BattleBuffSkillIcon2List = new List<BattleBuffSkillIcon2>();

	/// <summary>
	/// Caches the card data, then fills each section with realtime false; the expanded buff list
	/// and cheat button start hidden.
	/// </summary>
	public void SetBattleCardInfoPopup(Card CardInfo)
	{
		m_CardInfo = CardInfo;
		m_CharacterInfo = m_CardInfo.data.CharInfo;
		m_ActiveSkill = CardInfo.data.ActiveSkill;
		
		SetName();
		SetActiveSkill(false);
		SetCard();
		SetCardGameStat();
		SetBuffList(false);
		
		ParentBuffSkillListPopup.gameObject.SetActive(false);
		BtnCheatObject.SetActive(false);
	}
	
	void OnEnable()
	{
		AppBackButtonManager.Instance.AddObject(this);
	}
	
	void OnDisable()
	{
		AppBackButtonManager.Instance.RemoveObject(this);

	}
	
	void Awake()
	{
		// With cellWidth 40 this gives -20, so 3 stars move the row to x = -20 * 2 = -40.
		m_WidthPerStar = ParentRarityStar.GetComponent<UIGrid>().cellWidth / -2f;
	}
	
	void FixedUpdate()
	{
		// Name, card art and weather are set only once; only the sections whose values change
		// during battle are refreshed here.
		SetActiveSkill(true);
		SetCardGameStat();
		SetBuffList(true);
		// With realtime true the expanded list reuses its existing icons instead of destroying
		// them.
		if(ParentBuffSkillListPopup.gameObject.activeSelf)
			SetBuffListPopup(true);
	}
	
	void SetName()
	{
		LabelName.text = SingletonBehaviour<DBManager>.Instance.GetText(m_CharacterInfo.Ch_Name_ID_Symbol);
	}
	
	/// <summary>
	/// Hides the skill section when the card has no active skill; otherwise it fills the icon,
	/// description and cool time, then draws the spirit gauge and the ATB cooldown dial.
	/// </summary>
	void SetActiveSkill(bool bRealTime)
	{
		ParentActiveSkill.gameObject.SetActive(true);
		if ( null == m_ActiveSkill )
		{
			ParentActiveSkill.gameObject.SetActive(false);
			return;
		}
		
		Singleton<ResourceManager>.Instance.SetSkillIconSpr(SprActiveSkillIcon, m_ActiveSkill.Sk_icon);
		
		LabelActiveDesc.text = m_ActiveSkill.GetDescStr(m_CardInfo.data.Lv, m_CardInfo.data.MainSkLv);
		
		LabelActiveCoolTime.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_talant_cooltime"), m_CardInfo.CoolTime);
		
		// A fractional count of filled segments: 2.4 shows segments 0 and 1 at width 38 and
		// segment 2 at 0.4 * 38 = 15.2, and hides segment 3 and above.
		float curSpirits = BattlePlayManager.Instance.GetRateNeedSkillSpirits(m_CardInfo);
		for(int i = 0; i < ParentSkillSpirits.childCount; i++) 
		{
			// The children must be named Spr0, Spr1 and so on up to childCount - 1, since Find
			// returns null for a name that is missing.
			GameObject go = ParentSkillSpirits.Find(string.Format("Spr{0}", i)).gameObject;

			bool bActive = ( i <= (int)curSpirits ) ? true : false;
			go.SetActive(bActive);
			
			// When curSpirits is a whole number such as 2, segment 2 passes the first test but has
			// zero fill, so it is hidden here.
			if ( bActive && (curSpirits-i) > 0 ) 
			{
				float width = Mathf.Min( (curSpirits-i) * MaxSpiritWidth, MaxSpiritWidth );
				go.GetComponent<UISprite>().transform.localScale = (Vector3.right * width) + (Vector3.up * SprSpiritHeight);
				go.GetComponent<CSwitchOnOff2>().enabled = true;
			} else {
				go.SetActive(false);
				go.GetComponent<CSwitchOnOff2>().enabled = false;
			}
		}
		
		// A MaxSkillATB of zero hides the dial and empties the box without reaching the division.
		if ( m_CardInfo.MaxSkillATB > 0 )
		{
			// SkillATB 30 of 120 gives 0.25, which turns the hand -90 degrees and leaves
			// fillAmount at 0.75.
			float ratio = (float)m_CardInfo.SkillATB / (float)m_CardInfo.MaxSkillATB;
			// At full charge the countdown and hand are hidden, and fillAmount below becomes zero
			// or less.
			if ( ratio >= 1.0f ) 
			{
				LabelActiveSkillATB.text = string.Empty;
				ParentSkillATB.gameObject.SetActive(false);
				ParentMinuteHand.gameObject.SetActive(false);
			} else {
				ParentSkillATB.gameObject.SetActive(true);
				ParentMinuteHand.gameObject.SetActive(true);
				string suffix = string.Empty;
				string coolTime = BattlePlayManager.Instance.GetCoolTimeString(m_CardInfo.SkillATB, m_CardInfo.MaxSkillATB, ref suffix).ToString();
				LabelActiveSkillATB.text = coolTime + suffix;
				ParentMinuteHand.transform.localRotation = Quaternion.Euler(0,0,(ratio * -360.0f));
			}	
			
			float fillAmount = 1.0f - ratio;
			SprRoundBox.fillAmount = fillAmount;
		} else {
			LabelActiveSkillATB.text = string.Empty;
			ParentSkillATB.gameObject.SetActive(false);
			ParentMinuteHand.gameObject.SetActive(false);
			SprRoundBox.fillAmount = 0;
		}
	}
	
	/// <summary>
	/// Sets the visuals that don't change: frame and back by element and value, art from an asset
	/// bundle, cost, rarity stars, then weather.
	/// </summary>
	void SetCard()
	{
		SprFrame.spriteName = Singleton<ResourceManager>.Instance.GetCharCardFrameImgSprName(m_CharacterInfo.Ch_Element, m_CharacterInfo.Ch_Value);
		SprBack.spriteName = Singleton<ResourceManager>.Instance.GetCardFrameBackSpriteName(m_CharacterInfo.Ch_Element, m_CharacterInfo.Ch_Value);
		
		string assetBundle = Singleton<ResourceManager>.Instance.GetCardImageCSName(m_CardInfo.data);
		SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlayTextureAssetLoad(TexCard.gameObject, assetBundle, typeof(UITexture), eASSETSHADER.NONE);
		
		LabelCost.text = m_CharacterInfo.Ch_Cost.ToString();
		
		// Special cards that aren't recall rewards show their base Ch_Value stars with evolution
		// step 0; all other cards show TotalValue with the current evolution step's star sprite.
		if (m_CharacterInfo.Ch_Sorttype_Enum == eChSortType.SPECIAL_CARD && m_CharacterInfo.IsRecallReward == false)
		{
			SetRarityStar(m_CharacterInfo.Ch_Value, 0);
		}
		else
		{
			SetRarityStar(m_CardInfo.data.TotalValue, m_CardInfo.data.CharInfo.GetCurEvolStep(false));
		}
        

		
		SetWeatherInfo();
	}
	
	void SetWeatherInfo()
	{
		// Both NONE and MAX count as having no extra weather, in which case one badge is shown at
		// the origin.
		bool bUseExtWeather = Singleton<BattleInfo>.Instance.WeatherExt != eWEATHER.NONE && Singleton<BattleInfo>.Instance.WeatherExt != eWEATHER.MAX;
		if(!bUseExtWeather)
		{
			m_MatchWeather.gameObject.SetActive(true);
			m_MatchWeatherExt.gameObject.SetActive(false);
		
			m_MatchWeather.transform.localPosition = Vector3.zero;
			m_MatchWeatherExt.transform.localPosition = Vector3.zero;
		}
		else
		{
			m_MatchWeather.gameObject.SetActive(true);
			m_MatchWeatherExt.gameObject.SetActive(true);
			// Wherever UIUtil places the first of the two cells, the second badge is placed
			// exactly one width to its right.
			float fPos0 = UIUtil.GetFirstPositionByCenterAlign(0f, c_fMatchWeatherWidth, 2, 0);
			
			m_MatchWeather.transform.localPosition = new Vector3(fPos0,0,0);
			m_MatchWeatherExt.transform.localPosition = m_MatchWeather.transform.localPosition + Vector3.right * c_fMatchWeatherWidth;
			

			bool bWeatherImmunity = Singleton<MatchManager>.Instance.IsWeatherImmunity(m_CharacterInfo, Singleton<BattleInfo>.Instance.WeatherExt);
			if ( bWeatherImmunity )
			{
				// The tooltip key is a fixed prefix followed by Ch_Weather_immune1, and the main
				// badge builds its key the same way.
				string strTooltip = SingletonBehaviour<DBManager>.Instance.GetText(string.Format("sk_na_110000{0}", m_CharacterInfo.Ch_Weather_immune1));
				m_MatchWeatherExt.SetWeatherImmunity(Singleton<BattleInfo>.Instance.WeatherExt, strTooltip, false, false);
				SprWeatherExtImmunity.gameObject.SetActive(true);
			}
			else
			{
				m_MatchWeatherExt.SetWeather(Singleton<BattleInfo>.Instance.WeatherExt, false, true, false);
				SprWeatherExtImmunity.gameObject.SetActive(false);
				m_MatchWeatherExt.SetWeatherEffAlpha(Singleton<BattleInfo>.Instance.WeatherExt);
			}
		}

		// The first weather is set alike with one weather or two.
		bool bMainWeatherImmunity = Singleton<MatchManager>.Instance.IsWeatherImmunity(m_CharacterInfo, Singleton<BattleInfo>.Instance.Weather);
		if ( bMainWeatherImmunity )
		{
			string strMainTooltip = SingletonBehaviour<DBManager>.Instance.GetText(string.Format("sk_na_110000{0}", m_CharacterInfo.Ch_Weather_immune1));
			m_MatchWeather.SetWeatherImmunity(Singleton<BattleInfo>.Instance.Weather, strMainTooltip, false, false);
			SprWeatherImmunity.gameObject.SetActive(true);
		}
		else
		{
			m_MatchWeather.SetWeather(Singleton<BattleInfo>.Instance.Weather, false, true, false);
			SprWeatherImmunity.gameObject.SetActive(false);
			m_MatchWeather.SetWeatherEffAlpha(Singleton<BattleInfo>.Instance.Weather);
		}
	}
	
	/// <summary>
	/// Child names must be integers, because int.Parse throws on any other name; child n is shown
	/// when n &lt; cnt, so a cnt of 3 shows 0, 1 and 2, and each shown star gets the sprite for the
	/// evolution step and restarts its effect animation.
	/// </summary>
	void SetRarityStar(int cnt, int evolStep)
	{
		
		string spriteName = Singleton<ResourceManager>.Instance.GetFullSizeCardStarSprName(evolStep);

		Transform parent = ParentRarityStar.transform;
		for (int i = 0;  i < parent.childCount; ++i)
		{
			Transform child = parent.GetChild(i);
			
			int nIndex = int.Parse(child.name);
			bool bActive = nIndex < cnt;
			child.gameObject.SetActive(bActive);
			
			if ( bActive ) 
			{
				child.Find("Bg").GetComponent<UISprite>().spriteName = spriteName;
				child.Find("Eff").GetComponent<UISpriteAnimationInstant>().Reset();
			}
		}
		
		// When cnt is 0, the row keeps its previous position.
		if ( cnt > 0 ) 
		{
			Vector3 pos = parent.localPosition;
			pos.x = m_WidthPerStar * (cnt - 1);
			parent.localPosition = pos;
		}
	}
	
	/// <summary>
	/// Each stat row is found by its child name and written to its ValLabel; rate fields are
	/// multiplied by 100 so they show as percentages.
	/// </summary>
	void SetCardGameStat()
	{
		SetGameStat(ParentGameStat.Find("ActionSpeed"), m_CardInfo.ActionSpeed);
		SetGameStat(ParentGameStat.Find("Attack"), m_CardInfo.ATK);
		SetGameStat(ParentGameStat.Find("CounterResist"), m_CardInfo.RateCounterResist * 100, true, true);
		SetGameStat(ParentGameStat.Find("Critical"), m_CardInfo.CriticalChance * 100, true, true);
		// A 0.5 base is added here, so a RateCriticalDamage of 0.2 shows as 70.0%.
		SetGameStat(ParentGameStat.Find("CriticalDamage"), (0.5f + m_CardInfo.RateCriticalDamage) * 100, true, true);
		SetGameStat(ParentGameStat.Find("CriticalResist"), m_CardInfo.RateCriticalResist * 100, true, true);
		SetGameStat(ParentGameStat.Find("Defence"), m_CardInfo.DEF);
		SetGameStat(ParentGameStat.Find("HitPoint"), m_CardInfo.MaxHP);
		SetGameStat(ParentGameStat.Find("Pass"), m_CardInfo.PASS);
		// Recovery is passed as a two-decimal string, so it gets no percent sign.
		SetGameStat(ParentGameStat.Find("Recovery"), string.Format("{0:f2}",m_CardInfo.Mental));
		// This call uses the int overload with bPercent false, so a CounterChance of 0.25 shows as
		// 250.
		SetGameStat(ParentGameStat.Find("Reflexes"), (int)(m_CardInfo.CounterChance * 1000), false);
		SetGameStat(ParentGameStat.Find("Steal"), m_CardInfo.STEAL);
		
		SetGameStat(ParentGameStat.Find("DecDamage"), m_CardInfo.GetRateDamage() * 100.0f, true, true);
		SetGameStat(ParentGameStat.Find("DecEnemyDEF"), m_CardInfo.RatePenetration * 100.0f, true, true);
	}
	
	/// <summary>
	/// With the default arguments, 12.34 shows as 12.3%; with bDecimal false the value is rounded
	/// to a whole number.
	/// </summary>
	void SetGameStat(Transform Parent, float fValue, bool bPercent = true, bool bDecimal = true)
	{
		UILabel label = Parent.Find("ValLabel").GetComponent<UILabel>();
		if ( bDecimal )
		{
			label.text = string.Format(bPercent ? "{0:f1}%" : "{0:f1}", fValue);
		} else {
			label.text = string.Format(bPercent ? "{0:f0}%" : "{0:f0}", fValue);
		}
	}
	
	/// <summary>
	/// Plain integer stats such as attack and HP are shown with no formatting.
	/// </summary>
	void SetGameStat(Transform Parent, int nValue)
	{
		UILabel label = Parent.Find("ValLabel").GetComponent<UILabel>();
		label.text = nValue.ToString();
	}
	
	void SetGameStat(Transform Parent, int nValue, bool bPercent)
	{
		UILabel label = Parent.Find("ValLabel").GetComponent<UILabel>();
		label.text = bPercent ? string.Format("{0}%", nValue) : nValue.ToString();
	}
	
	void SetGameStat(Transform Parent, string strValue)
	{
		UILabel label = Parent.Find("ValLabel").GetComponent<UILabel>();
		label.text = strValue;
	}
    
	/// <summary>
	/// Builds the list from two sources, card effects whose condition list is valid and
	/// action-count skills, keeps one entry per skill id and gives each kept entry the next icon
	/// slot.
	/// </summary>
	private void SetBuffList(bool realtime)
	{		
		BuffSkillEffectList.Clear();
		
		foreach (var cardSkEffect in m_CardInfo.ListSKEffect.Where(prop => prop.IsValidConditionList()))
		{
			Skill skillinfo = SingletonBehaviour<DBManager>.Instance.GetSkill(cardSkEffect.SkillId);
			if (skillinfo == null)
				continue;
			// Skills that aren't active are listed only when their buff effect flag is nonzero;
			// weather skills are always skipped.
			if(cardSkEffect.SkillType != eSkType.active && skillinfo.Sk_skill_buffeffect == 0)
				continue;
			if (cardSkEffect.SkillType == eSkType.weather)
				continue;

			// Effects with no LivedATB left are dropped.
			if ( cardSkEffect.LivedATB <= 0 )
				continue;
			
			// Only the first effect found for a skill id is kept, and later ones are ignored,
			// including those from the second loop.
			bool bSameSkill = false;
			foreach(var buffSkEffect in BuffSkillEffectList)
			{
				if(buffSkEffect.SkillId == skillinfo.Sk_ID)
					bSameSkill = true;
			}
			if(bSameSkill == false)
			{
				SetBuffIconObject(cardSkEffect, BuffSkillEffectList.Count, realtime);
				BuffSkillEffectList.Add(cardSkEffect);
			}
		}

		// Action-count skills have no LivedATB check, and each call wraps them in a new
		// SKCardEffect.
		foreach (var activeCountExeSkill in m_CardInfo.ListActCountExeSkill)
		{
			Skill skillinfo = SingletonBehaviour<DBManager>.Instance.GetSkill(activeCountExeSkill.SkillId);
			if (skillinfo == null)
				continue;
			if (skillinfo.Sk_Type != eSkType.active && skillinfo.Sk_skill_buffeffect == 0)
				continue;
			if (skillinfo.Sk_Type == eSkType.weather)
				continue;

			bool bSameSkill = false;
			foreach (var buffSkEffect in BuffSkillEffectList)
			{
				if (buffSkEffect.SkillId == skillinfo.Sk_ID)
					bSameSkill = true;
			}
			if (bSameSkill == false)
			{
				SKCardEffect activeCountExeSkillEffect = new SKCardEffect(activeCountExeSkill, m_CardInfo,
					skillinfo);
				SetBuffIconObject(activeCountExeSkillEffect, BuffSkillEffectList.Count, realtime);
				BuffSkillEffectList.Add(activeCountExeSkillEffect);
			}
		}

        // Slots past the kept count are hidden, while the label shows the full count even when it
        // passes the number of slots.
        SetDisableBuffIcon(BuffSkillEffectList.Count);
		SetBuffCollider();
		
		LabelBuffCount.text = BuffSkillEffectList.Count.ToString();
	}
	
	/// <summary>
	/// With maxPerLine 7 and 9 buffs, nMaxLine is 8 / 7 = 1, so row 0 covers 7 cells and row 1
	/// covers 2. With no buffs, -1 / 7 truncates to 0, so row 0 stays enabled but has zero width.
	/// </summary>
	private	void SetBuffCollider()
	{
		UIGrid uiGrid = ParentBuffGrid.GetComponent<UIGrid>();
		int nMaxLine = Mathf.Max(0, (BuffSkillEffectList.Count - 1) / uiGrid.maxPerLine);
		for ( int i = 0; i < arColliderLine.Length; ++i ) 
		{
			int nMaxPerLine = Mathf.Clamp(BuffSkillEffectList.Count - (uiGrid.maxPerLine * i), 0, uiGrid.maxPerLine);
			arColliderLine[i].enabled = i <= nMaxLine;
			
			float fPos0 = UIUtil.GetFirstPositionByCenterAlign(0f, uiGrid.cellWidth, uiGrid.maxPerLine, 0f);
			// Moves from the first cell's center to the middle of the filled cells; with cellWidth
			// 50 and 2 cells, 50 - 25 = 25, halfway between cell 0 and cell 1.
			float fPosOffset = (uiGrid.cellWidth * nMaxPerLine * 0.5f) - uiGrid.cellWidth * 0.5f;
			arColliderLine[i].center = Vector3.right * (fPos0 + fPosOffset) + Vector3.forward * (-2);
			arColliderLine[i].size = (Vector3.right * uiGrid.cellWidth * nMaxPerLine) + (Vector3.up * uiGrid.cellHeight);
		}
	}
	
	private	void SetBuffIconObject(SKCardEffect CardEffectInfo, int nIndex, bool realtime)
	{
		// Indices past the fixed slot array get no icon.
		if(arBattleBuffSkillIconList.Length <= nIndex)
			return;
		
		arBattleBuffSkillIconList[nIndex].gameObject.SetActive(true);
		arBattleBuffSkillIconList[nIndex].SetBattleBuffSkillIcon(CardEffectInfo, realtime);
	}
	
	private void SetDisableBuffIcon(int nCount)
	{
		for(int i = nCount; i < arBattleBuffSkillIconList.Length; ++i)
		{
			arBattleBuffSkillIconList[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// With realtime false, destroys every popup icon and replays the slide-in tween; in both modes
	/// the icons are then updated by index and any extras are removed.
	/// </summary>
	private void SetBuffListPopup(bool realtime)
	{
		if(!realtime)
		{
			for(int i = 0; i < BattleBuffSkillIcon2List.Count; ++i)
			{
                Destroy(BattleBuffSkillIcon2List[i].gameObject);
			}
			BattleBuffSkillIcon2List.Clear();
			
			TwPosInfoDecDamage.Reset();
			TwPosInfoDecDamage.Play(true);
		}
		
		for(int i = 0; i < BuffSkillEffectList.Count; ++i)
		{
			SetBuffIconObject2(m_CardInfo, BuffSkillEffectList[i], i, realtime);
		}
		SetRemoveBuffIcon2Object(BuffSkillEffectList.Count);
	}
	
	private void SetBuffIconObject2(Card CardInfo ,SKCardEffect CardEffectInfo, int nIndex, bool realtime)
	{
		// Indices are visited in order from 0, so when this branch runs nIndex equals Count, and
		// the new icon ends up at that index.
		if(BattleBuffSkillIcon2List.Count <= nIndex)
		{
            GameObject BattleBuffIconObject = NGUITools.AddChild(ParentBuffSkillListPopupGrid.gameObject, PrefabBuffSkillIcon2);
			BattleBuffIconObject.transform.localPosition += Vector3.back;
			
			BattleBuffIconObject.GetComponent<BattleBuffSkillIcon2>().SetBattleBuffSkillIcon(CardInfo, CardEffectInfo, realtime);
			BattleBuffSkillIcon2List.Add(BattleBuffIconObject.GetComponent<BattleBuffSkillIcon2>());
			
			// Asks the grid to lay out its children again, so the new icon takes its place in the
			// grid.
			ParentBuffSkillListPopupGrid.GetComponent<UIGrid>().repositionNow = true;
			return;
		}
		
		BattleBuffSkillIcon2List[nIndex].SetBattleBuffSkillIcon(CardInfo, CardEffectInfo, realtime);
	}
	
	/// <summary>
	/// Trims from index nCount until the counts match; SetBuffListPopup first fills the list up to
	/// nCount, so the list is never shorter than nCount.
	/// </summary>
	private	void SetRemoveBuffIcon2Object(int nCount)
	{
		while(BattleBuffSkillIcon2List.Count != nCount)
		{
            Destroy(BattleBuffSkillIcon2List[nCount].gameObject);
			BattleBuffSkillIcon2List.RemoveAt(nCount);	
		}
	}

	void BattleCardInfoBGClick()
	{
		// Closes this whole popup through PopupPanelManager; the back button handler does the
		// same.
		PopupPanelManager.Instance.ShowBattleCardInfoPopup(false);
	}
	void BuffSkillListClick()
	{
		// With no buffs, a click on the buff list closes the whole popup instead of opening an
		// empty list.
		if(BuffSkillEffectList.Count == 0)
		{
			BattleCardInfoBGClick();
			return;
		}
		
		// Activated before the build, so from the next tick FixedUpdate keeps the list refreshed.
		ParentBuffSkillListPopup.gameObject.SetActive(true);
		SetBuffListPopup(false);
	}
	/// <summary>
	/// Destroys every popup icon so the next open starts empty, and scrolls back to the top when a
	/// scroll bar exists.
	/// </summary>
	void CloseBuffSkillListButtonClick()
	{
		ParentBuffSkillListPopup.gameObject.SetActive(false);
		for(int i = 0; i < BattleBuffSkillIcon2List.Count; ++i)
		{
            Destroy(BattleBuffSkillIcon2List[i].gameObject);
		}
		BattleBuffSkillIcon2List.Clear();
		
		if(BuffSkillListPopupScroll.verticalScrollBar != null)
			BuffSkillListPopupScroll.verticalScrollBar.scrollValue = 0;
	}
	void CardSkillEffectBtnClick()
	{
		PopupPanelManager.Instance.DirectShowEffectIconInfoPopup();
	}
	
	/// <summary>
	/// Back button handler; it acts the same as a background click.
	/// </summary>
	public void AppBackButtonClick()
	{
		BattleCardInfoBGClick();
	}
	
	void CheatBtnClick()
	{
	}
}
