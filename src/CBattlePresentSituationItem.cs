/*
 * Displays one card's battle status row: a thumbnail, a normal ATB bar, an optional sort number,
 * and a clock-style dial that shows either the time since death or the remaining skill cool-down.
 * Assigning CardInfo loads the thumbnail and redraws the row with no sort number. Callers then
 * call UpdateItemInfo again whenever the card's ATB, skill gauge or death state changes.
 * InitTeamInfoByLineMove only toggles the sort badge and rewinds its alpha tween. Thumbnail images
 * come from ResourceManager and the time strings from BattlePlayManager.
 */
using UnityEngine;

public class CBattlePresentSituationItem : MonoBehaviour
{
    public UILabel LabelTime;
    public UILabel LabelTimeType;

    public UISlider ProgressATB;
    public Transform ParentDeath;
    public UILabel LabelDeathTime;
    public UILabel LabelDeathTimeType;
    public UISprite SprDeathRed;
    public Transform ParentMinuteHand;
    public Transform ParentSort;
    public UILabel LabelSort;
    public UISprite SprRoundBox;

    public UISprite SprThumbnail;

    private Card m_CardInfo;
    /// <summary>
    /// The setter needs a non-null card, because SetItemInfo and UpdateItemInfo both dereference it
    /// straight away.
    /// </summary>
    public Card CardInfo
    {
        get { return m_CardInfo; }
        set
        {
            m_CardInfo = value;

            // Set Card Info
            SetItemInfo();
            UpdateItemInfo(false, 0);
        }
    }

    void SetItemInfo()
    {
        Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(SprThumbnail, m_CardInfo.data);
    }

