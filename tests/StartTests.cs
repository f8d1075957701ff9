// The README's start (issue 13): from the first scene through the login to the main page, which opens
// with no logged exception.
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartReachesTheMainPageWithNoLoggedException()
	{
		using (TestPlayer.StartToMain())
		{
			Assert.Empty(PlayerLoop.LoggedExceptions);
		}
	}

}
