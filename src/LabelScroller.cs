/*
 * Scrolls a UILabel horizontally inside its parent UIPanel's clip area when the first line is
 * wider than the visible range. Init measures the overflow and computes the start and end
 * positions, and Start and Play run the scroll. Update then cycles through an optional start
 * delay, a timed slide from m_From to m_To, and a pause before the label snaps back to m_From.
 * Labels that fit, and UIStaticLabels unless forced, are left at their original position.
 */
using UnityEngine;

public class LabelScroller : MonoBehaviour 
{
    public float m_StartDelay;
    public float m_Duration = 1.0f;
    public float m_Interval;

    private bool m_IsInit;
    private UILabel m_Label;
    private UIPanel m_Panel;
    private Vector3 m_From, m_To, m_Org;

    private bool m_IsPlaying;
    private bool m_IsDelaying;
    private bool m_IsIntervaling;

    private float m_Delta;

    private void Awake()
    {
        m_Label = GetComponent<UILabel>();
        if (m_Label != null)
        {
            // The position read on Awake is the reference every later Init starts from, so
            // re-initialising does not compound offsets.
            m_Org = m_Label.transform.localPosition;
        }
    }

    public bool Init(bool bForced = false)
    {
        if (m_IsInit == false || bForced)
        {
            m_Label = GetComponent<UILabel>();
            m_Panel = transform.parent.GetComponent<UIPanel>();
            if (m_Label == null || m_Panel == null)
            {
                return false;
            }
            m_From = m_Org;
            if (m_Label is UIStaticLabel && bForced == false)
            {
                m_Label.transform.localPosition = m_Org;
                return false;
            }

            Vector2 labelEndPos = m_Label.CalculateLineEndPos(1, true);
            if (m_Label.pivot == UIWidget.Pivot.Center ||
                m_Label.pivot == UIWidget.Pivot.Bottom ||
                m_Label.pivot == UIWidget.Pivot.Top)
            {
                // For the three horizontally centred pivots, the end position is replaced by half
                // its distance from the label's x.
                labelEndPos.x = (labelEndPos.x - m_Label.transform.localPosition.x) * 0.5f;
            }
            labelEndPos.x -= m_Label.font.horizontalSpacing;

            Vector4 clipedPanelRange = m_Panel.clipRange;
            // clipRange holds the centre x in x and the width in z, so this is the clip area's
            // right edge; for example, centre 0 and width 400 give 200.
            float panelRange = clipedPanelRange.x + (clipedPanelRange.z * 0.5f);
            if (panelRange >= labelEndPos.x)
            {
                enabled = false;
                m_Label.transform.localPosition = m_Org;
                return false;
            }

            // m_To shifts left by the overflow: with from.x 0, a panel edge of 200 and a line end
            // of 300, m_To.x is -100. For centred pivots m_From also shifts right by 100, so the
            // slide covers both sides.
            m_To = new Vector3(m_From.x + (panelRange - labelEndPos.x), m_From.y, m_From.z);
            if (m_Label.pivot == UIWidget.Pivot.Center ||
                m_Label.pivot == UIWidget.Pivot.Bottom ||
                m_Label.pivot == UIWidget.Pivot.Top)
            {
                m_From = new Vector3(m_From.x - (panelRange - labelEndPos.x), m_From.y, m_From.z);
            }
            m_IsInit = true;
        }

        return true;
    }

    private void Update()
    {
        if (m_IsPlaying)
        {
            m_Delta += Time.deltaTime;
            if (m_IsDelaying)
            {
                if (m_Delta >= m_StartDelay)
                {
                    m_IsDelaying = false;
                    m_Delta = 0.0f;
                }
            }
            else if (m_IsIntervaling)
            {
                if (m_Delta >= m_Interval)
                {
                    m_IsIntervaling = false;
                    m_Label.transform.localPosition = m_From;
                    m_Delta = 0.0f;
                    // After the pause the label jumps back to the start, and the start delay runs
                    // again before the next slide.
                    m_IsDelaying = m_StartDelay > 0.0f;
                }
            }
            else
            {
                // The clamp keeps the final frame exactly at m_To even when m_Delta overshoots
                // m_Duration.
                float t = Mathf.Clamp01(m_Delta / m_Duration);
                m_Label.transform.localPosition = Vector3.Lerp(m_From, m_To, t);
                if (m_Delta >= m_Duration)
                {
                    m_IsIntervaling = true;
                    m_Delta = 0.0f;
                }
            }
        }
    }

    private void Start()
    {
        Init();
        if (m_IsInit)
        {
            Play();
        }
    }

    public void Play()
    {
        // Play initialises lazily and does nothing when Init rejects the label.
        if (m_IsInit == false && Init() == false)
        {
            return;
        }

        enabled = true;
        m_Delta = 0.0f;
        m_Label.transform.localPosition = m_From;
        m_IsPlaying = true;
        m_IsIntervaling = false;
        m_IsDelaying = m_StartDelay > 0.0f;
    }

    public void Stop()
    {
        if (m_IsInit)
        {
            m_Label.transform.localPosition = m_From;
        }
        m_IsPlaying = false;
        m_IsDelaying = false;
        m_IsIntervaling = false;
        enabled = false;
    }
}
