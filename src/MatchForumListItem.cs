/*
 * Adds a deck-attached marker and tinted text to forum rows, and routes deck-info clicks to the
 * match panel or, for blinded posts, to the unblind popup.
 */
using UnityEngine;

public class MatchForumListItem : ForumListItem 
{

	public GameObject m_Attached;
	Color C_AttachedColor = new Color(1f, 0.81960785f, 0.5372549f); // #FFD189

	public override void RefreshInfo()
	{
		base.RefreshInfo();

		if(m_Bg != null)
		{
			// The panel comes from the button message target set when the row was created.
			m_PanelTarget = gameObject.GetComponent<UIButtonMessage>().target.GetComponent<MatchForumPanel>();
			MatchBBSData data = (MatchBBSData)BBSData;

			m_Attached.SetActive( data.IsDeck );
			if(data.IsDeck)
			{
				m_DescLabel.color = C_AttachedColor;
			}
		}
	}
	
	void OnClickDeckInfoBtn(GameObject obj)
	{
		if( BBSData.Blinded )
		{
			m_PanelTarget.OnClickBlindedBtn( BBSData );
			return;
		}
		m_PanelTarget.OnClickDeckInfoBtn( BBSData );
	}
}