    public void UpdateItemInfo(bool bEnable, int nSort)
    {
        // ATB is scaled against a fixed 3000, so an ATB of 1500 fills half the bar.
        float fNormalATB_Rate = CardInfo.ATB / 3000f;
        ProgressATB.sliderValue = fNormalATB_Rate;

        // A sort value of 0 hides the badge; any other value shows it with that number as text.
        ParentSort.gameObject.SetActive(nSort == 0 ? false : true);
        LabelSort.text = nSort.ToString();

        // Both are switched on at every call, so each branch below only has to turn off the parts
        // it does not use.
        ParentMinuteHand.gameObject.SetActive(true);
        SprRoundBox.gameObject.SetActive(true);

        // The ratio is computed before the branch, but it is only read where MaxSkillATB is
        // positive, so a zero maximum never reaches the dial.
        float fSkillATB_Rate = (float)CardInfo.SkillATB / (float)CardInfo.MaxSkillATB;
        if (CardInfo.IsDie())
        {
            ParentDeath.gameObject.SetActive(true);
            ParentMinuteHand.gameObject.SetActive(true);
            SprRoundBox.gameObject.SetActive(false);

            LabelTime.text = string.Empty;
            LabelTimeType.text = string.Empty;

            string strResultDeathTimeType = string.Empty;
            LabelDeathTime.text = BattlePlayManager.Instance.GetDeathTimeString(CardInfo.DeadTick, ref strResultDeathTimeType).ToString();
            LabelDeathTimeType.text = strResultDeathTimeType;

            // The number and its unit are centred as one pair: the number sits half the combined
            // width left of zero plus half its own width, and the unit follows it, 10 lower and 2
            // forward on z. For widths 40 and 20 the total is 60, the number goes to -10 and the
            // unit to -10+20+10 = 20.
            float fDeathTimeWidth = LabelDeathTime.relativeSize.x * LabelDeathTime.transform.localScale.x;
            float fDeathTimeTypeWidth = LabelDeathTimeType.relativeSize.x * LabelDeathTimeType.transform.localScale.x;
            float fSumDeathTimeWidth = fDeathTimeWidth + fDeathTimeTypeWidth;
            float fStartPosX = -(fSumDeathTimeWidth / 2f) + (fDeathTimeWidth / 2f);
            LabelDeathTime.transform.localPosition = Vector3.right * fStartPosX + Vector3.back * 2f;
            LabelDeathTimeType.transform.localPosition = Vector3.right * (fStartPosX + (fDeathTimeWidth / 2f) + (fDeathTimeTypeWidth / 2f)) + Vector3.up * -10f + Vector3.back * 2f;

            // The death dial spans two round increments, so a DeadTick equal to IncRoundTick fills
            // half of the red sprite.
            int nTotalDieTick = BattlePlayManager.Instance.IncRoundTick * 2;
            float fInvDieTick = (float)CardInfo.DeadTick / (float)nTotalDieTick;
            SprDeathRed.fillAmount = fInvDieTick;

            // The hand turns from -360 degrees at zero ticks to 0 at a full fill; at half fill it
            // sits at -180.
            ParentMinuteHand.transform.localRotation = Quaternion.Euler(0f, 0f, (fInvDieTick-1f) * 360f);
        }
        else
        {
            if (CardInfo.MaxSkillATB > 0)
            {
                // Set Cool Time Info
                ParentDeath.gameObject.SetActive(false);

                // A full skill gauge clears the text and hides the hand, but the round box fill
                // below still runs and drops to 0.
                if (fSkillATB_Rate >= 1f)
                {
                    LabelTime.text = string.Empty;
                    LabelTimeType.text = string.Empty;

                    ParentMinuteHand.gameObject.SetActive(false);
                }
                else
                {
                    ParentMinuteHand.gameObject.SetActive(true);

                    string strResultCoolTimeType = string.Empty;
                    LabelTime.text = BattlePlayManager.Instance.GetCoolTimeString(CardInfo.SkillATB, CardInfo.MaxSkillATB, ref strResultCoolTimeType).ToString();
                    LabelTimeType.text = strResultCoolTimeType;

                    // This uses the same centring as the death labels, applied to the cool-down
                    // number and its unit.
                    float fDeathTimeWidth = LabelTime.relativeSize.x * LabelTime.transform.localScale.x;
                    float fDeathTimeTypeWidth = LabelTimeType.relativeSize.x * LabelTimeType.transform.localScale.x;
                    float fSumDeathTimeWidth = fDeathTimeWidth + fDeathTimeTypeWidth;
                    float fStartPosX = -(fSumDeathTimeWidth / 2f) + (fDeathTimeWidth / 2f);
                    LabelTime.transform.localPosition = Vector3.right * fStartPosX + Vector3.back * 2f;
                    LabelTimeType.transform.localPosition = Vector3.right * (fStartPosX + (fDeathTimeWidth / 2f) + (fDeathTimeTypeWidth / 2f)) + Vector3.up * -10f + Vector3.back * 2f;

                    // The hand turns clockwise in proportion to the gauge, so a rate of 0.25 gives
                    // -90 degrees.
                    ParentMinuteHand.transform.localRotation = Quaternion.Euler(0f, 0f, fSkillATB_Rate * -360f);
                }

                // The box shows the share still to charge, so a rate of 0.25 leaves 0.75 filled.
                float fInvCoolTimeRate = 1f - fSkillATB_Rate;
                SprRoundBox.fillAmount = fInvCoolTimeRate;
            }
            else
            {
                // not use cool time
                ParentDeath.gameObject.SetActive(false);

                // A card with no skill gauge shows no text, no hand and no box.
                LabelTime.text = string.Empty;
                LabelTimeType.text = string.Empty;
                ParentMinuteHand.gameObject.SetActive(false);
                SprRoundBox.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows the sort badge only when bEnable is true, rewinding its alpha tween to the start
    /// either way.
    /// </summary>
    public void InitTeamInfoByLineMove(bool bEnable, int nSort)
    {
        ParentSort.gameObject.SetActive(bEnable);

        ParentSort.GetComponent<TweenAlpha>().tweenFactor = 0f;

        // When the badge would be hidden but the card has LinePush set, it is kept visible and its
        // alpha tween is reset to replay from the start.
        if (bEnable == false && m_CardInfo.LinePush)
        {
            ParentSort.gameObject.SetActive(true);
            ParentSort.GetComponent<TweenAlpha>().tweenFactor = 0f;
            ParentSort.GetComponent<TweenAlpha>().Reset();
        }
    }
}
