/*
 * Shows one button item per scenario, centered in a row, plus a main title taken from the first
 * scenario that has a titled scene. The popup registers with the back-button manager while
 * enabled, and back closes it through the match info.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoryEventPopup : MonoBehaviour
{
    public MainMatchInfo m_MatchInfo;

    public UILabel LabelMain;
    /// <summary>
    /// Two slots; item i shows scenario i in list order.
    /// </summary>
    public StoryEventPopupItem[] StoryEventPopupItemList = new StoryEventPopupItem[2];

    private const float c_fItemWidthX = 320.0f;

    private void OnEnable()
    {
        AppBackButtonManager.Instance.AddObject(this);
    }

    private void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }

    /// <summary>
    /// 스토리 이벤트 데이터 셋팅
    /// </summary>
    /// <param name="ScenarioMatchDataList"></param>
    /// <param name="ActionItemClick"></param>
    public void SetStoryEventPopup(List<ScenarioMatch> ScenarioMatchDataList, System.Action<ScenarioMatch> ActionItemClick)
    {
        // Every slot is hidden first, so unused slots stay off.
        foreach (StoryEventPopupItem PopupItem in StoryEventPopupItemList)
            PopupItem.gameObject.SetActive(false);        

        float fFirstPosX = UIUtil.GetFirstPositionByCenterAlign(0.0f, c_fItemWidthX, ScenarioMatchDataList.Count, 0.0f);

        Title StTitle = null;
        for (int i = 0; i < ScenarioMatchDataList.Count; i++)
        {
            ScenarioMatch ScenarioMatchData = ScenarioMatchDataList[i];
            StoryEventPopupItemList[i].gameObject.SetActive(true);

            // 스토리 이벤트 데이터 셋팅
            StoryEventPopupItemList[i].SetStoryEventPopupItem(ScenarioMatchData, ActionItemClick);
            // Items are spaced 320 apart from fFirstPosX. If that value is F, the first item is at
            // x F and the second at F + 320.
            StoryEventPopupItemList[i].transform.localPosition = (fFirstPosX + (c_fItemWidthX * i)) * Vector3.right;

            if (StTitle == null)
            {
                // This inner loop has no break, so within the scenario the last scene with a title
                // wins; the item code keeps the first one instead.
                for (int j = 0; j < ScenarioMatchData.Scene.Count; j++ )
                {
                    Scene CurScene = ScenarioMatchData.Scene[j];
                    if( CurScene.Title != null)
                    {
                        StTitle = CurScene.Title;
                    }
                }

            }
        }

        // The main label uses the title's ID1 text, while each item uses ID2.
        LabelMain.text = SingletonBehaviour<DBManager>.Instance.GetText(StTitle.ID1);
    }

    public void AppBackButtonClick()
    {
        m_MatchInfo.StoryEventCloseBtnClick();
    }
}
