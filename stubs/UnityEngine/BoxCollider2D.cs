// Stand-in for Unity's engine: a box the pointer hits, centred on its object.
namespace UnityEngine
{
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size;
	}
}
