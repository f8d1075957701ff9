/// <summary>
/// Positions past the field ones: SP (sponsor), TR (trainer) and CT (scouter) are the manager
/// slots of the management page; PVP is the arena support slot and is not a manager.
/// </summary>
public static class eChPositionExt
{
	public static bool IsManager(this eChPosition pos)
	{
		return pos == eChPosition.SP || pos == eChPosition.TR || pos == eChPosition.CT;
	}
}
