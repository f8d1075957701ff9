/*
 * Base class for tutorial scripts. SetTutorialData stores the data row and turns its TT_Delay from
 * milliseconds into seconds. StartComponent then runs StartScript at once or after that delay, and
 * NextStep moves to TT_Step plus one.
 */
using UnityEngine;

public class TT_Common : MonoBehaviour 
{
    protected const float   c_fCommandWidth     = 120.0f;
    protected const float   c_fCommandHeight    = 120.0f;
    
	protected Tutorial		m_TutorialData		            = null;

    protected float         m_fDelayTime;
    protected string        m_strObjName;

    public Tutorial         TutorialData
    {
        get
        {
            return m_TutorialData;
        }
    }

	public void SetTutorialData(Tutorial TutorialData)
	{
		m_TutorialData = TutorialData;

        // For example, a TT_Delay of 1500 gives 1.5 s. If this method has not been called, the
        // delay stays 0 and the script starts at once.
        m_fDelayTime = (float)m_TutorialData.TT_Delay * 0.001f;
	}

    public void StartComponent()
    {
        if (m_fDelayTime <= 0.0f)
        {
            StartScript();
        }
        else
        {
            // Invoke finds the method by its name, so renaming StartScript would silently stop
            // delayed starts.
            Invoke("StartScript", m_fDelayTime);
        }
    }

    public virtual void StartScript()
    {
    }

    public virtual void EndTutorial()
    {
    }

    public virtual void NextStep()
    {
        SingletonBehaviour<TutorialManager>.Instance.SetTutorialStep(m_TutorialData.TT_Step + 1);
    }
}
