// Stand-in for Thread Ninja's task (CielaSpike.Task): runs a coroutine on a worker thread or on the main loop, switching at Ninja.JumpBack / Ninja.JumpToUnity.
using System;
using System.Collections;
using System.Runtime.ExceptionServices;
using UnityEngine;

namespace CielaSpike
{
	internal enum TaskState { Init, Running, Done, Cancelled, Error }

	// Used as a coroutine (StartCoroutine(task)); starts in the background and is looked at again from the next frame on,
	// as a coroutine is. Its MoveNext runs on the main loop:
	// while on the main loop it steps the routine itself (passing other yields such as WaitForSeconds to the
	// engine); after Ninja.JumpBack it runs the routine's steps on a worker thread and yields null each frame
	// until the routine jumps back to Unity or ends.
	public class Task : IEnumerator
	{
		readonly IEnumerator routine;
		System.Threading.Tasks.Task worker;
		Exception workerError;
		volatile bool onMain, cancelled;
		object current;

		internal TaskState State { get; private set; } = TaskState.Init;

		public Task(IEnumerator routine) { this.routine = routine; }

		public object Current => current;
		public void Reset() => throw new NotSupportedException();

		public void Cancel()
		{
			cancelled = true;
			if (State == TaskState.Init || State == TaskState.Running) State = TaskState.Cancelled;
		}

		public IEnumerator Wait()
		{
			while (State == TaskState.Init || State == TaskState.Running) yield return null;
		}

		public bool MoveNext()
		{
			current = null;
			if (State == TaskState.Init) { State = TaskState.Running; StartWorker(); return true; }
			if (State != TaskState.Running) return false;
			if (worker != null)
			{
				if (!worker.IsCompleted) return true;
				worker = null;
				if (workerError != null) { State = TaskState.Error; ExceptionDispatchInfo.Capture(workerError).Throw(); }
				if (State != TaskState.Running) return false;
				if (!onMain) return true;
			}
			while (true)
			{
				if (cancelled) return false;
				bool more;
				try { more = routine.MoveNext(); }
				catch { State = TaskState.Error; throw; }
				if (!more) { State = TaskState.Done; return false; }
				object y = routine.Current;
				if (y == Ninja.JumpToUnity) continue;
				if (y == Ninja.JumpBack) { StartWorker(); return true; }
				current = y;
				return true;
			}
		}

		// Runs the routine on a worker thread until it yields Ninja.JumpToUnity or ends.
		void StartWorker()
		{
			onMain = false;
			worker = System.Threading.Tasks.Task.Run(() =>
			{
				try
				{
					while (!cancelled)
					{
						if (!routine.MoveNext()) { State = TaskState.Done; return; }
						if (routine.Current == Ninja.JumpToUnity) { onMain = true; return; }
					}
				}
				catch (Exception e) { workerError = e; }
			});
		}
	}
}
