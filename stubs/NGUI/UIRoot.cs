// Stands in for NGUI 2.x UIRoot (as the game had changed it): the top of a UI hierarchy, scaling the
// UI under it; every enabled root can be sent a message that goes down to all its active objects.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	static List<UIRoot> mRoots = new List<UIRoot>();

	/// <summary>
	/// The scale the root gives the UI under it.
	/// </summary>
	public float Scale { get { return transform.localScale.x; } }

	void OnEnable() { mRoots.Add(this); }
	void OnDisable() { mRoots.Remove(this); }

	static public void Broadcast(string funcName)
	{
		foreach (UIRoot root in mRoots.ToArray())
			if (root != null) root.BroadcastMessage(funcName, SendMessageOptions.DontRequireReceiver);
	}
}
