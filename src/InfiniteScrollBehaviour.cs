using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A carousel that never ends: one object of m_ObjList shows at a time, the previous of the first
/// is the last and the next of the last the first. While playing it moves on by itself every
/// m_fInterval seconds. OnScrolledFunc hears the index shown.
/// </summary>
public class InfiniteScrollBehaviour : MonoBehaviour
{
	public List<GameObject> m_ObjList = new List<GameObject>();
	public float m_fInterval = 5f;

	public System.Action<int> OnScrolledFunc { get; set; }

	public int CurIdx { get; private set; }

	public void Play(int startIdx)
	{
		Show(startIdx);
	}

	public void MovePrev()
	{
		Show(CurIdx - 1);
	}

	public void MoveNext()
	{
		Show(CurIdx + 1);
	}

	private void Show(int idx)
	{
		CurIdx = (idx % m_ObjList.Count + m_ObjList.Count) % m_ObjList.Count;
		for (int i = 0; i < m_ObjList.Count; i++)
		{
			m_ObjList[i].SetActive(i == CurIdx);
		}

		if (OnScrolledFunc != null) OnScrolledFunc(CurIdx);

		// The turn restarts after every move, so a move by hand gets the full time.
		CancelInvoke("MoveNext");
		Invoke("MoveNext", m_fInterval);
	}
}
