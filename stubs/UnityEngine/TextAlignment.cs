// Stand-in for Unity's engine: text alignment.
namespace UnityEngine
{
	public enum TextAlignment
	{
		Left,
		Center,
		Right
	}
}
