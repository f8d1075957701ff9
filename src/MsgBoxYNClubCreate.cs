/*
 * While enabled, the box is registered for the back button, which hides it; hiding then triggers
 * OnDisable to remove the registration.
 */
using UnityEngine;

public class MsgBoxYNClubCreate : MonoBehaviour
{
    #region AppBackButtonManager

    private void OnEnable()
    {
        AppBackButtonManager.Instance.AddObject(this);
    }

    private void OnDisable()
    {
        AppBackButtonManager.Instance.RemoveObject(this);
    }

    public void AppBackButtonClick()
    {
        gameObject.SetActive(false);
    }

    #endregion
}
