// The club's answers (see GameServer.cs): clubs are held by their members' accounts (User.Club); a club
// lives while it has members.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Servers
{
	/// <summary>A club: made by an account (its master), joined by others, their requests, notice and
	/// introduction, board, history, check-ins and investments.</summary>
	public class Club
	{
		public int Sid;
		public string Name;
		public int Emblem;
		public User Master;
		public readonly List<User> Members = new List<User>();
	}

	public partial class User
	{
		/// <summary>The club the account is a member of (null: none).</summary>
		public Club Club;
	}

	public static class Clubs
	{
		/// <summary>Every club: those the accounts are members of.</summary>
		public static IEnumerable<Club> All(this World world) { return world.Users.Select(u => u.Club).Where(c => c != null).Distinct(); }
	}
}
