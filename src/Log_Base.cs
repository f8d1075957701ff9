/*
 * Base for every battle log. SetBattleLog stores the card, player and values, finds the "LabelLog"
 * child label and colors it by side, and the subclasses then write the text.
 */
using UnityEngine;

public class Log_Base : MonoBehaviour
{
	public Card m_Card;
	public User m_player;
	public eBATTLELOG m_Type;
	public int m_Value1;
	public int m_Value2;
	public int m_Value3;
	/// <summary>
	/// Stays true until BattleLogManager starts this log's move.
	/// </summary>
	public bool m_Move = true;
	public int m_LogIndex;

	protected UILabel m_Label;

    public virtual void SetBattleLog(Card CardInfo, User player, eBATTLELOG _type, int value1 = 0, int value2 = 0, int value3 = 0, int logindex = 1)
	{
		m_Card = CardInfo;
		m_player = player;
		// The log prefab must have a child named "LabelLog".
		m_Label = transform.Find("LabelLog").GetComponent<UILabel>();
		m_Label.color = GetPlayerColor(player);
		m_Value1 = value1;
		m_Value2 = value2;
		m_Value3 = value3;
		m_LogIndex = logindex;
	}

	Color GetPlayerColor(User player)
	{
		// Logs for a Player are blue (94, 159, 254); any other User gets orange (254, 77, 0).
		if (player is Player)
		{
			return new Color(94 / 255.0f, 159 / 255.0f, 254 / 255.0f);
		}

		return new Color(254 / 255.0f, 77 / 255.0f, 0 / 255.0f);
	}
}
