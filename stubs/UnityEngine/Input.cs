// Stands in for UnityEngine.Input and KeyCode: the device has no keys, so no key is ever down. The
// player's console sends messages to objects instead (README, "Start").
namespace UnityEngine
{
	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return false; }
	}
}
