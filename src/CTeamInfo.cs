/*
 * Controls a team info button and its slide-in popup; neither can be shown while the normal
 * tutorial is in progress, but hiding is always allowed. Showing the popup plays the position
 * tween forward and opens the present situation popup. Hiding stops the tween, snaps the transform
 * back to the tween's start position and closes that popup.
 */
using UnityEngine;

public class CTeamInfo : MonoBehaviour {
    Transform m_transform;

    public TweenPosition m_TwPosTeamInfoShow;

    void Awake()
    {
        m_transform = transform;
    }

    public bool ValidTeamInfo
    {
        get
        {
			if (SingletonBehaviour<TutorialManager>.Instance.IsProgressTutorial(eTutorialType.NORMAL) == true)
                return false;

            return true;
        }
    }

    public void ShowBtn(bool bShow)
    {
        if (ValidTeamInfo == false && bShow == true)
            return;

        gameObject.SetActive(bShow);
    }

    public void ShowPopup(bool bShow)
    {
        if (ValidTeamInfo == false && bShow == true)
            return;

        if (bShow)
        {
            m_TwPosTeamInfoShow.Play(true);
            m_TwPosTeamInfoShow.Reset();

            PopupPanelManager.Instance.ShowPresentSituationPopup(true);
        }
        else
        {
            m_TwPosTeamInfoShow.enabled = false;
            // Snapping to the start position instead of playing backwards makes the hide instant.
            m_transform.localPosition = m_TwPosTeamInfoShow.from;

            PopupPanelManager.Instance.ShowPresentSituationPopup(false);
        }
    }
}
