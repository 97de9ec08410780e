// Stand-in for Unity's engine: a sprite; blank, named by its path.
namespace UnityEngine
{
	public class Sprite : Object
	{
		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { name = texture.name };
		}
	}
}
