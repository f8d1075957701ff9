using UnityEngine;

/// <summary>
/// The developer cheat box slot of MsgBoxManager. Nothing in the game calls into it.
/// </summary>
public class CheatBoxManager : MonoBehaviour
{
}
