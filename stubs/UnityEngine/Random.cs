// Stand-in for Unity's engine: random numbers.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random random = new System.Random ();

		public static void InitState (int seed)
		{
			// A seed gives System.Random's sequence, not Unity's.
			random = new System.Random (seed);
		}

		public static int Range (int min, int max)
		{
			return random.Next (min, max);
		}
	}
}
