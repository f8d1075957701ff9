/*
 * A shared club list entry: it hands the club data to the ClubInfoBehaviour on the same object and
 * switches the join, joining and ranking markers. Button clicks are sent to ClubMainPanel, which
 * is found through the UIButtonMessage target, along with this entry's object.
 */
using UnityEngine;

// 공통적으로 쓰이는 클럽 list item

public class ClubListItem : MonoBehaviour 
{
    #region Variables

    public GameObject m_Selected;

    public GameObject m_Join;
    public GameObject m_Joining;

    public GameObject m_Ranking;

    #endregion

    #region Methods

    public void SetData(BasicClub club, bool join = false, bool joining = false, bool ranking = false)
    {
        gameObject.GetComponent<ClubInfoBehaviour>().SetData(club);

        m_Join.SetActive(join);

        m_Joining.SetActive(joining);

        m_Ranking.SetActive(ranking);

        // Each call to SetData also clears the selection highlight.
        m_Selected.SetActive(false);

    }

    void OnClickJoin(GameObject obj)
    {
        // Needs a UIButtonMessage whose target carries a ClubMainPanel; the item's own object is
        // passed along.
        gameObject.GetComponent<UIButtonMessage>().target.GetComponent<ClubMainPanel>().ReqJoinClub(gameObject);
    }

    void OnClickJoinCancel(GameObject obj)
    {
        gameObject.GetComponent<UIButtonMessage>().target.GetComponent<ClubMainPanel>().ReqCancelJoinClub(gameObject);
    }

    #endregion
}
