/*
 * Popup where a club leader picks the club's defense weather among grave, rain and wind. OnEnable
 * checks the box for the club's current weather and fills each slot's icon, effect text and hint,
 * enabling checkbox colliders only for the leader. OnDisable compares the checked box with the
 * weather read on enable and, if it differs, updates the club manager and sends one
 * CS_Club_Weather request. The close button and the app back button both just deactivate the
 * object, which triggers OnDisable.
 */
using UnityEngine;

public class ClubMatchWeatherSelectPopup : MonoBehaviour {

	public EmblemBehaviour m_TitleEmblem;
	public SimpleComeOutBehaviour m_Title;
	public UICheckbox[] m_WeatherCheckbox;
	public MatchWeather[] m_ClubWeather;
	public UILabel[] m_LabelWeatherEffect;
	public UILabel[] m_UncheckedBoxLabel;

	eWEATHER m_SelectedWeather;
	/// <summary>
	/// Index i here pairs with index i of each inspector array, so those arrays need at least three
	/// entries.
	/// </summary>
	eWEATHER[] m_ShowWeatherList = { eWEATHER.GRAVE, eWEATHER.RAIN, eWEATHER.WIND };

	void Awake()
	{
		// optionCanBeNone is switched on briefly so every box can be unchecked, and OnEnable
		// switches it off again.
		for(int i=0; i<m_WeatherCheckbox.Length; ++i)
		{
			m_WeatherCheckbox[i].optionCanBeNone = true;
			m_WeatherCheckbox[i].isChecked = false;
		}
	}

	void OnEnable()
	{
		AppBackButtonManager.Instance.AddObject(this);
		bool isClubLeader        = Singleton<ClubManager>.Instance.IsClubLeader();
		string uncheckedBoxLabel = SingletonBehaviour<DBManager>.Instance.GetText((isClubLeader) ? "ui_clubwar_defense_weather_change_button" : "ui_clubwar_defense_weather_change_fail");

		m_SelectedWeather = (eWEATHER)Singleton<ClubManager>.Instance.MyClub.Club.weather;
		for(int i=0; i<m_ShowWeatherList.Length; ++i)
		{
			m_WeatherCheckbox[i].optionCanBeNone = false;
			if(m_ShowWeatherList[i] == m_SelectedWeather)
			{
				m_WeatherCheckbox[i].isChecked = true;
			}
			m_ClubWeather[i].SetWeather(m_ShowWeatherList[i], true, true, true);
			// Non-leaders see the options but cannot click them, and get the change-fail hint
			// instead of the change-button text.
			m_WeatherCheckbox[i].collider.enabled = isClubLeader;

			m_UncheckedBoxLabel[i].text = uncheckedBoxLabel;
			m_LabelWeatherEffect[i].text = string.Empty;
			// The effect text stays empty when no skill exists for the weather's skill id.
			Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(Singleton<MatchManager>.Instance.GetWeatherSkillId(m_ShowWeatherList[i]));
			if(skill != null)
			{
				m_LabelWeatherEffect[i].text = skill.GetDescStr(1,1);
			}
		}

		for(int i=0; i<m_WeatherCheckbox.Length; ++i)
		{
			m_WeatherCheckbox[i].optionCanBeNone = false;
		}

		m_TitleEmblem.SetData(Singleton<ClubManager>.Instance.MyClub.Club);

		if(!m_Title.IsOpen)
		{
			m_Title.setOpen();
		}
	}

	void OnDisable()
	{
		AppBackButtonManager.Instance.RemoveObject(this);
		for(int i=0; i<m_WeatherCheckbox.Length; ++i)
		{
			// Only the first checked box whose weather differs from the one loaded on enable is
			// sent; local club state is set before the request goes out, and the return skips
			// closing the title.
			if(m_WeatherCheckbox[i].isChecked && m_ShowWeatherList[i] != m_SelectedWeather)
			{
				CS_Club_Weather req = new CS_Club_Weather();
				req.club_sid = Singleton<ClubManager>.Instance.MyClub.Club.club_sid;
				req.weather_type = (byte)m_ShowWeatherList[i];
				Singleton<ClubManager>.Instance.SetWeather(m_ShowWeatherList[i]);

				SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(req);
				return;
			}
		}

		m_Title.setClose();
	}

	void OnClickClose()
	{
		gameObject.SetActive(false);
	}

	public void AppBackButtonClick()
	{
		OnClickClose();
	}
}
