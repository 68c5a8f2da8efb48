// Stand-in for the Unity engine (UnityEngine): coroutines and what they can wait for (a frame, scaled seconds, a WWW, another coroutine).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal bool done;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		object wait;
		double until;
		int frame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}

		// Never resumes in the frame it yielded in.
		internal bool Ready()
		{
			if (Time.frameCount <= frame) return false;
			if (wait is WaitForSeconds) return Time.now >= until - Engine.Eps;
			if (wait is WWW w) return w.isDone;
			if (wait is Coroutine c) return c.done;
			return true;
		}

		// Runs to the next yield; a yielded IEnumerator runs nested.
		internal void Step()
		{
			while (!done)
			{
				if (stack.Count == 0) { done = true; return; }
				IEnumerator e = stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception x) { Debug.LogException(x); done = true; return; }
				if (!more) { stack.Pop(); continue; }
				object y = e.Current;
				if (y is IEnumerator inner) { stack.Push(inner); continue; }
				wait = y; frame = Time.frameCount;
				if (y is WaitForSeconds s) until = Time.now + s.seconds;
				return;
			}
		}
	}
}
