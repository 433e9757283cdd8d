// Stand-in for the Unity engine: MonoBehaviour, coroutines and their yield instructions.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enabledNotified;
		internal EngineLoop.Messages messages;

		/// <summary>Runs the routine to its first yield; fails with an error log on an object that is not active in hierarchy.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.StartCoroutine(this, routine); }

		public void StopCoroutine(Coroutine routine) { EngineLoop.StopCoroutine(routine); }

		internal override void EnabledChanged() { EngineLoop.Refresh(this, false); }
	}

	public sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal bool finished;
		internal object waitingFor;
		internal int yieldFrame;
		internal double resumeTime;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}
	}

	/// <summary>Waits on scaled time.</summary>
	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Done the frame after it was yielded.</summary>
	public class AsyncOperation
	{
	}
}
