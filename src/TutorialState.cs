/*
 * Base class for tutorial steps. ShowState toggles the manager's current object, SetVal stores any
 * value, and both exception hooks do nothing unless overridden.
 */
using UnityEngine;

public class TutorialState : MonoBehaviour 
{
    public object m_Value = null;

    public virtual void ShowState(bool bShow = true)
    {
        SingletonBehaviour<TutorialManager>.Instance.SetActiveCurrentObject(bShow);
    }

    public void SetVal(object val)
    {
        m_Value = val;
    }

    public virtual void ExecuteException()
    {

    }

    public virtual void ExecuteExceptionAI()
    {

    }
}
