// Stand-in for Unity's engine: draws a sprite (nothing is drawn here).
namespace UnityEngine
{
	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
}
