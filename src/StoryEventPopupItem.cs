/*
 * Shows one scenario as a button. The label comes from the first titled scene's ID2 text, and the
 * button is dimmed or enabled based on the stored story key and the chapter type. A click hands
 * the scenario to the callback given at setup.
 */
using UnityEngine;

public class StoryEventPopupItem : MonoBehaviour
{
    public UILabel Label;
    public UISprite SprBtn;
    public UILabel LabelBtn;
    public BoxCollider BtnCollider;

    private ScenarioMatch ItemScenarioMatchData;
    private System.Action<ScenarioMatch> m_ActionItemClick;

    /// <summary>
    /// 스토리 이벤트 아이템에 데이터 셋팅
    /// </summary>
    /// <param name="ScenarioMatchData"></param>
    /// <param name="ActionItemClick"></param>
    public void SetStoryEventPopupItem(ScenarioMatch ScenarioMatchData, System.Action<ScenarioMatch> ActionItemClick)
    {
        ItemScenarioMatchData = ScenarioMatchData;
        m_ActionItemClick = ActionItemClick;

        Title StTitle = null;
        // Stops at the first scene that has a title.
        for (int i = 0; i < ItemScenarioMatchData.Scene.Count; i++)
        {
            Scene CurScene = ItemScenarioMatchData.Scene[i];
            if (CurScene.Title != null)
            {
                StTitle = CurScene.Title;
                break;
            }
        }

        Label.text = SingletonBehaviour<DBManager>.Instance.GetText(StTitle.ID2); ;

        // Checked with the scenario's Key and EventTime; the result is true when no value is
        // stored for that pair.
        bool bIsCompleateStory = SingletonBehaviour<StoryEventManager>.Instance.IsValidKeyValue(ItemScenarioMatchData.Key, ItemScenarioMatchData.EventTime);
        BasicMatch? basicMatch = Singleton<MatchManager>.Instance.GetMatchInfo(ItemScenarioMatchData.Key);
        // 해당 매치가 없으면 아직 미오픈 스토리
        if (basicMatch.HasValue)
        {
            eCHAPTER eChapterType = Singleton<MatchManager>.Instance.GetStoryChapterType(basicMatch.Value);
            // A FREE chapter always leaves the button enabled.
            if (eChapterType == eCHAPTER.FREE)
            {
                bIsCompleateStory = false;
            }
        }

        // When true, the button drops to 0.3 alpha and its collider turns off so it can't be
        // clicked; otherwise full alpha with the collider on.
        if (bIsCompleateStory == true)
        {
            SprBtn.alpha = 0.3f;
            LabelBtn.alpha = 0.3f;
            BtnCollider.enabled = false;
        }
        else
        {
            SprBtn.alpha = 1.0f;
            LabelBtn.alpha = 1.0f;
            BtnCollider.enabled = true;
        }
    }

    private void StoryEventItemBtnClick()
    {
        if (m_ActionItemClick != null)
            m_ActionItemClick(ItemScenarioMatchData);
    }
}
