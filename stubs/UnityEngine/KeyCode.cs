// Stand-in for Unity's engine: the keys the game reads.
namespace UnityEngine
{
	public enum KeyCode
	{
		Escape
	}
}
