// Stand-in for Unity's engine: the keys, text and pointer that Host hands in for this frame.
namespace UnityEngine
{
	public static class Input
	{
		public static Vector3 mousePosition { get { return Host.pointer; } }

		public static string inputString { get { return Host.typed; } }

		public static bool GetKeyDown (KeyCode key)
		{
			return Host.key == key;
		}
	}
}
