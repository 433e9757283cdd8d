// Stand-in for the Unity engine: AudioSource.
namespace UnityEngine
{
	/// <summary>Play keeps it playing (clips have no length here) until Stop or Pause; UnPause resumes only a paused source.</summary>
	public sealed class AudioSource : Behaviour
	{
		private bool paused;

		public bool mute;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			paused = false;
		}

		public void Stop()
		{
			isPlaying = false;
			paused = false;
		}

		public void Pause()
		{
			paused = isPlaying;
			isPlaying = false;
		}

		public void UnPause()
		{
			isPlaying = isPlaying || paused;
			paused = false;
		}
	}
}
