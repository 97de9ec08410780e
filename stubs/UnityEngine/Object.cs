// Stand-in for Unity's engine (UnityEngine.Object): the base of every engine object.
namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }

		public static T Instantiate<T> (T original) where T : Object
		{
			return (T)(Object)Host.prefabs [original.name] ();
		}

		public static void Destroy (Object obj, float t = 0)
		{
			Host.Destroy ((GameObject)obj, t);
		}

		public static void DontDestroyOnLoad (Object target)
		{
			((GameObject)target).keep = true;
		}
	}
}
