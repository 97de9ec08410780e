// Stand-in for Unity's engine: a text file of Resources.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}
}
