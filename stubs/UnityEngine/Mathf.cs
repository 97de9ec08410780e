// Stand-in for Unity's engine: maths helpers.
namespace UnityEngine
{
	public static class Mathf
	{
		public static int RoundToInt (float f)
		{
			return (int)System.Math.Round (f);
		}
	}
}
