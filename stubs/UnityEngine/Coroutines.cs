// Stand-in for Unity's coroutines and yield instructions (the engine is not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Root;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal bool m_Done;
		// What the coroutine waits for.
		internal Coroutines.Phase m_Phase;
		internal int m_YieldFrame, m_YieldTick;
		internal Func<bool> m_Ready;
		internal Coroutine() { }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public virtual void Reset() { }
	}
}

namespace UnityEngine.StandIn
{
	internal static class Coroutines
	{
		internal enum Phase { FixedUpdate, Update, EndOfFrame }
		static readonly List<Coroutine> s_All = new List<Coroutine>();
		static int s_Tick;

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { m_Owner = owner, m_Root = routine };
			co.m_Stack.Push(routine);
			owner.m_Coroutines.Add(co);
			s_All.Add(co);
			Step(co);
			return co;
		}

		internal static void Stop(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine co in owner.m_Coroutines.ToArray())
				if (which(co)) Finish(co);
		}
		static void Finish(Coroutine co)
		{
			co.m_Done = true;
			co.m_Owner.m_Coroutines.Remove(co);
			s_All.Remove(co);
		}

		internal static void Clear() { s_All.Clear(); s_Tick = 0; }

		// Resumes the coroutines whose wait ends at this point of the frame.
		internal static void Resume(Phase phase)
		{
			int tick = ++s_Tick;
			foreach (Coroutine co in s_All.ToArray())
			{
				if (co.m_Done || co.m_Phase != phase) continue;
				if (phase == Phase.Update ? co.m_YieldFrame >= Time.frameCount : co.m_YieldTick >= tick) continue;
				if (co.m_Ready != null)
				{
					bool ready;
					try { ready = co.m_Ready(); }
					catch (Exception e) { Debug.LogException(e); Finish(co); continue; }
					if (!ready) continue;
				}
				Step(co);
			}
		}

		// Runs the coroutine to its next yield and records what it waits for.
		static void Step(Coroutine co)
		{
			while (!co.m_Done)
			{
				if (!co.m_Owner || !co.m_Owner.gameObject.activeInHierarchy) { Finish(co); return; }
				IEnumerator top = co.m_Stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); Finish(co); return; }
				if (co.m_Done) return;
				if (!more)
				{
					co.m_Stack.Pop();
					if (co.m_Stack.Count == 0) { Finish(co); return; }
					continue;
				}
				object y = top.Current;
				co.m_YieldFrame = Time.frameCount;
				co.m_YieldTick = s_Tick;
				co.m_Ready = null;
				co.m_Phase = Phase.Update;
				switch (y)
				{
					case WaitForSeconds w:
						float until = Time.time + w.m_Seconds;
						co.m_Ready = () => Time.time >= until;
						return;
					case WaitForFixedUpdate _: co.m_Phase = Phase.FixedUpdate; return;
					case WaitForEndOfFrame _: co.m_Phase = Phase.EndOfFrame; return;
					case Coroutine other: co.m_Ready = () => other.m_Done; return;
					case AsyncOperation op: co.m_Ready = () => op.isDone; return;
					case CustomYieldInstruction cy: co.m_Ready = () => !cy.keepWaiting; return;
					case IEnumerator nested: co.m_Stack.Push(nested); continue;
					default: return;   // null and anything else: the next frame
				}
			}
		}
	}
}
