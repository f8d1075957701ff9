public class STEP_ENCHANT15 : TutorialState
{

    /// <summary>
    /// Restores the dragging that STEP_ENCHANT1 disabled; nothing happens without a MenuMain
    /// instance.
    /// </summary>
    void Start()
    {
        // 튜토리얼 마무리 이므로 드래그 여부 풀어줌
        if (null != MenuMain.instance)
        {
            MenuMain.instance.background.GetComponent<UIDraggablePanel>().enabled = true;
        }
    }
}
