/*
 * Shows a panel that slides in with the user's goalkeeper card, whether its active guard is
 * reserved, and a cool-down dial for the keeper's skill gauge. Show plays the TweenPosition
 * forward or backward, skips when the panel already rests at that end, and loads card info only
 * when showing. ReserveBtnClick flips the reservation flag stored on the card itself and redraws
 * the panel. While an active shoot skill effect is playing, it also passes the new flag to the
 * goalkeeper battle card of the enemy of the ball owner. Awake must run before Show, because Show
 * reads the cached tween.
 */
using UnityEngine;

public class CBattleReserveGuard : MonoBehaviour
{
    public UISprite SprGKIcon;
    public UISprite SprGKCard;

    public UILabel LabelReserve;
    public UILabel LabelOnOff;
    public UISprite SprOn;
    public UISprite SprOff;

	public GameObject ParentOn;
	public GameObject ParentOff;

    public Transform ParentSkillATB;
    public Transform ParentMinuteHand;
    public UISprite SprRoundBox;

    private TweenPosition m_TwPos;
    private Card m_UserGKCardInfo;

    /// <summary>
    /// In each colour pair, index 0 is used for the on state and index 1 for the off state.
    /// </summary>
    readonly Color[] colorLabelReserve = new Color[2] { new Color(180f / 255f, 244f / 255f, 255f / 255f), new Color(208f / 255f, 208f / 255f, 208f / 255f) };
    readonly Color[] colorLabelReserveEffect = new Color[2] { new Color(0f / 255f, 100f / 255f, 131f / 255f), new Color(61f / 255f, 61f / 255f, 61f / 255f) };
    readonly Color[] colorLabelOnOff = new Color[2] { new Color(50f / 255f, 203f / 255f, 255f / 255f), new Color(41f / 255f, 41f / 255f, 41f / 255f) };
    readonly Color[] colorLabelOnOffEffect = new Color[2] { new Color(62f / 255f, 62f / 255f, 62f / 255f), new Color(137f / 255f, 137f / 255f, 137f / 255f) };

    void Awake()
    {
        m_TwPos = transform.GetComponent<TweenPosition>();
    }

    public void Show(bool bShow, Card GKCardInfo)
    {
        // A tweenFactor of 0 means fully hidden and 1 fully shown, so asking for the current end
        // state does nothing and does not restart the slide.
        if (bShow == false && m_TwPos.tweenFactor <= 0f)
        {
            return;
        }

        if (bShow == true && m_TwPos.tweenFactor >= 1f)
        {
            return;
        }

        // Set Reserve Guard Info
        SetReserveGuardInfo(bShow, GKCardInfo);

        // Play PingPong
        m_TwPos.Play(bShow);
        m_TwPos.Reset();
    }

    void SetReserveGuardInfo(bool bShow, Card GKCardInfo)
    {
        // Hiding keeps the last card cached, so ReserveBtnClick still acts on the keeper that was
        // shown last.
        if (bShow == false)
            return;

        m_UserGKCardInfo = GKCardInfo;    // User GoalKeeper
        SprGKIcon.spriteName = Singleton<ResourceManager>.Instance.GetGKElementIconName(m_UserGKCardInfo.data.CharInfo.Ch_Element);
        Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(SprGKCard, m_UserGKCardInfo.data);

        UpdateInfo();
    }

    bool IsReserveActiveGuard()
    {
        return m_UserGKCardInfo.ReserveActiveGuard;
    }

    void UpdateInfo()
    {
        // Every text, colour and on/off object below follows this one flag.
        bool bIsOn = IsReserveActiveGuard();

        // Reserve Active Guard On/Off
        LabelReserve.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_match_skill_block_reservation");
        LabelReserve.color = bIsOn ? colorLabelReserve[0] : colorLabelReserve[1];
        LabelReserve.effectColor = bIsOn ? colorLabelReserveEffect[0] : colorLabelReserveEffect[1];
        LabelOnOff.text = bIsOn ? SingletonBehaviour<DBManager>.Instance.GetText("ui_match_skill_block_on") : SingletonBehaviour<DBManager>.Instance.GetText("ui_match_skill_block_off");
        LabelOnOff.color = bIsOn ? colorLabelOnOff[0] : colorLabelOnOff[1];
        LabelOnOff.effectColor = bIsOn ? colorLabelOnOffEffect[0] : colorLabelOnOffEffect[1];
        SprOn.gameObject.SetActive(bIsOn);
        SprOff.gameObject.SetActive(!bIsOn);
		ParentOn.SetActive(bIsOn);
		ParentOff.SetActive(!bIsOn);

        // The dial follows the same rules as the situation item: a full gauge hides the hand, and
        // the box fill is the share left. A rate of 0.4 gives a fill of 0.6 and a hand at -144
        // degrees.
        if(m_UserGKCardInfo.MaxSkillATB > 0)
        {
            float fSkillATB_Rate = (float)m_UserGKCardInfo.SkillATB / (float)m_UserGKCardInfo.MaxSkillATB;
            if(fSkillATB_Rate >= 1f)
            {
                ParentSkillATB.gameObject.SetActive(false);
                ParentMinuteHand.gameObject.SetActive(false);
            }
            else
            {
                ParentSkillATB.gameObject.SetActive(true);
                ParentMinuteHand.gameObject.SetActive(true);

                ParentMinuteHand.transform.localRotation = Quaternion.Euler(0f, 0f, fSkillATB_Rate * -360f);
            }

            float fInvCoolTimeRate = 1f - fSkillATB_Rate;
            SprRoundBox.fillAmount = fInvCoolTimeRate;
        }
        else
        {
            // Without a skill gauge the box is emptied to 0 rather than hidden.
            ParentSkillATB.gameObject.SetActive(false);
            ParentMinuteHand.gameObject.SetActive(false);
            SprRoundBox.fillAmount = 0f;
        }
    }

    public void ReserveBtnClick()
    {
        // The toggle is ignored while the active guard effect is playing.
        if(SkillPanelManager.Instance.IsDoingActiveGuardSkillEffect())
        {
            return;
        }

        // The flag lives on the card, so it stays in force after the panel is hidden.
        m_UserGKCardInfo.ReserveActiveGuard = !m_UserGKCardInfo.ReserveActiveGuard;

        UpdateInfo();

        // 스킬 사용중일때 예약하기 클릭시 -> 적GK의 스킬에 대한 예약처리를 해준다
        if (SkillPanelManager.Instance.IsDoingActiveSkillEffect(eSKCONDITION.SK_Con_ActiveShoot) == true)
        {
            User EnemyPlayer = BattlePlayManager.Instance.GetEnemyUser(BattlePlayManager.Instance.BallOwnCard.m_Owner);
            BattleCard GKBattleCard = CardPanelManager.Instance.GetGKBattleCard(EnemyPlayer);

            GKBattleCard.SetReserveDuringActiveSkill(m_UserGKCardInfo.ReserveActiveGuard);
        }
    }
}
