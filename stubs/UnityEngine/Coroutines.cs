// Plain stand-in for Unity's coroutines and Invoke, written for this project (not Unity's code).
// A coroutine runs at once to its first yield; the frame loop resumes it at the point its yield asks for.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal bool done;
		internal Wait wait;
		internal double until;
		internal int frame;
		internal readonly List<Coroutine> waiters = new List<Coroutine>();
		internal Coroutine () { }
	}

	enum Wait { Frame, Seconds, Fixed, EndOfFrame, Other }

	static class Routines
	{
		class Invocation
		{
			internal MonoBehaviour mb;
			internal string name;
			internal double due;
			internal float rate;
		}

		static readonly List<Coroutine> running = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();

		internal static void Clear () { running.Clear(); invokes.Clear(); }

		static bool Alive (MonoBehaviour mb) { return !mb.IsDestroyed && mb.gameObject != null && mb.gameObject.InScene; }

		internal static Coroutine Start (MonoBehaviour mb, IEnumerator routine, string method)
		{
			// A null routine is recorded in EngineLoop.Exceptions as an ArgumentNullException and
			// null is returned, while Unity's StartCoroutine throws to the caller.
			if (routine == null) {
				EngineLoop.Report(new ArgumentNullException("routine"));
				return null;
			}
			if (!Alive(mb) || !mb.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = mb, routine = routine, method = method };
			running.Add(c);
			Step(c);
			return c;
		}

		static void Step (Coroutine c)
		{
			object y;
			try {
				if (!c.routine.MoveNext()) {
					Finish(c);
					return;
				}
				y = c.routine.Current;
			} catch (Exception e) {
				EngineLoop.Report(e);
				Finish(c);
				return;
			}
			if (c.done)
				return;
			c.frame = Time.frameCount;
			c.wait = Wait.Frame;
			Coroutine sub = y as Coroutine;
			if (y is WaitForSeconds) {
				c.wait = Wait.Seconds;
				c.until = Time.t + ((WaitForSeconds)y).seconds;
			} else if (y is WaitForFixedUpdate)
				c.wait = Wait.Fixed;
			else if (y is WaitForEndOfFrame)
				c.wait = Wait.EndOfFrame;
			else if (y is IEnumerator)
				sub = Start(c.owner, (IEnumerator)y, null);
			if (sub != null && !sub.done) {
				c.wait = Wait.Other;
				sub.waiters.Add(c);
			}
		}

		static void Finish (Coroutine c)
		{
			if (c.done)
				return;
			c.done = true;
			running.Remove(c);
			foreach (Coroutine w in c.waiters)
				if (!w.done && w.wait == Wait.Other)
					Step(w);
		}

		internal static void Stop (MonoBehaviour mb, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in running.ToArray())
				if (ReferenceEquals(c.owner, mb) && which(c)) {
					c.done = true;
					running.Remove(c);
				}
		}

		// Frame: yield null and WaitForSeconds (after Update); Fixed: after the physics step; EndOfFrame: after OnGUI.
		internal static void Resume (Wait kind)
		{
			foreach (Coroutine c in running.ToArray()) {
				if (c.done || (c.wait != kind && !(kind == Wait.Frame && c.wait == Wait.Seconds)))
					continue;
				if (!Alive(c.owner) || !c.owner.gameObject.activeInHierarchy) {
					Stop(c.owner, x => true);
					continue;
				}
				if (c.wait == Wait.Frame && c.frame >= Time.frameCount)
					continue;
				if (c.wait == Wait.Seconds && (c.frame >= Time.frameCount || Time.t + 1e-5 < c.until))
					continue;
				Step(c);
			}
		}

		internal static void AddInvoke (MonoBehaviour mb, string name, float time, float rate)
		{
			invokes.Add(new Invocation { mb = mb, name = name, due = Time.t + time, rate = rate });
		}
		internal static void CancelInvokes (MonoBehaviour mb, string name)
		{
			invokes.RemoveAll(i => ReferenceEquals(i.mb, mb) && (name == null || i.name == name));
		}
		internal static bool IsInvoking (MonoBehaviour mb, string name)
		{
			return invokes.Exists(i => ReferenceEquals(i.mb, mb) && (name == null || i.name == name));
		}

		// Each Invoke is called at most once a frame.
		internal static void RunInvokes ()
		{
			foreach (Invocation i in invokes.ToArray()) {
				if (!invokes.Contains(i) || i.due > Time.t + 1e-5)
					continue;
				if (!Alive(i.mb) || i.rate < 0f)
					invokes.Remove(i);
				else
					i.due = Math.Max(i.due + i.rate, Time.t + 1e-4);
				if (Alive(i.mb) && !EngineLoop.Call(i.mb, i.name))
					Debug.LogError("Trying to Invoke method: " + i.mb.GetType().Name + "." + i.name + " couldn't be called.");
			}
		}
	}
}
