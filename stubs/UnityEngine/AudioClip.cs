// Stand-in for Unity's engine: a sound; silent, named by its path.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get { return 0; } }
	}
}
