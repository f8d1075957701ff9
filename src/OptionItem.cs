/*
 * Controls one on/off option row. SetOptionItem sets the title, the initial state and the change
 * callback without firing it. The on and off clicks flip the state and call the callback only when
 * the state actually changes.
 */
using System;
using UnityEngine;

public class OptionItem : MonoBehaviour
{
    private Transform m_transform;
  
    public UILabel LabelTitle;

    public GameObject OnObject;
    public GameObject OffObject;
	
    private bool ItemOn;
    private Action<bool> ActionChange;
    
    public void SetOptionItem(string strTitle, bool bOn, Action<bool> ActChange)
    {
        m_transform = transform;
        LabelTitle.text = DBManager.Instance.GetText(strTitle);

        ItemOn = bOn;
        ActionChange = ActChange;

        UpdateOptionItem();
    }

    /// <summary>
    /// Shows exactly one of the on and off objects.
    /// </summary>
    public void UpdateOptionItem()
    {
		OnObject.gameObject.SetActive(ItemOn);
		OffObject.gameObject.SetActive(!ItemOn);
    }

    private void OnClickItem()
    {
        if (ItemOn == true)
            return;

        ItemOn = true;
        UpdateOptionItem();

        if (ActionChange != null)
            ActionChange(ItemOn);

    }

    private void OffClickItem()
    {
        if (ItemOn == false)
            return;
		

        ItemOn = false;
        UpdateOptionItem();

        if (ActionChange != null)
            ActionChange(ItemOn);

    }

}
