// Stand-in for Unity's engine: the camera; screen units are world units.
namespace UnityEngine
{
	public class Camera
	{
		public static readonly Camera main = new Camera ();

		public Vector3 ScreenToWorldPoint (Vector3 position)
		{
			return position;
		}
	}
}
