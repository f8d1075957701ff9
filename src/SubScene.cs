/*
 * Base for sub-scene roots. On its first Awake it moves under the parent from the SubSceneManager
 * load data and reports load completion. It then shows itself and hides the load data's object,
 * and OnUnload reverses that. Subclasses override eSubScne to name their sub-scene.
 */
using UnityEngine;

public class SubScene : MonoBehaviour
{
    public virtual eSUBSCENE eSubScne
    {
        get
        {
            return eSUBSCENE.NONE;
        }
    }

    /// <summary>
    /// Keeps the setup to a single run, even when OnLoad calls Awake.
    /// </summary>
    protected bool m_IsAwaked = false;
    protected GameObject m_HideSceneObj;

    protected virtual void Awake()
    {
        if(m_IsAwaked == false && SubSceneManager.Instance != null)
        {
            m_IsAwaked = true;
            SubSceneLoadData loadData = SubSceneManager.Instance.GetSubSceneLoadData(eSubScne);
            if(loadData != null)
            {
                transform.parent = loadData.Parent;
                transform.localPosition = Vector3.zero;
                transform.localScale = Vector3.one;
            }
            SubSceneManager.Instance.OnLoadCompleteSubScene(eSubScne, this);
            // With no load data, nothing is hidden.
            OnLoad(loadData == null ? null : loadData.HideSceneObj);
        }
    }

    public virtual void OnLoad(GameObject hideSceneObj = null)
    {
        // Called before setup, OnLoad runs Awake instead, and Awake calls OnLoad again with the
        // load data's object. The argument passed here is ignored in that case.
        if (m_IsAwaked == false)
        {
            Awake();
            return;
        }

        m_HideSceneObj = hideSceneObj;

        if (hideSceneObj != null)
        {            
            hideSceneObj.SetActive(false);
        }
        gameObject.SetActive(true);
    }

    public virtual void OnUnload()
    {
        gameObject.SetActive(false);
        if (m_HideSceneObj != null)
        {
            m_HideSceneObj.SetActive(true);
        }
    }
}
