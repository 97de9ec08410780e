// Stand-in for Unity's engine: prefabs registered by the host, text files under Resources, and a
// blank placeholder for any art or sound.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		public static T Load<T> (string path) where T : Object
		{
			if (typeof(T) == typeof(GameObject))
				return (T)(Object)new GameObject (path, false);
			if (typeof(T) == typeof(TextAsset))
				return (T)(Object)new TextAsset { name = path, text = File.ReadAllText (Path.Combine (AppContext.BaseDirectory, "Resources", path + ".txt")) };
			T asset = (T)Activator.CreateInstance (typeof(T));
			asset.name = path;
			return asset;
		}
	}
}
