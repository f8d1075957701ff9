/*
 * Creates the floating battle log entries for each player and keeps that player's m_LogList in
 * order. CreateLog drops a repeated skill log within the same log index. It then instantiates the
 * log prefab under the player's "Log" panel, attaches the Log_Base subclass named by the
 * eBATTLELOG value and fills it through SetBattleLog. The first entry in an empty list is slid in
 * and faded here. Later entries are handed to the player's UpdateLogItemPosition when the player
 * is not already moving logs. When an entry's fade finishes, it is removed from the list and
 * destroyed.
 */
using System.Collections;
using UnityEngine;

public class BattleLogManager : MonoBehaviour
{
	// 로그 츨력 플레이 시간
	public const float c_fLogMoveTime = 0.2f;
	// 로그 사라짐 시간
	public const float c_fLogAlphaTime = 0.2f;

	/// <summary>
	/// Groups the logs of one skill event; it starts at 1 and Initialize resets it to 1.
	/// </summary>
	int m_nLogIndex = 1;

	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null while no manager exists.
	/// </summary>
	public static BattleLogManager Instance
	{
		get;
		set;
	}

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		Instance = null;
	}

	/// <summary>
	///	로그 매니저 초기화
	/// </summary>
	public void Initialize()
	{
		m_nLogIndex = 1;
	}

	/// <summary>
	/// 스킬 발생 로그에 사용하는 인덱스
	/// </summary>
	public void IncreaseLogIndex()
	{
		// Example: with index 3, skill 1001 is logged once per player; after this call the index
		// is 4 and skill 1001 can be logged again.
		m_nLogIndex = m_nLogIndex + 1;

	}

	/// <summary>
	/// 인게임 Log 생성/ 리스트 관리
	/// </summary>
	/// <param name="type"></param>
	public void CreateLog(Card CardInfo, User player, eBATTLELOG type, int value1 = 0, int value2 = 0, int value3 = 0)
	{

		for (int i = 0; i < player.m_LogList.Count; i++)
		{
			// The component is looked up by the eBATTLELOG name, so only logs of the same type are
			// compared.
			Log_Base CBattleLogBase = player.m_LogList[i].GetComponent(type.ToString()) as Log_Base;
			if (null != CBattleLogBase)
			{
				// case : 패시브 스킬 일때
				if (null != CBattleLogBase as LOG_SkillPassive)
				{
					LOG_SkillPassive CLogSkill = CBattleLogBase as LOG_SkillPassive;
					if (null != CLogSkill)
					{
						// For skill logs, value1 is the skill id; a match on both id and current
						// index cancels the new log.
						if (CLogSkill.m_Value1 == value1 && CLogSkill.m_LogIndex == m_nLogIndex)
						{
							// 같은 스킬 id면 로그 발생 취소
							return;
						}
					}
				}

				// case : 액티브 스킬 일때
				if (null != CBattleLogBase as LOG_SkillActive)
				{
					LOG_SkillActive CLogSkill = CBattleLogBase as LOG_SkillActive;
					if (null != CLogSkill)
					{
						if (CLogSkill.m_Value1 == value1 && CLogSkill.m_LogIndex == m_nLogIndex)
						{
							// 같은 스킬 id면 로그 발생 취소
							return;
						}
					}
				}
			}
		}

		Transform parent = BackBarPanelManager.Instance.GetPlayerBackPanel(player).Find("Log");

		GameObject CreateObject = Instantiate(Resources.Load("Prefab/Battle_New/BattleLog")) as GameObject;
		CreateObject.transform.parent = parent;
		CreateObject.transform.localScale = Vector3.one;

		if (0 == player.m_LogList.Count)
		{
			// The first log starts at the player's start position; Vector3.back moves it one unit
			// along negative z.
			CreateObject.transform.localPosition = new Vector3(player.m_fLogStartPos[0], player.m_fLogStartPos[1], 0) + Vector3.back;
		}
		else
		{
			// Later logs start at the end position raised by m_fEndHidePosY.
			CreateObject.transform.localPosition = new Vector3(player.m_fLogEndPos[0], player.m_fLogEndPos[1], 0) + Vector3.up * player.m_fEndHidePosY + Vector3.back;
		}

		player.m_LogList.Add(CreateObject);
        // The eBATTLELOG name must match a Log_Base subclass such as LOG_Counter, because the next
        // line reads the component back as Log_Base.
        CreateObject.AddComponent(type.ToString());
		CreateObject.GetComponent<Log_Base>().SetBattleLog(CardInfo, player, type, value1, value2, value3, m_nLogIndex);

		// The fade stays off until the log is moved; it is started below or in EndMoveAddObject.
		CreateObject.GetComponent<TweenAlpha>().enabled = false;

		// 리스트가 처음 생성 될 떄
		if (1 == player.m_LogList.Count)
		{
			// With only this log in the list, it marks the player as moving and starts a fade
			// whose end removes and destroys the log. It then slides the log to the end position
			// over c_fLogMoveTime.
			player.MoveLog = true;

			CreateObject.GetComponent<TweenAlpha>().Play(true);
			CreateObject.GetComponent<TweenAlpha>().Reset();
			CreateObject.GetComponent<TweenAlpha>().onFinished = delegate(UITweener tween)
			{
				EndTweenAlpha(tween, player);
			};

			CreateObject.GetComponent<Log_Base>().m_Move = false;
			Vector3 MovePos = new Vector3(player.m_fLogEndPos[0], player.m_fLogEndPos[1], 0) + Vector3.back;
			TweenPosition CTweenPosition = TweenPosition.Begin(CreateObject, BattleLogManager.c_fLogMoveTime, MovePos);
			CTweenPosition.onFinished = player.UpdateLogItemPosition;
		}
		else
		{
			// While a move is running, the new log waits in the list with m_Move still true.
			if (!player.MoveLog)
			{
				player.UpdateLogItemPosition(CreateObject.GetComponent<TweenAlpha>());
			}
		}
	}

	//아이템이 추가된 탭
	private void EndMoveAddObject(UITweener tween)
	{
		tween.GetComponent<CSwitchOnOff2>().enabled = true;
		Log_Base CBattleLogBase = tween.GetComponent<Log_Base>();

		// A single log has nothing else to move.
		if (1 == CBattleLogBase.m_player.m_LogList.Count)
		{
			return;
		}

		bool isMove = true;

		for (int i = 0; i < CBattleLogBase.m_player.m_LogList.Count; i++)
		{
			Vector3 MovePos = new Vector3(CBattleLogBase.m_player.m_fLogEndPos[0], CBattleLogBase.m_player.m_fLogEndPos[1], 0) + Vector3.back;
			GameObject LogObject = CBattleLogBase.m_player.m_LogList[i];

			// Only the first log still waiting with m_Move true is started, and its arrival calls
			// this method again for the next one.
			if (LogObject.GetComponent<Log_Base>().m_Move && isMove)
			{
				isMove = false;
				LogObject.GetComponent<Log_Base>().m_Move = false;
				TweenPosition CTweenPosition = TweenPosition.Begin(LogObject, BattleLogManager.c_fLogMoveTime, MovePos);
				CTweenPosition.onFinished = EndMoveAddObject;

				LogObject.GetComponent<TweenAlpha>().Play(true);
				LogObject.GetComponent<TweenAlpha>().Reset();

				LogObject.GetComponent<TweenAlpha>().onFinished = delegate(UITweener tweenalpha)
				{
					EndTweenAlpha(tweenalpha, CBattleLogBase.m_player);
				};
			}
			else
			{
				if (!LogObject.GetComponent<Log_Base>().m_Move)
				{
					// Logs already moved stack upward by list position: index 2 with m_fLogSpace
					// 30 ends 60 above the end position.
					MovePos = MovePos + Vector3.up * i * CBattleLogBase.m_player.m_fLogSpace;
					TweenPosition CTweenPosition = TweenPosition.Begin(LogObject, BattleLogManager.c_fLogMoveTime, MovePos);
					CTweenPosition.onFinished = EndMoveGapPos;
				}
			}
		}
	}

	private void EndMoveGapPos(UITweener tween)
	{
		tween.GetComponent<CSwitchOnOff2>().enabled = true;
	}

	public void CreateLogDelay(float fDelay, User player, eBATTLELOG type, int value1 = 0, int value2 = 0, int value3 = 0)
	{
		StartCoroutine(CreateLogCoroutine(fDelay, player, type, value1, value2, value3));
	}

	IEnumerator CreateLogCoroutine(float fDelay, User player, eBATTLELOG type, int value1, int value2, int value3)
	{
		// The log index is read when the log is created after the delay, not when it was
		// scheduled.
		yield return new WaitForSeconds(fDelay);
		// Delayed logs are created with a null card.
		CreateLog(null, player, type, value1, value2, value3);
	}

	//로그가 사라졌을 때
	private void EndTweenAlpha(UITweener tween, User player)
	{
		GameObject LogObject = tween.transform.gameObject;
		// Removing the object keeps m_LogList to live entries only.
		player.m_LogList.Remove(LogObject);
		Destroy(LogObject);
	}

	public void DestroyLog(GameObject LogObject)
	{
		// Destroys the object only; m_LogList is not changed here.
		Destroy(LogObject);
	}
}
