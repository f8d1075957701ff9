/*
 * A tutorial script whose StartScript does nothing.
 */
using UnityEngine;

public class TT_DescImg : TT_Common 
{
    public override void StartScript()
    {
    }
}
