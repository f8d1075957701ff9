/// <summary>
/// VIP kinds with explicit values 1 to 4, so no member has the value 0.
/// </summary>
public enum eVipType
{
	select						= 1,
	box							= 2,
	character					= 3,
	buffitem					= 4,
}
