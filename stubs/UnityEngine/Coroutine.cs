// Stand-in for the Unity engine's coroutine types (not the real engine): Coroutine, YieldInstruction,
// WaitForSeconds, WaitForEndOfFrame, AsyncOperation (a scene load started by Application.LoadLevelAsync).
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

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal double waitUntil;
		internal bool done;
		internal int lastFrame = -1;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner;
			this.methodName = methodName;
			stack.Push(routine);
		}

		// Runs the routine until it waits for something that is not ready yet, or ends.
		internal void Advance()
		{
			while (!done)
			{
				if (!Ready()) return;
				wait = null;
				IEnumerator top = stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (System.Exception e) { Host.LogException(e, owner, methodName ?? "coroutine"); done = true; return; }
				if (!moved)
				{
					stack.Pop();
					if (stack.Count == 0) done = true;
					continue;
				}
				object current = top.Current;
				if (current == null || current is WaitForEndOfFrame) return;
				if (current is IEnumerator nested) { stack.Push(nested); continue; }
				// Whatever it waits for, it goes on at a later frame at the earliest, as in the engine.
				wait = current;
				if (current is WaitForSeconds w) waitUntil = Time.timeD + w.seconds;
				return;
			}
		}

		bool Ready()
		{
			switch (wait)
			{
				case null: return true;
				case WaitForSeconds _: return Time.timeD >= waitUntil - 1e-5;
				case Coroutine c: return c.done;
				case WWW www: www.WaitDone(); return true;
				case AsyncOperation op: return op.isDone;
				default: return true;
			}
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string sceneName;
		public bool allowSceneActivation { get; set; } = true;
		public bool isDone { get; internal set; }
	}
}
