using System.Collections.Generic;

/// <summary>
/// The collection progress sent in SC_CollectionList, by collection id. Each entry's card bytes
/// follow the collection's player slots: 0 not owned, 1 owned, 2 owned evolved.
/// </summary>
public class CollectionManager : Singleton<CollectionManager>
{
	private Dictionary<int, BasicCollection> m_InfoDic = new Dictionary<int, BasicCollection>();

	public void Clear()
	{
		m_InfoDic.Clear();
	}

	public void AddInfo(BasicCollection info)
	{
		m_InfoDic[info.id] = info;
	}

	/// <summary>
	/// Null for a collection the server sent nothing about.
	/// </summary>
	public BasicCollection GetInfo(int id)
	{
		BasicCollection info = null;
		m_InfoDic.TryGetValue(id, out info);
		return info;
	}

	/// <summary>
	/// The highest state the character has in any collection that lists it, with that collection's
	/// slot. 0 and an empty slot when no collection has it.
	/// </summary>
	public byte GetCollectionState(Character charInfo, out ColPlayerInfo info)
	{
		byte state = 0;
		info = new ColPlayerInfo();
		foreach (BasicCollection stored in m_InfoDic.Values)
		{
			Collection collection = SingletonBehaviour<DBManager>.Instance.GetCollection(stored.id);
			if (collection == null)
				continue;

			for (int i = 0; i < collection.ColPlayerInfoList.Length && i < stored.card.Length; i++)
			{
				if (collection.ColPlayerInfoList[i].Col_Player_N == charInfo.Ch_Number && stored.card[i] >= state)
				{
					state = stored.card[i];
					info = collection.ColPlayerInfoList[i];
				}
			}
		}
		return state;
	}
}
