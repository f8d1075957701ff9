/*
 * Keeps RecallInfo entries keyed by recall_id; AddData updates an existing entry in place or adds
 * a new one, and the queries only count entries whose end time has not passed.
 */
using System.Collections.Generic;

/// <summary>リコールで交換しているカードを管理するナニカ </summary>
public class RecallManager : Singleton<RecallManager> {
	Dictionary<int, RecallInfo>	m_dicRecallInfo = new Dictionary<int, RecallInfo>();

	public void Clear() {
		m_dicRecallInfo.Clear();
	}

	public List<RecallInfo> GetRecallInfoList() {
		List<RecallInfo> retVal = new List<RecallInfo>();

		foreach(var info in m_dicRecallInfo.Values) {
			if(info.IsValidDate()) {
				retVal.Add(info);
			}
		}
		return retVal;
	}

	public bool IsRealling {
		get {
			foreach(var info in m_dicRecallInfo.Values) {
				if(info.IsValidDate()) {
					return true;
				}
			}
			return false;
		}
	}

	/// <summary>
	/// Also true when there are no unexpired entries at all, including when the dictionary is
	/// empty.
	/// </summary>
	public bool IsAllRecalled {
		get {
			foreach(var info in m_dicRecallInfo.Values) {
				if( info.IsValidDate() && !info.IsRecalled) {
					return false;
				}
			}
			return true;
		}
	}

	public void AddData(ref BasicRecallInfo _info) {

		RecallInfo info = null;
		if(!m_dicRecallInfo.TryGetValue(_info.recall_id, out info)) {
			info = new RecallInfo();
			m_dicRecallInfo.Add(_info.recall_id, info);
		}

		info.SetData(ref _info);
	}

	public void SetRecalled(int recall_id, bool isRecalled) {
		RecallInfo info = null;
		// Unknown recall ids are ignored.
		if(m_dicRecallInfo.TryGetValue(recall_id, out info)) {
			info.IsRecalled = isRecalled;
		}
	}
}
