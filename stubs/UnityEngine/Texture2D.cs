// Stand-in for Unity's engine: a texture; blank, named by its path.
namespace UnityEngine
{
	public class Texture2D : Object
	{
	}
}
