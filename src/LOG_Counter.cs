/*
 * Shows the localized "log_text_cou" text for a counter log, keeping value1 and fixing the log
 * index at 1.
 */
using UnityEngine;

public class LOG_Counter : Log_Base
{
	public override void SetBattleLog(Card CardInfo, User player, eBATTLELOG _type, int value1 = 0, int value2 = 0, int value3 = 0, int logindex = 1)
	{
		base.SetBattleLog(CardInfo, player, _type, value1, 0, 0, 1);
		m_Label.text = SingletonBehaviour<DBManager>.Instance.GetText("log_text_cou");
	}
}
