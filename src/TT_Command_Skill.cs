/*
 * When the script starts, sets a 120 by 120 possible-touch area at (349, -118, -1).
 */
using UnityEngine;

public class TT_Command_Skill : TT_Common
{
    public override void StartScript()
    {
        Vector3 vec;

        vec = new Vector3(349.0f, -118.0f, -1.0f);
        SingletonBehaviour<TutorialManager>.Instance.SetPossibleBG(vec, 120.0f, 120.0f);
    }
}
