/*
 * A card-list cell that shows a copy of another inventory card and resets its own decorations
 * whenever a card is assigned. Assigning CardInfo clears the text and turns off the limit-break,
 * disassemble, deployed and bonus-rate markers. Copy can also carry over the source card's
 * selection number. The visual toggles are property setters that skip any scene object left
 * unassigned. The disassemble animations loop by scheduling a restart one second after each pass,
 * and a restart does nothing once IsDisassembleOn is false.
 */
using UnityEngine;

public class CardListUIContentCopy : CardListUIContent
{
    public void Copy(InvenCard target, bool bCopySelectNum = false)
    {
        // Assigning goes through the overridden setter, so every copy starts with cleared text and
        // markers before the selection number is optionally copied.
        this.CardInfo = target;
        if (bCopySelectNum)
        {
            // CardInfo is already target here, so the setter writes this same number back into
            // target's render data. The badge only changes if the number differs from the current
            // one.
            this.SelectNum = target.CardListRenderData.SelectNum;
        }
    }

     /// <summary>
     /// Only the setter is overridden; reading CardInfo uses the inherited getter.
     /// </summary>
     public override InvenCard CardInfo
     {
         set
         {
             base.CardInfo = value;
            // Clears leftover text from the previous card. It also sets IsTextPrinted, so Start
            // will not clear the text a second time.
            this.PrintText(string.Empty);
            this.IsLimitBreakOn = false;
            this.IsDisassembleOn = false;
            this.IsDeployed = false;
            // Zero hides the bonus-rate effect through the PlusBonusRate setter, if that effect is
            // assigned.
            this.PlusBonusRate = 0;
         }
     }

     public void RenderDummyCard(InvenCard dummyCard)
     {
         // A null dummy does nothing. A non-null one changes only the thumbnail and plus count,
         // not CardInfo.
         if (dummyCard != null)
         {
             Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(this.m_ImgSpr, dummyCard, true, null);
             this.PrintPlusCnt(dummyCard.TotalPlusCnt);
         }
     }

     private void Start()
     {
         // Clears only if nothing was printed yet, so text set before Start, for example by a
         // CardInfo assignment, is not wiped.
         if (!this.IsTextPrinted)
         {
            this.PrintText(string.Empty);
         }
     }

     /// <summary>
     /// Reads return false and writes are discarded, so this cell never reports itself as used.
     /// </summary>
     public override bool IsUsed
     {
         get
         {
             return false;
         }
         set
         {
         }
     }

    public override int SelectNum
    {
        set
        {
            // Setting the current value again returns early. For example, setting 3 and then 3
            // again touches neither the label nor the render data the second time.
            if (this.m_SelectNum != value)
            {
                this.m_SelectNum = value;
                if (this.m_SelectNumObj != null)
                {
                    // Zero hides the badge; any other value shows it with that number as its text.
                    this.m_SelectNumObj.SetActive(value != 0);
                    bool activeSelf = this.m_SelectNumObj.activeSelf;
                    if (activeSelf)
                    {
                        // Looks up a child named "Label" on every change, so the badge object
                        // needs that child with a UILabel on it.
                        this.m_SelectNumObj.transform.Find("Label").GetComponent<UILabel>().text = value.ToString();
                    }
                }
                if (this.CardInfo != null)
                {
                    // Keeps the card's render data in step, which is what Copy(target, true) reads
                    // the number back from.
                    this.CardInfo.CardListRenderData.SelectNum = value;
                }
            }
        }
    }

    public bool IsFictional
    {
        get
        {
            return this.m_IsFictional;
        }
        set
        {
            if (this.m_IsFictional != value)
            {
                this.m_IsFictional = value;
                // A fictional card is drawn at 30% alpha, others at full alpha; this changes only
                // on a real transition.
                this.ImgAlpha = ((!value) ? 1f : 0.3f);
            }
        }
    }

    public int PlusBonusRate
     {
         get
         {
             return this.m_PlusBonusRate;
         }
        set
        {
            // The stored rate is not clamped; only the shown text is capped. For example, 150 is
            // stored but displayed as "100%".
            this.m_PlusBonusRate = value;
            if (this.m_PlusBonusRateEff != null)
            {
                if (value > 0)
                {
                    this.m_PlusBonusRateEff.gameObject.SetActive(true);
                    this.m_PlusBonusRateEff.GetComponentInChildren<UILabel>().text = string.Format("{0}%", Mathf.Min(value, 100));
                    // Play then Reset restarts the tween from its beginning on every positive set,
                    // even when the value is unchanged.
                    this.m_PlusBonusRateEff.Play(true);
                    this.m_PlusBonusRateEff.Reset();
                }
                else
                {
                    // Zero or a negative rate disables and hides the effect.
                    this.m_PlusBonusRateEff.enabled = false;
                    this.m_PlusBonusRateEff.gameObject.SetActive(false);
                }
            }
        }
     }

