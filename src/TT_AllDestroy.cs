/*
 * On start, tells the tutorial manager to clear its current objects.
 */
using UnityEngine;

public class TT_AllDestroy : TT_Common
{
    public override void StartScript()
    {
        SingletonBehaviour<TutorialManager>.Instance.ClearCurrentObject();
    }
}
