/// <summary>
/// Screen-touch handler that calls TutorialManager's SetNextStep.
/// </summary>
public class TP_TouchScreen : UnityEngine.MonoBehaviour
{
    void ScreenTouch()
    {
        SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
    }
}
