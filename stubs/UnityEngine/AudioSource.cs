// Stand-in for Unity's engine: no sound device; playing and pausing are printed.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = true;
			System.Console.WriteLine ("audio: play " + gameObject.name + " " + clip?.name);
		}

		public void PlayScheduled (double time)
		{
			Play ();
		}

		public void Pause ()
		{
			isPlaying = false;
			System.Console.WriteLine ("audio: pause " + gameObject.name);
		}
	}
}
