/*
 * A slot widget for one position and index in a formation. It extends the card-list item with a
 * focus highlight, ace mark, lock icon, position bonus icon, chain-effect icons and a cost-over
 * mark. Each property setter calls Start itself when Start has not run yet, so setters called
 * early still find their child objects set up. Assigning CardInfo always clears the ace mark, and
 * CalcCost and UncheckCost share the cost-over object and the IsUsed flag.
 */
using UnityEngine;

public class FormationUIContent : CardListUIContent
{
    public UISprite m_Bg;

    public GameObject m_FocusOnObj;
	public UISprite m_BgFocusOn;
	public UISprite m_BonusOn;

    public UISprite m_AceMark;
	public UISprite m_LockIcon;

    public UIGrid m_ChainEffGrid;

    public eChPosition m_Position;
    /// <summary>
    /// Together with m_Position, this matches the slot's child name and selects the position bonus.
    /// </summary>
    public int m_Index;

    bool m_IsStarted;
    bool m_IsFocused;

    public bool IsFocused
    {
        get { return m_IsFocused; }
        set
        {
            // 이 Start는 이 함수가 다른 클래스의 OnEnable같은 데에서 호출되면서 
            // 정작 이 객체의 컴포넌트들은 초기화되지 않은 채 Focused 여부가 체크되는 것을 방지하고자
            if (!m_IsStarted)
                Start();

            // Unfocusing always clears the cost-over mark, even when the slot was already
            // unfocused.
            if (!value)
            {
                UncheckCost();
            }

            // True whenever value is true, so focusing again replays the tween. It is also true
            // when focus turns off.
            if (m_IsFocused != value || value)
            {
                if (value)
                {
                    m_FocusOnObj.SetActive(true);

                    TweenAlpha tw = m_FocusOnObj.GetComponent<TweenAlpha>();
                    tw.Play(true);

                    // m_FocusOnObj.SetActive 를 끄면서 TW 리셋을 시키기 위해 패턴 변경함.
                    tw.Reset();
                }
                else
                {
                    TweenAlpha tw = m_FocusOnObj.GetComponent<TweenAlpha>();
                    // Alpha is restored and the tween is stopped before the object is hidden, so
                    // the next focus starts clean.
                    tw.alpha = 1;
                    tw.enabled = false;
                    m_FocusOnObj.SetActive(false);
                }

                m_IsFocused = value;
            }
        }
    }

	public void CheckPositionBonus( Character charInfo )
	{
		// The bonus is cast to int. A value below 1 hides the icon, and a value of 2, for example,
		// selects "bonusCap_2plus".
		int bonus = (charInfo == null) ? 0 : (int)charInfo.GetPositionBonus( m_Position, m_Index );

		if( bonus < 1 )
			m_BonusOn.gameObject.SetActive( false );
		else
		{
			m_BonusOn.gameObject.SetActive( true );
			m_BonusOn.spriteName = string.Format( "bonusCap_{0}plus", bonus );
		}
	}

    public bool IsAce
    {
        get
        {
            // The ace state is read back from the mark's active flag rather than kept in a field.
            return m_AceMark.gameObject.activeSelf;
        }
        set
        {
            if (!m_IsStarted)
                Start();

            // An empty slot can never show the ace mark.
            if (CardInfo == null)
                value = false;

            m_AceMark.gameObject.SetActive(value);
        }
    }

	public bool IsLock
	{
		get
		{
			return m_LockIcon.gameObject.activeSelf;
		}
		set
		{
			if(m_IsStarted == false)
			{
				Start();
			}
			m_LockIcon.gameObject.SetActive( value );
		}
	}

