/*
 * Adds activating the ParentBG object to the base come-out open step.
 */
using UnityEngine;

public class SubContentsMenuBackground : SimpleComeOutBehaviour
{
    public Transform ParentBG;

    public override void setOpen()
    {
        base.setOpen();
        
        ParentBG.gameObject.SetActive(true);
    }
}
