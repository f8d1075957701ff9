using UnityEngine;

/// <summary>
/// The title screens' debug output (FrizzleMonoBehaviour.debugWindow): each message goes to the log.
/// </summary>
public class DebugWindow
{
	public void PushDebugMessage(string message)
	{
		Debug.Log(message);
	}
}