    public override InvenCard CardInfo
    {
        set
        {
            if (!m_IsStarted)
                Start();

            base.CardInfo = value;

            // Every assignment clears the ace mark, and callers mark the ace again when needed.
            m_AceMark.gameObject.SetActive(false);

            if( value == null )
            {
                if(null != m_ParentWeatherImmunity)
                    m_ParentWeatherImmunity.gameObject.SetActive(false);

                if( null != m_RoleSpecialObj )
                    m_RoleSpecialObj.SetActive( false );
            }




            bool bCardExist = CardInfo != null;
            // The optional "LabelPVP" child shows only while the slot is empty.
            if(transform.Find("LabelPVP") != null)
                transform.Find("LabelPVP").gameObject.SetActive(bCardExist == false);
        }
    }

    void Start()
    {
        if (!m_IsStarted)
        {
            m_IsStarted = true;

            PrintText(string.Empty);

            if (m_Bg != null)
            {
                // The sprite is built from the position. For example, FW gives
                // "CA_formation_fw_dummy", and its focus sprite drops the suffix to give
                // "CA_formation_fw".
                m_Bg.spriteName = "CA_formation_" + m_Position.ToString().ToLower() + "_dummy";
                m_BgFocusOn.spriteName = m_Bg.spriteName.Replace("_dummy", "");
            }


            m_FocusOnObj.SetActive(false);
            m_AceMark.gameObject.SetActive(false);
			m_LockIcon.gameObject.SetActive( false );

            if (null != m_ParentWeatherImmunity)
                m_ParentWeatherImmunity.gameObject.SetActive(false);

            if (null != m_RoleSpecialObj )
                m_RoleSpecialObj.SetActive( false );

        }
    }

    private void ClearChainEff()
    {
        Transform chainTrans = m_ChainEffGrid.transform;
        for (int i = 0; i < chainTrans.childCount; i++)
        {
            chainTrans.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Hides all chain icons, recomputes the card's chain effects against the team, and then shows
    /// the child named by each effect's key before repositioning the grid.
    /// </summary>
    public void UpdateChainEff(TeamFormation team)
	{
		ClearChainEff();
		if( CardInfo != null )
		{
			CardInfo.CalcChainEff( team, null, null, true );

            Transform chainTrans = m_ChainEffGrid.transform;
            foreach (EffectDB effDB in CardInfo.ChainEffList)
            {
                chainTrans.Find(effDB.Key.ToString()).gameObject.SetActive(true);
            }

			m_ChainEffGrid.Reposition();
		}
	}


    /// <summary>
    /// Returns whether a card of inputCost fits this slot. The card already in the slot frees its
    /// own cost, so costOver = inputCost - remainCost - prevCost. For example, 12 - 5 - 8 = -1
    /// fits, while a result of 1 shows "1" and sets IsUsed. A slot without a cost-over object
    /// always fits.
    /// </summary>
    public bool CalcCost(int remainCost, int inputCost)
    {
		if( m_CostOverObj == null )
			return true;

        int prevCost = (CardInfo == null) ? 0 : CardInfo.CharInfo.Ch_Cost;

        int costOver = inputCost - remainCost - prevCost;

        TweenAlphaGroup tw = m_CostOverObj.GetComponent<TweenAlphaGroup>();
        if (costOver <= 0)
        {
            tw.enabled = false;            m_CostOverObj.SetActive(false);
            IsUsed = false;
            return true;
        }
        
        m_CostOverObj.SetActive(true);

        m_CostOverObj.transform.Find("ValueLabel").GetComponent<UILabel>().text = costOver.ToString();

        tw.Play(true);
        tw.Reset();

        IsUsed = true;
        return false;
    }

    public bool IsCostOver
    {
        get
        {
			return m_CostOverObj == null ? false : m_CostOverObj.activeSelf;
        }
    }

    /// <summary>
    /// Skips the base reset when the slot has no cost-over object.
    /// </summary>
    public override void UncheckCost()
    {
		if( m_CostOverObj == null )
			return;

        base.UncheckCost();

        TweenAlphaGroup tw = m_CostOverObj.GetComponent<TweenAlphaGroup>();
        tw.enabled = false;        IsUsed = false;
    }
}
