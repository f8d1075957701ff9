/*
 * Shows one extra colosseum condition and its live state in the back bar. SetProgress stores the
 * condition and fills both labels, each physics step then recolors and refreshes the state, and a
 * click asks the parent bar to list the condition types.
 */
using UnityEngine;

public class BattleColosseumExtProgress : MonoBehaviour {

	public UILabel LabelCondition;
	public UILabel LabelProgress;

	private COLOSSEUMEXT_BASE m_ColoExtInfo = null;
	private BackBarPanelManager m_ParentPanel = null;

	private Color ColorFail = new Color( 255.0f / 255.0f, 110.0f / 255.0f, 65.0f / 255.0f );
	private Color ColorIng = new Color( 183.0f / 255.0f, 171.0f / 255.0f, 157.0f / 255.0f );


	public void SetProgress( COLOSSEUMEXT_BASE ColoExtInfo, BackBarPanelManager ParentPanel ) {
		m_ColoExtInfo = ColoExtInfo;
		m_ParentPanel = ParentPanel;

		LabelCondition.text = Singleton<ColosseumExtManager>.Instance.GetConditionText( ColoExtInfo.condition, ColoExtInfo.condition_value1, ColoExtInfo.condition_value2 );
		LabelProgress.text = ColoExtInfo.GetState();

	}

	/// <summary>
	/// Runs every physics step, so failure coloring and state text keep up with the battle.
	/// </summary>
	void FixedUpdate() {
		UpdateProgress();
	}

	public void UpdateProgress() {

	    // Until SetProgress has run there is nothing to show, so the labels are left alone.
	    if( m_ColoExtInfo != null ) {
			bool isFail = m_ColoExtInfo.IsFail();
			LabelCondition.color = (isFail)? ColorFail : Color.white;
			LabelProgress.color = (isFail)? ColorFail : ColorIng;
	        LabelProgress.text = m_ColoExtInfo.GetState();
	    }

	}

	void ColoExtProgressClick() {
		
		m_ParentPanel.ShowColoExtTypes();

	}

}