    public void Clear(bool bUnselectOrigin = true)
    {
        // By default this clears IsUsed on the source card's render data before detaching; pass
        // false to leave that flag as it is.
        if (this.CardInfo != null && bUnselectOrigin)
        {
            this.CardInfo.CardListRenderData.IsUsed = false;
        }
        // Going through the setter also resets the text and every marker.
        this.CardInfo = null;
    }

    public void OnBeforePerfomStart()
    {
        this.PrintText(string.Empty);
        this.IsLimitBreakOn = false;
        this.IsDisassembleOn = false;
        // This hides the badge without changing m_SelectNum, so setting SelectNum to its current
        // value afterwards will not show it again.
        this.m_SelectNumObj.SetActive(false);
    }

    public override void PrintText(string txt)
    {
        // Marked as printed even for empty text; this is what stops Start from clearing again.
        this.IsTextPrinted = true;
        base.PrintText(txt);
        // The experience sprite is hidden only for empty text; non-empty text leaves it as it was.
        if (this.m_ExpSprObj != null && txt.Length == 0)
        {
            this.m_ExpSprObj.SetActive(false);
        }
    }

     private bool IsTextPrinted { get; set; }

     public bool IsLimitBreakOn
     {
         get
         {
            // Reports false when no limit-break object is assigned; otherwise it reflects whether
            // that object is visible.
            return (!(this.m_LimitBreakObj != null)) ? false : this.m_LimitBreakObj.activeSelf;
         }
         set
         {
             if (this.m_LimitBreakObj != null)
             {
                this.m_LimitBreakObj.SetActive(value);
             }
         }
     }

    public bool IsDisassembleOn
    {
        get
        {
            return this.m_IsDisassembleOn;
        }
        set
        {
            // The flag is stored before any animation starts, because StartTradeEffAni and
            // StartDisassembleEffAniTxt both check it.
            this.m_IsDisassembleOn = value;
            if (this.m_TradeAni != null)
            {
                this.m_TradeAni.gameObject.SetActive(value);
                if (this.m_IsDisassembleOn)
                {
                    // The finish callback is installed only once. It schedules a restart one
                    // second later, so the animation repeats with a one-second gap for as long as
                    // the flag stays on.
                    if (this.m_TradeAni.OnFinished == null)
                    {
                        this.m_TradeAni.OnFinished = delegate ()
                        {
                            // Invoke finds the method by name, so this string must match the
                            // private method's name.
                            base.Invoke("StartTradeEffAni", 1f);
                        };
                    }
                    this.StartTradeEffAni();
                }
                else
                {
                    // Restarts that are still pending will fire, but the flag check in
                    // StartTradeEffAni makes them do nothing.
                    this.m_TradeAni.enabled = false;
                }
            }
            if (this.m_DisassembleAniTxt != null)
            {
                this.m_DisassembleAniTxt.gameObject.SetActive(value);
                if (this.m_IsDisassembleOn)
                {
                    if (this.m_DisassembleAniTxt.OnFinished == null)
                    {
                        this.m_DisassembleAniTxt.OnFinished = delegate ()
                        {
                            base.Invoke("StartDisassembleEffAniTxt", 1f);
                        };
                    }
                    this.StartDisassembleEffAniTxt();
                }
                else
                {
                    this.m_DisassembleAniTxt.enabled = false;
                }
            }
        }
    }

    private void StartTradeEffAni()
    {
        // This guard turns a pending restart into a no-op once disassemble mode is off.
        if (this.m_IsDisassembleOn && this.m_TradeAni != null)
        {
            this.m_TradeAni.Reset();
        }
    }

    private void StartDisassembleEffAniTxt()
    {
        if (this.m_IsDisassembleOn && this.m_DisassembleAniTxt != null)
        {
            this.m_DisassembleAniTxt.Reset();
        }
    }

    public GameObject m_LimitBreakObj;

    public GameObject m_ExpSprObj;

    public UISpriteAnimationInstant m_TradeAni;

    public UISpriteAnimationInstant m_TradeAniTxt;

    public UISpriteAnimationInstant m_DisassembleAniTxt;

    public TweenAlphaGroup m_PlusBonusRateEff;

    private bool m_IsFictional = false;

    private int m_PlusBonusRate = 0;

    private bool m_IsDisassembleOn = false;
}
