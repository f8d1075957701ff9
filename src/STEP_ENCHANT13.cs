/// <summary>
/// On wake, and only while the main scene is loaded, sets normal tutorial step 89 through
/// TutorialManager.
/// </summary>
public class STEP_ENCHANT13 : TutorialState
{
    void Awake()
    {
        if (eSCENE.MAIN == SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene)
            SingletonBehaviour<TutorialManager>.Instance.SetTutorialStep(eTutorialType.NORMAL, 89);
    }
}
