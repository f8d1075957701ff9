/*
 * Registers with AppBackButtonManager while enabled, so the back button closes this box;
 * deactivating it runs OnDisable, which unregisters it.
 */
using UnityEngine;

public class MsgBoxYNClubChange : MonoBehaviour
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
