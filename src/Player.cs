/*
 * Fills the log position, hide height and spacing fields inherited from User with this side's
 * layout values.
 */
using UnityEngine;


public class Player : User
{
	#region Constructor
	public Player()
	{
		m_fLogStartPos[ 0 ] = -300.0f;
		m_fLogStartPos[ 1 ] = -305.0f;

		m_fLogEndPos[ 0 ] = 0.0f;
		m_fLogEndPos[ 1 ] = -305.0f;

		m_fEndHidePosY = -40.0f;
		m_fLogSpace = 30.0f;
	}
	#endregion Constructor
}
