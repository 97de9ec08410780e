// Stand-in for Unity's engine: what the pointer hits.
namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
	}
}
