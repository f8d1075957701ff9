/// <summary>
/// Each physics tick, calls SetPossibleBG at the origin with a 1140 by 640 size in the card-manage
/// scene and 0 by 0 in any other scene.
/// </summary>
public class STEP_ENCHANT5 : TutorialState
{


    void FixedUpdate()
    {
        if (eSCENE.MAIN_CARDMANAGE != SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene)
        {
            SingletonBehaviour<TutorialManager>.Instance.SetPossibleBG(UnityEngine.Vector3.zero, 0.0f, 0.0f);
        }
        else
        {
            SingletonBehaviour<TutorialManager>.Instance.SetPossibleBG(UnityEngine.Vector3.zero,
                1140.0f, 640f);
        }
    }

}
