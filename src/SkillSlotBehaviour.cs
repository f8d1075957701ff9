/*
 * Shows one skill slot. SetSkill stores the IDs and switches the lock, active/passive, duration
 * and icon objects from the skill record it looks up in DBManager. IsActivated separately drives a
 * blinking alpha tween on the icon.
 */
using UnityEngine;


public class SkillSlotBehaviour : MonoBehaviour
{
	public GameObject m_LockObj;
	public GameObject m_ActiveObj;
	public GameObject m_PassiveObj;
	public GameObject m_TimeObj;
	public UISprite m_SkillIconTexture;
	public UILabel	m_LvLabel;
	public bool		m_IsCallPopup = false;



	private int		SkillID;
	private int		CardLv;
	private int		SkillLv;

    /// <summary>
    /// Three states: null means no highlight, true runs the icon's TweenAlpha, and false rewinds
    /// the tween but leaves it stopped.
    /// </summary>
    private bool? m_IsActivated = null;
    public bool? IsActivated
    {
        get
        {
            return m_IsActivated;
        }
        set
        {
            // Assigning the value it already holds does nothing, so the tween is not restarted
            // each time a caller re-sends the same state.
            if (m_IsActivated != value)
            {
                m_IsActivated = value;

                TweenAlpha tw = m_SkillIconTexture.GetComponent<TweenAlpha>();
                if (value == null)
                {
                    // Full opacity is restored before the tween is disabled, otherwise the icon
                    // could stay at whatever alpha the tween had reached.
                    tw.alpha = 1.0f;
                    tw.enabled = false;
                }
                else
                {
                    tw.Reset();
                    tw.enabled = (bool)value;
                }
            }
        }
    }


	public void SetSkill(int skID, int cardLv, int skLv)
	{
		SkillID = skID;
		CardLv	= cardLv;
		SkillLv = skLv;

		// An ID of 0 or a level below 1 shows the locked slot, with the passive frame left on
		// behind it.
		if (skID == 0 || skLv < 1)
		{
			m_LockObj.SetActive(true);
			m_ActiveObj.SetActive(false);
			m_TimeObj.SetActive(false);
			m_PassiveObj.SetActive(true);
			m_SkillIconTexture.gameObject.SetActive(false);
			if (m_LvLabel != null) m_LvLabel.text = string.Empty;
		}
		else
		{
			Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill(skID);
			if (skill.Sk_Type == eSkType.active)
			{
				m_ActiveObj.SetActive(true);
				m_PassiveObj.SetActive(false);
			}
			else
			{
				m_ActiveObj.SetActive(false);
				m_PassiveObj.SetActive(true);
			}
			
			m_LockObj.SetActive(false);
			m_SkillIconTexture.gameObject.SetActive(true);
			m_SkillIconTexture.spriteName = skill.Sk_icon;
			// The time marker appears only for skills with a positive sustainment time.
			if (skill.Sk_sustainment_time > 0)
			{
				m_TimeObj.SetActive(true);
			}
			else
			{
				m_TimeObj.SetActive(false);
			}

			// The localized format string receives skLv as its {0} argument.
			if (m_LvLabel != null) m_LvLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_level"), skLv);
		}
	}

}
