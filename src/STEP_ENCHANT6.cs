/// <summary>
/// Each physics tick, hides this step as soon as the card-manage subscene is no longer under the
/// tutorial manager's parent; otherwise it does nothing.
/// </summary>
public class STEP_ENCHANT6 : TutorialState
{
    void FixedUpdate()
    {
        UnityEngine.Transform ParentCanvasUI = SingletonBehaviour<TutorialManager>.Instance.transform.parent;
        UnityEngine.Transform ParentSubScene = ParentCanvasUI.Find("SubScene_CardManage");

        // 카드 가방 화면이 아닐 때 종료
        if (null == ParentSubScene)
        {
            ShowState(false);
            return;
        }
    }
}
