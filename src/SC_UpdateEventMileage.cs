using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SC_UpdateEventMileage
{
	public MsgBase msgBase;
}
