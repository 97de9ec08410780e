// Stand-in for Unity's bridge to the Android activity: there is none here. Each call is printed
// and answers the default (no ad is shown, nothing is paid).
using System;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public T GetStatic<T> (string fieldName)
		{
			Console.WriteLine ("android: " + fieldName);
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject () : default(T);
		}

		public void CallStatic (string methodName, params object[] args)
		{
			CallStatic<object> (methodName, args);
		}

		public T CallStatic<T> (string methodName, params object[] args)
		{
			Console.WriteLine ("android: " + methodName + " " + string.Join (" ", args));
			return default(T);
		}
	}
}
