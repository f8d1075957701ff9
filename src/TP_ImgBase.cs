/// <summary>
/// Common base for the tutorial image behaviours; it declares no members.
/// </summary>
public class TP_ImgBase : UnityEngine.MonoBehaviour
{
}
