using UnityEngine;

/// <summary>
/// The rival side. Its battle log runs like the user's, mirrored: from the right edge in.
/// </summary>
public class Enemy : User
{
	public Enemy()
	{
		m_fLogStartPos[ 0 ] = 300.0f;
		m_fLogStartPos[ 1 ] = -305.0f;

		m_fLogEndPos[ 0 ] = 0.0f;
		m_fLogEndPos[ 1 ] = -305.0f;

		m_fEndHidePosY = -40.0f;
		m_fLogSpace = 30.0f;
	}
}
