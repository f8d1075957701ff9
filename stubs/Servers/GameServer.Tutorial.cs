// The servers' stand-in's tutorial (see GameServer.cs): the step and the finished trigger tutorials the
// client reports are kept in the account (a new account starts at the tutorial setting's step), and the
// starting character the tutorial's first step picks.
namespace Servers
{
	public partial class GameServer
	{
		// The step reached (TutorialManager.c_nCompleteStep: done) and the finished triggers' flags.
		[Answers(MSG_COMMAND.CS_TUTORIAL)]
		void Tutorial(Link link, CS_Tutorial req)
		{
			link.User.Account.iTutorial = (ushort)req.value;
			link.User.Account.iTrigger = req.trigger;
			Send(link, MSG_COMMAND.SC_TUTORIAL, new SC_Tutorial { value = req.value, trigger = req.trigger });
		}

		// The heroine of the team picked (eDEFAULTCARD: MAN or WOMAN); anything else is no card (1).
		[Answers(MSG_COMMAND.CS_DEFAULT_CARD)]
		void DefaultCard(Link link, CS_DefaultCard req)
		{
			bool known = req.index == (int)eDEFAULTCARD.MAN || req.index == (int)eDEFAULTCARD.WOMAN;
			if (known)
				link.User.Account.iDefaultCard = (byte)req.index;
			Send(link, MSG_COMMAND.SC_DEFAULT_CARD, new SC_DefaultCard
			{
				result = (byte)(known ? DefaultCardAck.SUCCESS : DefaultCardAck.UNKNOWN_CARD_ERROR), index = link.User.Account.iDefaultCard
			});
		}
	}
}
