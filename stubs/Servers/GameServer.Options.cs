// The servers' stand-in's guest bind (see GameServer.cs): a guest's account goes to the account uid the
// sign-in service gave the device, so the next login with that uid finds it.
namespace Servers
{
	public partial class User
	{
		/// <summary>Bound to a sign-in account (no longer a guest's).</summary>
		public bool Bound;
	}

	public partial class GameServer
	{
		// error_code: 0 the uid has an account already (its nickname), 2 it has none.
		[Answers(MSG_COMMAND.CS_GUEST_EXIST_DATA)]
		void GuestExistData(Link link, CS_GuestExistData req)
		{
			User held = m_World.Users.Find(u => u.Id == Text(req.new_uid));
			Send(link, MSG_COMMAND.SC_GUEST_EXIST_DATA, new SC_GuestExistData
			{
				new_uid = req.new_uid, new_hub_id = req.new_hub_id,
				exist_nickname = held != null ? held.Account.strNickName : new byte[40], error_code = (byte)(held != null ? 0 : 2)
			});
		}

		// choice_another_account 0: the guest's account goes to the uid (an account it had is left
		// behind); 1: the uid keeps its own. error_code 2: this account is bound already.
		[Answers(MSG_COMMAND.CS_GUEST_BIND)]
		void GuestBind(Link link, CS_GuestBind req)
		{
			User user = link.User;
			string uid = Text(req.new_uid);
			if (user.Bound)
			{
				Send(link, MSG_COMMAND.SC_GUEST_BIND, new SC_GuestBind { error_code = 2, new_uid = req.new_uid, new_hub_id = new byte[20] });
				return;
			}
			if (req.choice_another_account == 0)
			{
				User held = m_World.Users.Find(u => u.Id == uid);
				if (held != null)
					held.Id = null;
				user.Id = uid;
				user.Bound = true;
			}
			Send(link, MSG_COMMAND.SC_GUEST_BIND, new SC_GuestBind { error_code = 0, new_uid = req.new_uid, new_hub_id = Fixed(uid, 20) });
		}
	}
}
