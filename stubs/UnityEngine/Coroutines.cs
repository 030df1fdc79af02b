// Stand-in for the Unity engine: coroutines, yield instructions and Invoke timers. Coroutines are
// resumed after Update (null, WaitForSeconds in scaled time, WWW/AsyncOperation/Coroutine/nested
// IEnumerator when done) and at the end of the frame (WaitForEndOfFrame).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		internal int m_DoneFrame;
		public bool isDone { get { return Time.frameCount >= m_DoneFrame; } }
		/// <summary>
		/// Unity's progress passes through values between 0 and 1 while loading; here it jumps from
		/// 0 straight to 1 in the frame m_DoneFrame.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal bool m_Done;
		internal Coroutine m_Waiter;      // the coroutine waiting for this one to finish
		internal object m_Wait;           // what this coroutine waits for
		internal int m_WaitFrame;         // the frame in which it yielded
		internal float m_WaitUntil;       // for WaitForSeconds (Time.time)
		internal Coroutine() { }
	}

	internal static class Coroutines
	{
		static readonly List<Coroutine> s_Running = new List<Coroutine>();

		sealed class InvokeEntry
		{
			public MonoBehaviour owner;
			public string method;
			public float time;
			public float repeat;
			public bool cancelled;
		}

		static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();

		internal static void Clear()
		{
			s_Running.Clear();
			s_Invokes.Clear();
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine();
			co.m_Owner = owner;
			co.m_Routine = routine;
			s_Running.Add(co);
			Step(co);
			return co;
		}

		// Runs the routine to its next yield and records what it waits for.
		static void Step(Coroutine co)
		{
			if (co.m_Done) return;
			if (!Object.IsAlive(co.m_Owner)) { Finish(co); return; }
			bool more;
			try { more = co.m_Routine.MoveNext(); }
			catch (Exception e)
			{
				EngineCore.Report(e);
				more = false;
			}
			if (!more) { Finish(co); return; }
			object y = co.m_Routine.Current;
			co.m_WaitFrame = Time.frameCount;
			co.m_Wait = y;
			WaitForSeconds ws = y as WaitForSeconds;
			if (ws != null) co.m_WaitUntil = Time.time + ws.m_Seconds;
			IEnumerator nested = y as IEnumerator;
			if (nested != null) co.m_Wait = y = Start(co.m_Owner, nested);
			Coroutine child = y as Coroutine;
			if (child != null)
			{
				if (child.m_Done) co.m_Wait = null;
				else child.m_Waiter = co;
			}
		}

		static void Finish(Coroutine co)
		{
			if (co.m_Done) return;
			co.m_Done = true;
			Coroutine waiter = co.m_Waiter;
			co.m_Waiter = null;
			if (waiter != null && !waiter.m_Done && waiter.m_Wait == co) Step(waiter);
		}

		static bool Ready(Coroutine co)
		{
			object w = co.m_Wait;
			if (w is WaitForEndOfFrame || w is Coroutine) return false;
			if (Time.frameCount <= co.m_WaitFrame) return false;
			if (w is WaitForSeconds) return Time.time >= co.m_WaitUntil;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			if (w is WWW) return ((WWW)w).isDone;
			return true;
		}

		// After Update (endOfFrame false) or at the end of the frame (true).
		internal static void Run(bool endOfFrame)
		{
			Coroutine[] snapshot = s_Running.ToArray();
			foreach (Coroutine co in snapshot)
			{
				if (co.m_Done) continue;
				if (!Object.IsAlive(co.m_Owner)) { Finish(co); continue; }
				if (endOfFrame ? co.m_Wait is WaitForEndOfFrame : Ready(co)) Step(co);
			}
			s_Running.RemoveAll(c => c.m_Done);
		}

		internal static void Stop(MonoBehaviour owner, Coroutine co, IEnumerator routine)
		{
			foreach (Coroutine c in s_Running.ToArray())
				if ((object)c.m_Owner == owner && ((co != null && c == co) || (routine != null && c.m_Routine == routine))) c.m_Done = true;
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine c in s_Running.ToArray())
				if ((object)c.m_Owner == owner) c.m_Done = true;
		}

		// ---- Invoke ----

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			InvokeEntry e = new InvokeEntry();
			e.owner = owner;
			e.method = method;
			e.time = Time.time + time;
			e.repeat = repeat;
			s_Invokes.Add(e);
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			foreach (InvokeEntry e in s_Invokes)
				if ((object)e.owner == owner && (method == null || e.method == method)) e.cancelled = true;
		}

		internal static void RunInvokes()
		{
			foreach (InvokeEntry e in s_Invokes.ToArray())
			{
				if (e.cancelled) continue;
				if (!Object.IsAlive(e.owner)) { e.cancelled = true; continue; }
				if (Time.time < e.time) continue;
				if (e.repeat > 0f) e.time += e.repeat;
				else e.cancelled = true;
				if (e.owner.m_GameObject.activeInHierarchy) EngineCore.Send(e.owner, e.method, null);
			}
			s_Invokes.RemoveAll(e => e.cancelled);
		}
	}
}
