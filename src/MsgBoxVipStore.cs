/// <summary>
/// Declares an empty MonoBehaviour component with no fields or methods of its own.
/// </summary>
public class MsgBoxVipStore : UnityEngine.MonoBehaviour
{
}
