/// <summary>
/// SetDescLeft looks up the title and description text keys in DBManager and shows the results in
/// its two labels.
/// </summary>
public class TP_DescLeft : UnityEngine.MonoBehaviour
{
    public UILabel LabelTitle;
    public UILabel LabelDesc;

    public void SetDescLeft(string strTitle, string strDesc)
    {
        LabelTitle.text = SingletonBehaviour<DBManager>.Instance.GetText(strTitle);
        LabelDesc.text = SingletonBehaviour<DBManager>.Instance.GetText(strDesc);
    }
}
