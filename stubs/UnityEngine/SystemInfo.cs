// Stand-in for Unity's engine: the device's id is the machine's name.
namespace UnityEngine
{
	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return System.Environment.MachineName; } }
	}
}
