/*
 * Keeps popups in a list and shows them last-in first-out. Adding only appends; ProcNextPopup
 * calls PVPPopListCall on the newest entry, found by reflection.
 */
using UnityEngine;
using System.Collections.Generic;

public class CPVPPopListManager : Singleton<CPVPPopListManager>
{
	private List<object> PopupList = new List<object>();
	
	public CPVPPopListManager()
	{
	
	}

	public void AddPopup( object PopupMono )
	{
		PopupList.Add( PopupMono );
	}

	public void Remove( object PopupMono )
	{
		PopupList.Remove( PopupMono );
		// Removing an object, even one not in the list, immediately shows whatever entry is now
		// last.
		ProcNextPopup();
	}
		
	public bool IsHaveObject( object checkObject )
	{
		foreach( object o in PopupList )
		{
			if( o == checkObject )
			{
				return true;
			}
		}
		
		return false;
	}
	
	public void ProcNextPopup()
	{
		if( PopupList.Count == 0 )
		{
			return;
		}
		
		object o = PopupList[ PopupList.Count -1 ];
		System.Reflection.MethodInfo mi = o.GetType().GetMethod( "PVPPopListCall", System.Reflection.BindingFlags.Instance | 
				System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic );
		
		// An entry without that method stays in the list, and nothing is shown.
		if (mi != null)
		{
			mi.Invoke(o , null);
		}
		
	}
}
