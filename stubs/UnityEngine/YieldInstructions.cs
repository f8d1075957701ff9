// Stands in for the engine's yield instructions: what a coroutine waits on (Coroutine, WaitForSeconds,
// WaitForFixedUpdate, WaitForEndOfFrame, AsyncOperation). The PlayerLoop stand-in resumes them.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal string m_Name;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal object m_Wait;
		internal int m_WaitFrame, m_WaitFixedStep;
		internal float m_WaitUntil;
		internal bool m_Done, m_Running;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public class AsyncOperation : YieldInstruction
	{
		internal float m_Progress;
		internal string m_Level;
		internal bool m_Additive;
		public bool isDone { get { return m_Progress >= 1f; } }
		public float progress { get { return m_Progress; } }
		public bool allowSceneActivation { get; set; } = true;
	}
}
