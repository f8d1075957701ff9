/*
 * Forwards the log, skip and next button clicks on the story menu to the StoryEventManager
 * singleton.
 */
using UnityEngine;

public class StoryEventMenu : MonoBehaviour
{
    private void LogBtnClick()
    {
        SingletonBehaviour<StoryEventManager>.Instance.LogBtnClick();
    }

    private void SkipBtnClick()
    {
        SingletonBehaviour<StoryEventManager>.Instance.SkipBtnClick();
    }

    private void NextBtnClick()
    {
        SingletonBehaviour<StoryEventManager>.Instance.NextClick();
    }
}
