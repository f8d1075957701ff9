/*
 * Lays out one match's conditions as stacked labels. It counts the conditions whose type is
 * non-zero and asks UIUtil for a starting Y that centers that many 32-unit rows around -18. It
 * then shows, places and fills a label for each non-zero condition and hides the rest.
 * ShowDetailInfo slides the panel in or out and switches its background collider to match.
 */
using UnityEngine;

public class ColosseumExtConditionDetailInfo : MonoBehaviour
{
 public TweenPosition TwPos;
 /// <summary>
 /// Label i belongs to condition i of the match, so the array needs at least as many entries as the
 /// match's condition list.
 /// </summary>
 public UILabel[] LabelList = new UILabel[3];

 const float c_fCenterPosY = -18f;
 const float c_fItemHeight = 32f;

 public void SetDetailInfo(int MatchID)
 {
  C2Match Match = SingletonBehaviour<DBManager>.Instance.GetGameMatch(MatchID) as C2Match;

  // Holds the number of non-zero conditions, which sets how many rows are centered.
  int FirstIndex = 0;
  for (int i = 0; i < Match.C2MatchConditionList.Length; ++i)
  {
   if (Match.C2MatchConditionList[i].condition == 0)
    continue;
   FirstIndex++;
  }

  float FirstPosY = UIUtil.GetFirstPositionByCenterAlign(c_fCenterPosY, c_fItemHeight, FirstIndex);

  for (int i = 0; i < Match.C2MatchConditionList.Length; ++i)
  {
   C2MatchCondition Condition = Match.C2MatchConditionList[i];
   if (Condition.condition == 0)
   {
    LabelList[i].gameObject.SetActive(false);
   }
   else
   {
    LabelList[i].gameObject.SetActive(true);
    LabelList[i].transform.localPosition = UnityEngine.Vector2.up * (FirstPosY + i * c_fItemHeight);

    LabelList[i].text = Singleton<ColosseumExtManager>.Instance.GetConditionText((eC2MATCHTYPE)Condition.condition, Condition.condition_value1, Condition.condition_value2);
   }
  }
 }

 public void ShowDetailInfo(bool bShow)
 {
  TwPos.Play(bShow);

  //충돌도 껏다켯다
  var colider = transform.Find("SprBg").collider;
  colider.enabled = bShow;
 }

 void HideDetailInfo()
 {
  ShowDetailInfo(false);
 }
}
