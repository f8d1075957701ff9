/// <summary>
/// One caption object of a story scene, with its line's data (who speaks it: CardID). Its line is
/// typed out; when the typing ends the manager brings on the scene's new cards. A click while it
/// types shows the whole line, a later one goes on (StoryEventManager.NextClick).
/// </summary>
public class SP_Caption : SP_Common
{
	public UILabel LabelName;
	public UILabel LabelCaption;
	public TypewriterEffect WriterEffect;

	public Caption m_CaptionData;

	private bool m_bTyping = false;

	public void SetCaption(Caption CaptionData)
	{
		m_CaptionData = CaptionData;

		LabelName.text = SingletonBehaviour<DBManager>.Instance.GetText(CaptionData.ID1);
		LabelCaption.text = SingletonBehaviour<DBManager>.Instance.GetText(CaptionData.ID2);
		WriterEffect.enabled = true;
		m_bTyping = true;
	}

	void Update()
	{
		// The writer disables itself when the line is typed out.
		if (m_bTyping && !WriterEffect.enabled)
		{
			m_bTyping = false;
			SingletonBehaviour<StoryEventManager>.Instance.EndActionCaptionTypeWirterEffect();
		}
	}

	void CaptionClick()
	{
		if (WriterEffect.enabled)
		{
			WriterEffect.Disablebyforce();
			LabelCaption.text = SingletonBehaviour<DBManager>.Instance.GetText(m_CaptionData.ID2);
			WriterEffect.enabled = false;
		}
		else
		{
			SingletonBehaviour<StoryEventManager>.Instance.NextClick();
		}
	}
}
