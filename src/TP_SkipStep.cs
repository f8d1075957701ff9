/// <summary>
/// Button handler that forwards a skip click to TutorialManager's SetSkipStep.
/// </summary>
public class TP_SkipStep : UnityEngine.MonoBehaviour
{
    void SkipBtnClick()
    {
        SingletonBehaviour<TutorialManager>.Instance.SetSkipStep();
    }
}
