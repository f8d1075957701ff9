/// <summary>
/// A text of the update screen, read from Resources (DB/jp/jp_UpdateTexts) before any table.
/// </summary>
public class UpdateText : Text
{
}
