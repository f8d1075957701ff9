/*
 * Only holds scene references to match groups sized 2 to 16 and line groups sized 4 to 16; it has
 * no logic.
 */
using UnityEngine;

public class CPVPMatchList : MonoBehaviour
{
	public Transform ParentGroup2;
	public Transform ParentGroup4;
	public Transform ParentGroup8;
	public Transform ParentGroup16;

	public Transform ParentGroupLine4;
	public Transform ParentGroupLine8;
	public Transform ParentGroupLine16;
}
