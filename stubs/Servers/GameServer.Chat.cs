// The chat server's answers (see GameServer.cs): the chat link (no key exchange) names its account.
namespace Servers
{
	public partial class GameServer
	{
		[Answers(MSG_COMMAND.CS_SET_PLAYER)]
		void SetPlayer(Link link, CS_Set_Player req)
		{
			link.User = m_World.Find(req.account_sid);
			Send(link, MSG_COMMAND.SC_SET_PLAYER, new SC_Set_Player
			{
				account_sid = req.account_sid,
				nickname = Fixed(link.User != null ? link.User.NickName : "", 40)
			});
		}
	}
}
