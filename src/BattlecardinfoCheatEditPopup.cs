/*
 * Text input popup. SetEditPopup shows it with an empty field and stores the callback. OK passes
 * the typed text to that callback if one is set, and both buttons hide the popup.
 */
using System;

using UnityEngine;
using Random = UnityEngine.Random;

public class BattlecardinfoCheatEditPopup : MonoBehaviour
{
    public UIInput m_Input;
    public Action<string> ActionEdit;

    public void SetEditPopup(Action<string> OkActionEdit)
    {
        gameObject.SetActive(true);

        ActionEdit = OkActionEdit;
        m_Input.text = string.Empty;
    }

    private void OKBtnClick()
    {
        if (this.ActionEdit != null)
        {
            this.ActionEdit(m_Input.text);
        }
        gameObject.SetActive(false);
    }

    private void CancelBtnClick()
    {
        gameObject.SetActive(false);
    }

}
