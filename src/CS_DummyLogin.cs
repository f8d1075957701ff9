using System.Runtime.InteropServices;

/// <summary>
/// The reconnect login: the same body as CS_Login, under its own command.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class CS_DummyLogin : CS_Login
{
	public CS_DummyLogin()
	{
		msgBase.msg = MSG_COMMAND.CS_DUMMY_LOGIN;
	}
}
