// Stand-in for Unity's engine: the base of the game's scripts; Host calls their Awake, Start,
// Update and mouse messages by name.
using System;
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine (IEnumerator routine)
		{
			if (routine.MoveNext ())
				Host.coroutines.Add (Tuple.Create (this, routine));
		}

		public static void print (object message)
		{
			Console.WriteLine (message);
		}
	}
}
