/*
 * Shows a popup for one chain mission of a character. It has the main character, one slot per
 * entry of m_FriendsObj for partner characters, the effect name and description, the mission
 * progress and a start button. Each of the three Open methods sets MainCharacter, EffectInfo,
 * Position and the completion flags first. RenderChar then draws each character slot, and
 * RenderOthers draws the shared parts from those flags. StartTopEffectIconPerform runs a chain of
 * tween callbacks that reveals the top icon, lights the active characters and ends with particles,
 * sound and camera shake. OnClickStartBtn either closes the popup or sends or confirms a chain
 * start request.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CharChainPopupBehaviour : MonoBehaviour 
{
	/// <summary>
	/// Format string for string.Format that wraps its argument in a colour markup tag for the
	/// labels.
	/// </summary>
	public const string GreenColorTag = "[BFFE00]{0}[-]";

	public CharChainConfirmPopup m_CharChainConfirmPopup;
	public UISprite m_TopEffectIcon;
	public UILabel m_TopLabel;
	public GameObject m_TopSpinEffObj;
	public UILabel m_MissionDescLabel;
	public UIGrid m_FriendsGrid;
	/// <summary>
	/// Partner slots. Slot i is activated only when EffectInfo.Characters[i] is nonzero, so
	/// Characters needs at least as many entries as this list.
	/// </summary>
	public List<GameObject> m_FriendsObj;
	public GameObject m_MainCharObj;
	public UILabel m_MainEffectLabel;
	public UIPanel m_StartBtnPanel;
	public UISprite m_StartBtnDoing;
	public GameObject m_StartBtnOkLabelObj;
	public GameObject m_StartBtnStartLabelObj;
	public GameObject m_StartBtnDoingLabelObj;
	public GameObject m_StarSpread; // 폭죽(effect)
	public CCameraShakeLocal m_CameraShake;

	/// <summary>
	/// Static tables shared by all instances and filled by the first Awake. RenderOthers indexes
	/// them by EffectInfo.Effect, so only the four effects entered here have colours.
	/// </summary>
	public static Dictionary<eCnEffect,Color> CnEffectColors = new Dictionary<eCnEffect, Color>();
	public static Dictionary<eCnEffect,Color> CnEffectOutlineColors = new Dictionary<eCnEffect, Color>();

	public Character MainCharacter { get; private set; }
	public CnMissionInfo EffectInfo { get; private set; }
	public byte Position { get; private set; }
	public bool IsCompletedCollection { get; private set; }
	public bool IsCompletedMission { get; private set; }
	public bool IsDoingMission { get; private set; }

	TweenAlpha m_TwTopLabel;

	void Awake()
	{
		// The Count check keeps later instances from refilling the shared tables. Each channel is
		// a 0-255 value divided by 255 to fit Color's 0..1 range.
		if (CnEffectColors.Count == 0)
		{
			CnEffectColors[eCnEffect.AFF] = new Color(253.0f/255.0f,88.0f/255.0f,139.0f/255.0f);
			CnEffectOutlineColors[eCnEffect.AFF] = new Color(134.0f/255.0f,6.0f/255.0f,46.0f/255.0f);
			CnEffectColors[eCnEffect.FRI] = new Color(254.0f/255.0f,238.0f/255.0f,63.0f/255.0f);
			CnEffectOutlineColors[eCnEffect.FRI] = new Color(116.0f/255.0f,60.0f/255.0f,10.0f/255.0f);
			CnEffectColors[eCnEffect.RIV] = new Color(110.0f/255.0f,187.0f/255.0f,254.0f/255.0f);
			CnEffectOutlineColors[eCnEffect.RIV] = new Color(31.0f/255.0f,68.0f/255.0f,107.0f/255.0f);
			CnEffectColors[eCnEffect.FOE] = new Color(216.0f/255.0f,101.0f/255.0f,254.0f/255.0f);
			CnEffectOutlineColors[eCnEffect.FOE] = new Color(76.0f/255.0f,6.0f/255.0f,134.0f/255.0f);
		}

		m_TwTopLabel = m_TopLabel.GetComponent<TweenAlpha>();
		// Each ping-pong turn of the top label's alpha tween swaps the label text in
		// OnTwTopLabelPingPonged.
		m_TwTopLabel.onPingPonged = new UITweener.OnFinished(OnTwTopLabelPingPonged);

		// The icon needs at least two TweenScale components, because the sequence uses index 0 and
		// index 1.
		m_TwScalesTopEffectIcon = m_TopEffectIcon.GetComponents<TweenScale>();
	}

	/// <summary>
	/// Label text saved before the blinking starts, so OnTwTopLabelPingPonged can switch back to
	/// it.
	/// </summary>
	string m_OriginTopLabelText = null;
	TweenScale[] m_TwScalesTopEffectIcon;
	/// <summary>
	/// The sequence is: tween 0 forward; tween 1 forward while the characters fade in; sprite
	/// swapped to "On"; tween 1 back; tween 0 back; then the effects. Each step is hooked to the
	/// previous tween's onFinished. Nothing runs if Awake has not fetched the tweens or the
	/// particle object is unassigned.
	/// </summary>
	public void StartTopEffectIconPerform()
	{
		if (m_TwScalesTopEffectIcon != null && m_StarSpread != null)
		{
			TweenScale tw1 = m_TwScalesTopEffectIcon[0];
            tw1.onFinished = new UITweener.OnFinished(OnTopEffectIconPerformStep1);
			tw1.Play(true);
			// Play then Reset starts the tween from its beginning, so the sequence can be replayed
			// on a later call.
			tw1.Reset();
		}
	}

	void OnTopEffectIconPerformStep1(UITweener tween)
	{
		TweenScale tw2 = m_TwScalesTopEffectIcon[1];
		tw2.onFinished = new UITweener.OnFinished(OnTopEffectIconPerformStep2);
		tw2.Play(true);
		tw2.Reset();

		// The loop stops at the first inactive slot, so active slots that come after a gap are not
		// animated.
		StartCharEffPerform(m_MainCharObj);
		foreach (GameObject obj in m_FriendsObj)
		{
			if (obj.activeSelf) StartCharEffPerform(obj);
			else break;
		}
	}

	void OnTopEffectIconPerformStep2(UITweener tween)
	{
		// Turns the icon to its lit sprite by replacing "Off" with "On" in the sprite name. A name
		// without "Off" is left unchanged.
		m_TopEffectIcon.spriteName = m_TopEffectIcon.spriteName.Replace("Off", "On");
		TweenScale tw2 = m_TwScalesTopEffectIcon[1];
		tw2.onFinished = new UITweener.OnFinished(OnTopEffectIconPerformStep3);
		tw2.Play(false);
		tw2.Reset();
	}

	void OnTopEffectIconPerformStep3(UITweener tween)
	{
		TweenScale tw2 = m_TwScalesTopEffectIcon[0];
		tw2.onFinished = new UITweener.OnFinished(OnTopEffectIconPerformStep4);
		tw2.Play(false);
		tw2.Reset();
	}

	void OnTopEffectIconPerformStep4(UITweener tween)
	{
		m_StarSpread.gameObject.SetActive(true);                                            // 2013.03.19 ClubHouse에 있는 폭죽소스를 이용합니다.
        m_StarSpread.particleSystem.Play();                                                 // 2013.03.19 ClubHouse에 있는 폭죽소스를 이용합니다.
        CSoundManager.Instance.PlaySound("snd_show_effect_normal_starfall", true);          // 2013.03.19 ClubHouse에 있는 폭죽소스를 이용합니다.
		
		m_CameraShake.enabled = true;
		m_CameraShake.StartShake(32.0f, false);

		m_TopSpinEffObj.SetActive(true);

		// The text is saved just before the blink starts so the ping-pong handler has a base to
		// alternate with.
		m_OriginTopLabelText = m_TopLabel.text;
		m_TwTopLabel.Play(true);
        m_TwTopLabel.Reset();
	}

	/// <summary>
	/// Fades in the slot's "Cover" child. OnCharEffPerformFinished takes over when the fade ends.
	/// Inactive slots are skipped.
	/// </summary>
	void StartCharEffPerform(GameObject obj)
	{
		if (!obj.activeSelf) return;
		Transform trans = obj.transform;
		TweenAlpha tw = trans.Find("Cover").GetComponent<TweenAlpha>();
		tw.onFinished = new UITweener.OnFinished(OnCharEffPerformFinished);
        tw.gameObject.SetActive(true);
        tw.Play(true);
		tw.Reset();
	}

	void OnCharEffPerformFinished(UITweener tween)
	{
		// The tween sits on "Cover", so its parent is the slot root that holds "Eff" and
		// "CharImg".
		Transform trans = tween.transform.parent;
		tween.gameObject.SetActive(false);
		trans.Find("Eff").gameObject.SetActive(true);
		UISprite img = trans.Find("CharImg").GetComponent<UISprite>();
		img.alpha = 1.0f;
		// Resetting the scale to one undoes the 0.8 scale that RenderOthers gives the main
		// character while the mission is not complete.
		trans.localScale = Vector3.one;
	}

	/// <summary>
	/// Alternates on each ping-pong. When the saved text is showing, the "ui_chain_effect1" text
	/// replaces it; otherwise the saved text comes back.
	/// </summary>
	void OnTwTopLabelPingPonged(UITweener tween)
	{
		if (m_TopLabel.text == m_OriginTopLabelText)
		{
			m_TopLabel.text = DBManager.Instance.GetText("ui_chain_effect1");
		}
		else
		{
			m_TopLabel.text = m_OriginTopLabelText;
		}
	}

	// 패킷으로 차징정보를 건내받는 경우(캐릭터 인벤화면)
	public void Open(SC_MiniCollection msg)
	{
		// Reloads the character only when none is held or the id differs.
		if (MainCharacter == null || MainCharacter.Ch_Number != msg.card_base_id)
			MainCharacter = DBManager.Instance.GetCharacter(msg.card_base_id);
			
		// Position is 1-based here. For example, chain_position 1 reads mission index 0.
		Position = msg.chain_position;
		CharacterCh chInfo = DBManager.Instance.GetCharacterCh(MainCharacter.Ch_Chain_Id);
		if (chInfo == null) return;
		EffectInfo = chInfo.GetMissionInfo(Position -1);

		// mission 이 없는 chapter 의 경우... 단순정보보기용으로 동작시키면 보상이 없다.
		if (EffectInfo == null || EffectInfo.Effect == eCnEffect.NONE || EffectInfo.Characters[0] == 0)	return; 

		//팝업을 활성화 시키고 필요정보 초기화
		gameObject.SetActive(true);
		// Starts as true. Any active slot whose collection_history entry is not 1 clears it, and
		// that slot is drawn dimmed.
		IsCompletedCollection = true;
		GameObject obj = null;
		bool bGet = false;
		for (int i = 0; i < m_FriendsObj.Count; i++)
		{
			obj = m_FriendsObj[i]; 
			obj.SetActive(EffectInfo.Characters[i] != 0);
			if (obj.activeSelf)
			{
				bGet = msg.collection_history[i] == 1;
				if (!bGet) IsCompletedCollection = false;
				RenderChar(obj, EffectInfo.Characters[i], bGet, false);
			}
		}
		RenderOthers();
	}

	// 미션객체를 직접 건내받는 경우(Chain 화면)
	public void Open(ChainItem chainItem)
	{
		// IsDoingMission is true only when CharChainManager's current chain matches both this
		// character and this position.
		MainCharacter = chainItem.CharInfo;
		IsCompletedMission = chainItem.IsCompleted;
		IsDoingMission = (Singleton<CharChainManager>.Instance.CurChainCharBaseID == MainCharacter.Ch_Number)
							&&
						(Singleton<CharChainManager>.Instance.CurChainPosition == chainItem.Position);
		EffectInfo = chainItem.EffectInfo;
		Position = chainItem.Position;

		// A completed or running mission implies a complete collection. In that case the popup
		// shows at once, every slot at full alpha and "Eff" lit only when the mission is
		// completed. Otherwise the popup is not activated here and the per-slot state is requested
		// from the server.
		IsCompletedCollection = IsCompletedMission || IsDoingMission;
		if (IsCompletedCollection)
		{
			gameObject.SetActive(true);
			GameObject obj = null;
			for (int i = 0; i < m_FriendsObj.Count; i++)
			{
				obj = m_FriendsObj[i]; 
				obj.SetActive(EffectInfo.Characters[i] != 0);
				if (obj.activeSelf)
				{
					RenderChar(obj, EffectInfo.Characters[i], true, IsCompletedMission);
				}
			}
			RenderOthers();
		}
		else // mini collection 을 위해 서버에 패킷을 요청해야한다.
		{
			CS_MiniCollection req = new CS_MiniCollection();
			req.card_base_id = MainCharacter.Ch_Number;
			req.chain_position = Position;
			NetworkManager.Instance.ReqSendMsg(req, false);
		}
	}

	// 업적에서 사용하는 서버통신이 필요없는 mini collection
	public void OpenByAchievement(int mainCharBaseID, CnMissionInfo missionInfo)
	{
		// Needs no server state. Slots and the main character are drawn dimmed, with no progress
		// counter, and the start button is left untouched.
		MainCharacter = DBManager.Instance.GetCharacter(mainCharBaseID);
		IsCompletedMission = false;
		IsDoingMission = false;
		EffectInfo = missionInfo;
		IsCompletedCollection = true;
		GameObject obj = null;
		for (int i = 0; i < m_FriendsObj.Count; i++)
		{
			obj = m_FriendsObj[i]; 
			obj.SetActive(missionInfo.Characters[i] != 0);
			if (obj.activeSelf)
			{
				RenderChar(obj, EffectInfo.Characters[i], false, false);
			}
		}
		RenderOthers(true);

	}

	/// <summary>
	/// Draws one slot. "Eff" is shown only when bOnEff is set. The thumbnail comes from the
	/// character with id charID. Alpha is 1 when owned and 0.3 otherwise. The "NotGetLabel" child
	/// is optional.
	/// </summary>
	void RenderChar(GameObject obj, int charID, bool bGet, bool bOnEff)
	{
		Transform trans = obj.transform;
		trans.Find("Eff").gameObject.SetActive(bOnEff);

		UISprite img = trans.Find("CharImg").GetComponent<UISprite>(); 
		Character charInfo = DBManager.Instance.GetCharacter(charID);

		ResourceManager.Instance.SetCharThumbnailImgSpr(img, charInfo, 0, false, null, 0, 0);			// 0은 초보자/이벤트 Skin 구분을 위함.

		img.alpha = bGet ? 1.0f : 0.3f;
		Transform noGetTrans = trans.Find("NotGetLabel");
		if (noGetTrans != null) 
		{
			noGetTrans.gameObject.SetActive(!bGet);
		}
	}

	/// <summary>
	/// Text keys are built from the effect's enum name. For AFF they are "Effect_AFF_Na",
	/// "Effect_AFF_De" and "mi_chain_sc_AFF".
	/// </summary>
	void RenderOthers(bool isByAchievement = false)
	{
		UIGridExt.SetPosCenter(m_FriendsGrid);

		if (!isByAchievement) RefreshStartBtn();
		m_TopEffectIcon.spriteName = ResourceManager.Instance.GetChainEffIconSprName(EffectInfo.Effect, IsCompletedMission, false);
		m_TopSpinEffObj.SetActive(IsCompletedMission);
		m_TopLabel.text = DBManager.Instance.GetText(string.Format("Effect_{0}_Na", EffectInfo.Effect.ToString()));
		m_TopLabel.color = CnEffectColors[EffectInfo.Effect];
		m_TopLabel.effectColor = CnEffectOutlineColors[EffectInfo.Effect];
		if (IsCompletedMission)
		{
			m_OriginTopLabelText = m_TopLabel.text;
			m_TwTopLabel.Play(true);
            m_TwTopLabel.Reset();
		}
		else
		{
			// Disabling the tween keeps it from swapping the label text left over from an earlier
			// open.
			m_TwTopLabel.enabled = false;
		}

		RenderChar(m_MainCharObj, MainCharacter.Ch_Number, !isByAchievement, IsCompletedMission);
		// The main character is full size when the mission is completed and scaled to 0.8
		// otherwise.
		m_MainCharObj.transform.localScale = IsCompletedMission ? Vector3.one : new Vector3(0.8f, 0.8f, 1.0f);
		m_MainEffectLabel.text = DBManager.Instance.GetText(string.Format("Effect_{0}_De", EffectInfo.Effect.ToString()));

		if (!IsCompletedCollection)
		{
			m_MissionDescLabel.text = string.Format(GreenColorTag, DBManager.Instance.GetText("ui_chain_condition_getch"));
		}
		else
		{
			// The progress prefix appears only outside the achievement view and before completion,
			// using CurChainValue when the mission is running and 0 otherwise. For example, a
			// mission that is not running with MissionTarget 5 shows "[0/5]" in the colour tag,
			// followed by the mission text with 5 in its {0}.
			int curVal = IsDoingMission ? Singleton<CharChainManager>.Instance.CurChainValue : 0;
			string conditionVal = string.Empty;
			if (!isByAchievement && !IsCompletedMission)
			{
				conditionVal = string.Format(GreenColorTag, string.Format("[{0}/{1}]", curVal, EffectInfo.MissionTarget));
			}
			m_MissionDescLabel.text = conditionVal
				+
                string.Format(DBManager.Instance.GetText(string.Format("mi_chain_sc_{0}", EffectInfo.Effect.ToString())), EffectInfo.MissionTarget);
		}
	}


	/// <summary>
	/// Passing true re-reads IsDoingMission from CharChainManager first. All three labels are
	/// hidden, then exactly one is shown. An incomplete collection gets a 0.3-alpha panel with no
	/// collider and the start label. A completed mission gets the OK label with the doing sprite
	/// hidden. A running mission gets the doing label. Any other case gets the start label.
	/// </summary>
	public void RefreshStartBtn(bool bUpdateDoing = false)
	{
		if (bUpdateDoing)
		{
			IsDoingMission = (Singleton<CharChainManager>.Instance.CurChainCharBaseID == MainCharacter.Ch_Number)
							&&
							(Singleton<CharChainManager>.Instance.CurChainPosition == Position);
		}
		m_StartBtnDoing.gameObject.SetActive(true);
		m_StartBtnDoing.spriteName = IsDoingMission ? "limitBreak_point_sel" : "limitBreak_point_dis";
		m_StartBtnOkLabelObj.SetActive(false);
		m_StartBtnStartLabelObj.SetActive(false);
		m_StartBtnDoingLabelObj.SetActive(false);
		if (!IsCompletedCollection)
		{
			m_StartBtnPanel.alpha = 0.3f;
			m_StartBtnPanel.collider.enabled = false;
			m_StartBtnStartLabelObj.SetActive(true);
		}
		else
		{
			m_StartBtnPanel.alpha = 1.0f;
			m_StartBtnPanel.collider.enabled = true;
			if (IsCompletedMission)
			{
				m_StartBtnDoing.gameObject.SetActive(false);
				m_StartBtnOkLabelObj.SetActive(true);
			}
			else if (IsDoingMission)
			{
				m_StartBtnDoingLabelObj.SetActive(true);
			}
			else
			{
				m_StartBtnStartLabelObj.SetActive(true);
			}
		}
	}

	/// <summary>
	/// The back button closes the confirm popup first if it is open, and only otherwise closes this
	/// popup.
	/// </summary>
	public void OnAppBackButtonClick()
	{
		if (m_CharChainConfirmPopup.gameObject.activeSelf)
		{
			m_CharChainConfirmPopup.Close();
		}
		else
		{
			OnClickCloseBtn();
		}
	}

	void OnClickCloseBtn()
	{
		gameObject.SetActive(false);
		// Closing advances the tutorial only while it is in its clubchain trigger state.
		if (SingletonBehaviour<TutorialManager>.Instance.IsTriggerState(eTutorial.clubchain))
		{
			SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
		}
	}

	void OnClickStartBtn()
	{
		// A completed or running mission turns the start button into a close button.
		if(IsCompletedMission || IsDoingMission)
		{
			OnClickCloseBtn();
		}
		else
		{
			CS_CharacterChain req = new CS_CharacterChain();
			req.chain_command = 0;
			req.chain_position = Position;
			req.card_base_id = MainCharacter.Ch_Number;
			// When CharChainManager already holds mission info, the request goes through the
			// confirm popup; otherwise it is sent directly.
			if (Singleton<CharChainManager>.Instance.CurChainMissionInfo != null)
			{
				m_CharChainConfirmPopup.Open(MainCharacter, req);
			}
			else
			{
				NetworkManager.Instance.ReqSendMsg(req, false);
			}
		}
	}
}
