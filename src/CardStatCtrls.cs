/*
 * Fills a card's stat panel: four stat displays, the limit-break count, per-stat increment labels
 * and the experience readouts. Print is the single entry point. Each call clears the increment
 * labels, the expected-exp bar and the expected level-up text, so preview values from an earlier
 * call are removed.
 */
using UnityEngine;

public class CardStatCtrls : MonoBehaviour
{
    public BasicStatDisplayBehaviour m_POWDisplayer;
    public BasicStatDisplayBehaviour m_TECDisplayer;
    public BasicStatDisplayBehaviour m_PHYDisplayer;
    public BasicStatDisplayBehaviour m_SPDDisplayer;

    public LimitBreakInfoBehaviour m_LimitBreak;

    public UILabel m_POWIncLabel;
    public UILabel m_TECIncLabel;
    public UILabel m_PHYIncLabel;
    public UILabel m_SPDIncLabel;

    public UILabel m_ReqExpLabel;
    public UISlider m_ExpProgressBar;
    public UISlider m_ExpectedExpProgressBar;
    public UILabel m_ExpectedLvUpLabel;

    public void Print(InvenCard cardInfo)
    {
        // Manager-position characters are shown without the four stat displays, and none of them
        // is given data.
        if (eChPositionExt.IsManager(cardInfo.CharInfo.Ch_Position) == true)
        {
            m_POWDisplayer.gameObject.SetActive(false);
            m_TECDisplayer.gameObject.SetActive(false);
            m_PHYDisplayer.gameObject.SetActive(false);
            m_SPDDisplayer.gameObject.SetActive(false);
        }
        else
        {
            m_POWDisplayer.gameObject.SetActive(true);
            m_TECDisplayer.gameObject.SetActive(true);
            m_PHYDisplayer.gameObject.SetActive(true);
            m_SPDDisplayer.gameObject.SetActive(true);

            // Each display receives the base stat, its plus count, the card, the matching
            // NumValCalculator function and the bonus added from outside sources.
            m_POWDisplayer.Display(cardInfo.POW, cardInfo.POWPlusCnt, cardInfo, NumValCalculator.CalcPOW, cardInfo.IncPOWByOutside);
            m_TECDisplayer.Display(cardInfo.TEC, cardInfo.TECPlusCnt, cardInfo, NumValCalculator.CalcTEC, cardInfo.IncTECByOutside);
            m_PHYDisplayer.Display(cardInfo.PHY, cardInfo.PHYPlusCnt, cardInfo, NumValCalculator.CalcPHY, cardInfo.IncPHYByOutside);
            m_SPDDisplayer.Display(cardInfo.SPD, cardInfo.SPDPlusCnt, cardInfo, NumValCalculator.CalcSPD, cardInfo.IncSPDByOutside);
        }

        m_LimitBreak.SetLimitBreakCnt(cardInfo.LimitBreakCnt);

        m_POWIncLabel.text = string.Empty;
        m_TECIncLabel.text = string.Empty;
        m_PHYIncLabel.text = string.Empty;
        m_SPDIncLabel.text = string.Empty;

        if(m_ReqExpLabel != null)
        {
            // Remaining exp is ReqExp minus Exp, so 500 - 320 = 180, placed into the localized
            // "ui_ch_nextlevel" text; a max-level card shows 0.
            m_ReqExpLabel.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_nextlevel"), cardInfo.IsMaxLv == true ? 0 : cardInfo.ReqExp - cardInfo.Exp);
        }

        if (m_ExpProgressBar != null)
        {
            m_ExpProgressBar.sliderValue = cardInfo.ExpRate;
        }

        if (m_ExpectedExpProgressBar != null)
        {
            m_ExpectedExpProgressBar.sliderValue = 0;
        }

        if (m_ExpectedLvUpLabel != null)
        {
            m_ExpectedLvUpLabel.text = string.Empty;
        }
    }
}
