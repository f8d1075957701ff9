/*
 * Shows one card as a target slot in the long pass popup, with its ATB, dead and passer marks and
 * thumbnail. A click is forwarded to the popup that built the slot, with the card, its slot index
 * and the number of cards in its line.
 */
using UnityEngine;

public class BattleLongPassTargetItem : MonoBehaviour
{
    public UISlider ProgressATB;
    public UISprite SprDead;
    public UISprite SprThumb;
    public UISprite SprArrow;
    public UISprite SprOwner;
    public BoxCollider collider;

    private Card m_CardInfo;
    private int m_Index;
    private int m_LineCount;
    
    private BattleLongPassTargetPopup m_ParentPopup;
    
    public void SetItem(Card LongPassCardInfo, Card CardInfo, int Index, int LineCount, BattleLongPassTargetPopup popup, bool bEnableTarget)
    {
        m_CardInfo = CardInfo;
        m_Index = Index;
        m_LineCount = LineCount;
        m_ParentPopup = popup;

        SprArrow.gameObject.SetActive(false);
        collider.enabled = false;

        // ATB is shown as a fraction of 3000, so 1500 fills half the bar.
        ProgressATB.sliderValue = m_CardInfo.ATB / 3000.0f;
        SprDead.gameObject.SetActive(m_CardInfo.IsDie());
        SprOwner.gameObject.SetActive(LongPassCardInfo == m_CardInfo);
        Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(SprThumb, m_CardInfo.data, false, null);

        // Dead cards never get the arrow or collider, even when their line is the target.
        if (!m_CardInfo.IsDie())
        {
            SprArrow.gameObject.SetActive(bEnableTarget);
            collider.enabled = bEnableTarget;
        }

        if (bEnableTarget)
        {
            SprThumb.GetComponent<TweenAlpha>().Reset();
            SprThumb.GetComponent<TweenAlpha>().Play(true);

            SprArrow.GetComponent<TweenAlpha>().Reset();
            SprArrow.GetComponent<TweenAlpha>().Play(true);
        }
        else
        {
            // Cards outside the target line show at half alpha with no arrow.
            SprThumb.alpha = 0.5f;
            SprArrow.gameObject.SetActive(false);
        }
    }

    void LongPassTargetClick()
    {
        m_ParentPopup.LongPassTargetClick(m_CardInfo, m_Index, m_LineCount);
    }
}
