/// <summary>
/// Shows a tutorial caption. SetCaption resolves the title and description text keys through
/// DBManager and starts the typewriter effect with the caption label disabled. A click while the
/// effect is running stops it and shows the full text, and a later click, once the effect has
/// started, advances the tutorial.
/// </summary>
public class TP_Caption : UnityEngine.MonoBehaviour
{
    public UILabel LabelName;
    public UILabel LabelCaption;

    public TypewriterEffect WriterEffect;

    private string m_strTitle;
    private string m_strDesc;

    public void SetCaption(string strTitle, string strDesc)
    {
        m_strTitle = strTitle;
        // The description key is kept so a click can restore the full text after the typewriter is
        // forced to stop.
        m_strDesc = strDesc;

        LabelName.text = SingletonBehaviour<DBManager>.Instance.GetText(strTitle);
        LabelCaption.text = SingletonBehaviour<DBManager>.Instance.GetText(strDesc);
        LabelCaption.enabled = false;
        WriterEffect.enabled = true;
    }
    
    void CaptionClick()
    {
        if (null != WriterEffect && WriterEffect.enabled)
        {
            WriterEffect.Disablebyforce();
            LabelCaption.text = SingletonBehaviour<DBManager>.Instance.GetText(m_strDesc);

            // An unfinished auto-slice is forced to complete so the whole text ends up displayed.
            if (WriterEffect.AutoSlice && !WriterEffect.EndAutoSlice)
            {
                WriterEffect.ForceAutoSlice();
            }

            WriterEffect.enabled = false;
        }
        else if(null == WriterEffect || WriterEffect.StartEffect)
        {
            TutorialManager.ExecuteNextStep();
        }
    }
}
