/*
 * Holds a state as a component of type T on one target object; ChangeState saves the current state
 * as previous, then swaps the T component for one added by type name.
 */
using UnityEngine;
public class CStateMachine<T> where T : Component {
	
	GameObject	m_MachineObject;		//타겟 오브젝트
	T			m_CurrentState;
	T			m_PrevState;
	public CStateMachine(GameObject TargetObject) {
		m_MachineObject = TargetObject;
	}
	public T CurrentState {
		get { return m_CurrentState; }
		set { m_CurrentState = value; }
	}
	public T PrevState {
		get { return m_PrevState; }
		set { m_PrevState = value; }
	}
	public T ChangeState(string ChangeState) {
		m_PrevState	= m_CurrentState;

		if(m_MachineObject.GetComponent<T>() != null) {
			T thistype      = m_MachineObject.GetComponent<T>();
			// Removed at once, so the old state is gone before the new one is added.
			GameObject.DestroyImmediate(thistype);
		}

		m_CurrentState = (T)m_MachineObject.AddComponent(ChangeState);
		return m_CurrentState;
	}
}
