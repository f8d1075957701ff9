/*
 * Adds a CCameraShakeLocal component to the tutorial manager's current-object parent if it has
 * none. It then enables that component and starts a shake with 36 and false. The later
 * GetComponent calls rely on the component existing by then.
 */
using UnityEngine;

public class TT_CameraShake : TT_Common
{
    public override void StartScript()
    {
        CCameraShakeLocal BccsLocal = SingletonBehaviour<TutorialManager>.Instance.m_ParentCurObject.GetComponent<CCameraShakeLocal>();
		if (BccsLocal == null)
		{
			SingletonBehaviour<TutorialManager>.Instance.m_ParentCurObject.AddComponent("CCameraShakeLocal");
		}
        SingletonBehaviour<TutorialManager>.Instance.m_ParentCurObject.GetComponent<CCameraShakeLocal>().enabled = true;
		SingletonBehaviour<TutorialManager>.Instance.m_ParentCurObject.GetComponent<CCameraShakeLocal>().StartShake(36.0f, false);
    }
}
