// Stand-in for Unity's engine: scene loads (at the end of the frame) and links, which are printed.
namespace UnityEngine
{
	public static class Application
	{
		public static void LoadLevel (string name)
		{
			Host.level = name;
		}

		public static void OpenURL (string url)
		{
			System.Console.WriteLine ("url: " + url);
		}
	}
}
