/*
 * Shows a profile's memo text. SetMemo decodes the raw bytes with Util.GetStringTrimNull and shows
 * a default localized text when the decoded string is empty. The edit button's visibility is set
 * by the caller.
 */
using UnityEngine;

public class ProfileMemo : MonoBehaviour
{
    public UILabel LabelMemo;
    public UILabel LabelEdit;

    public GameObject EditMemoBtnObject;
    
    public void SetMemo(byte[] szMemo)
    {
        LabelEdit.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_modify");

        string strMemo = Util.GetStringTrimNull(szMemo, 0, 0);

        if(strMemo == string.Empty)
        {
            LabelMemo.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_profile_memo_basic");
        }
        else
        {
            LabelMemo.text =  strMemo;
        }

    }

    public void MemoUpdate(string Memo)
    {
        // Unlike SetMemo, an empty string here is shown as empty, with no default text.
        LabelMemo.text = Memo;
    }

    public void EnableEditMemoBtnObject(bool bEnable)
    {
        EditMemoBtnObject.SetActive(bEnable);
    }
}
