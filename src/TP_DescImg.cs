/// <summary>
/// Empty behaviour that adds nothing beyond MonoBehaviour.
/// </summary>
public class TP_DescImg : UnityEngine.MonoBehaviour
{
}
