// Stand-in for the Unity engine: Animator, AnimatorStateInfo and RuntimeAnimatorController.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Keeps the state last played and the parameters; no clips are run.</summary>
	public sealed class Animator : Behaviour
	{
		private string state;
		private Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public RuntimeAnimatorController runtimeAnimatorController;

		public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { state = stateName; }

		public void SetBool(string name, bool value) { bools[name] = value; }

		public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }

		// Triggers only drive transitions, which are not run here.
		public void SetTrigger(string name)
		{
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(state); }

		internal override void Copied() { bools = new Dictionary<string, bool>(bools); }
	}

	public struct AnimatorStateInfo
	{
		private readonly string state;

		internal AnimatorStateInfo(string state) { this.state = state; }

		/// <summary>True for the state last played.</summary>
		public bool IsName(string name) { return state == name; }
	}

	public class RuntimeAnimatorController : Object
	{
	}
}
