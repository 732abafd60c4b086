// Plain stand-in for Unity's MonoBehaviour, written for this project (not Unity's code).
// Coroutines and Invokes are run by the frame loop (see Coroutines.cs and EngineLoop.cs).
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public bool useGUILayout = true;

		public static void print (object message) { Debug.Log(message); }

		public Coroutine StartCoroutine (IEnumerator routine) { return Routines.Start(this, routine, null); }
		public Coroutine StartCoroutine_Auto (IEnumerator routine) { return Routines.Start(this, routine, null); }
		public Coroutine StartCoroutine (string methodName, object value = null)
		{
			MethodInfo m = EngineLoop.FindMethod(GetType(), methodName, value);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) {
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			IEnumerator e;
			try {
				e = (IEnumerator)m.Invoke(this, EngineLoop.ArgsFor(m, value));
			} catch (TargetInvocationException ex) {
				EngineLoop.Report(ex.InnerException ?? ex);
				return null;
			}
			return Routines.Start(this, e, methodName);
		}
		public void StopCoroutine (IEnumerator routine) { Routines.Stop(this, c => c.routine == routine); }
		public void StopCoroutine (Coroutine routine) { Routines.Stop(this, c => c == routine); }
		public void StopCoroutine (string methodName) { Routines.Stop(this, c => c.method == methodName); }
		public void StopAllCoroutines () { Routines.Stop(this, c => true); }

		public void Invoke (string methodName, float time) { Routines.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating (string methodName, float time, float repeatRate) { Routines.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke () { Routines.CancelInvokes(this, null); }
		public void CancelInvoke (string methodName) { Routines.CancelInvokes(this, methodName); }
		public bool IsInvoking () { return Routines.IsInvoking(this, null); }
		public bool IsInvoking (string methodName) { return Routines.IsInvoking(this, methodName); }
	}
}
