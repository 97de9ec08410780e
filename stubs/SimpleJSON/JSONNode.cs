// Stand-in for the SimpleJSON plug-in, over System.Text.Json: the members that the game reads.
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONNode
	{
		readonly JsonElement element;

		JSONNode (JsonElement element)
		{
			this.element = element;
		}

		public static JSONNode Parse (string text)
		{
			return new JSONNode (JsonDocument.Parse (text).RootElement);
		}

		public JSONNode this [string key] {
			get { return new JSONNode (element.ValueKind == JsonValueKind.Object && element.TryGetProperty (key, out JsonElement value) ? value : default); }
		}

		public JSONNode this [int index] {
			get { return new JSONNode (element [index]); }
		}

		public int Count {
			get { return element.ValueKind == JsonValueKind.Array ? element.GetArrayLength () : 0; }
		}

		public string Value {
			get {
				switch (element.ValueKind) {
				case JsonValueKind.String:
					return element.GetString ();
				case JsonValueKind.Undefined:
					return string.Empty;
				default:
					return element.GetRawText ();
				}
			}
		}

		public int AsInt {
			get {
				// A decimal such as 3.7 gives 0 here, while SimpleJSON reads it as a double and
				// truncates it to 3.
				int.TryParse (Value, out int value);
				return value;
			}
		}
	}
}
