// Stands in for UnityEngine.MonoBehaviour and its scheduling: Invoke/InvokeRepeating/CancelInvoke/
// IsInvoking by method name (scaled time), StartCoroutine/StopCoroutine/StopAllCoroutines, and the
// yield instructions (WaitForSeconds, Coroutine). The frame loop that drives them is in
// Hosting/Engine.cs.
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Hosting;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal string m_MethodName;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal object m_Wait;
		internal float m_WaitUntil;
		internal int m_LastFrame = -1;
		internal bool m_Done;
		internal Coroutine() { }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;
		internal bool m_Started;
		internal bool m_OnEnableCalled;

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, 0f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Engine.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
		public bool IsInvoking() { return Engine.IsInvoking(this, null); }
		public bool IsInvoking(string methodName) { return Engine.IsInvoking(this, methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator routine = Engine.CallForEnumerator(this, methodName, value);
			if (routine == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return Engine.FinishedCoroutine();
			}
			return Engine.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName); }
		public void StopAllCoroutines() { Engine.StopCoroutines(this, null); }
	}
}
