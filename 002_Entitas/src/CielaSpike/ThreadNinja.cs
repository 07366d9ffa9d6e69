/*
 * Extension methods wrap a routine in a Task and start that Task as a coroutine on the given
 * behaviour. Ninja holds two marker objects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace CielaSpike
{
    public static class Ninja
	{
        /// <summary>
        /// Each marker is its own object instance, so it can only be matched by reference.
        /// </summary>
        public readonly static object JumpToUnity;

        public readonly static object JumpBack;

        static Ninja()
		{
			JumpToUnity = new object();
			JumpBack = new object();
		}
	}

	public static class ThreadNinjaMonoBehaviourExtensions
	{

        public static Coroutine StartCoroutineAsync(this MonoBehaviour behaviour, IEnumerator routine, out Task task)
        {
            task = new Task(routine);

            return behaviour.StartCoroutine(task);
        }

        public static Coroutine StartCoroutineAsync(this MonoBehaviour behaviour, IEnumerator routine)
        {
            // For callers who do not need the Task handle. It is created and then dropped.
            Task dummy;
            return StartCoroutineAsync(behaviour, routine, out dummy) ;
        }
	}

}
