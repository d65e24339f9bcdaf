// Stand-in for SimpleJSON's JSONNode: a node over a System.Text.Json element. A missing key or
// index gives an empty node that compares equal to null, like SimpleJSON's lazy creator.
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONNode
	{
		// default(JsonElement) is Undefined: the missing node
		private JsonElement element;

		public JSONNode(JsonElement element)
		{
			this.element = element;
		}

		private bool _isNull
		{
			get { return element.ValueKind == JsonValueKind.Undefined || element.ValueKind == JsonValueKind.Null; }
		}

		public JSONNode this[int index]
		{
			get {
				if (element.ValueKind == JsonValueKind.Array && index >= 0 && index < element.GetArrayLength()) {
					return new JSONNode(element[index]);
				}
				return new JSONNode(default(JsonElement));
			}
		}

		public JSONNode this[string key]
		{
			get {
				JsonElement child;
				if (element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out child)) {
					return new JSONNode(child);
				}
				return new JSONNode(default(JsonElement));
			}
		}

		public int Count
		{
			get {
				if (element.ValueKind == JsonValueKind.Array) return element.GetArrayLength();
				int count = 0;
				if (element.ValueKind == JsonValueKind.Object) {
					foreach (var p in element.EnumerateObject()) count++;
				}
				return count;
			}
		}

		// Strings as they are, numbers and booleans as written, anything else "".
		public string Value
		{
			get {
				switch (element.ValueKind) {
				case JsonValueKind.String:
					return element.GetString();
				case JsonValueKind.Number:
				case JsonValueKind.True:
				case JsonValueKind.False:
					return element.GetRawText();
				}
				return "";
			}
		}

		public int AsInt
		{
			get {
				double v;
				return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? (int)v : 0;
			}
		}

		// Like SimpleJSON, a null or missing node gives null.
		public static implicit operator string(JSONNode node)
		{
			return node == null ? null : node.Value;
		}

		public static bool operator ==(JSONNode a, object b)
		{
			bool a_null = ReferenceEquals(a, null) || a._isNull;
			bool b_null = ReferenceEquals(b, null) || (b is JSONNode && ((JSONNode)b)._isNull);
			if (a_null || b_null) return a_null && b_null;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(JSONNode a, object b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return this == obj;
		}

		public override int GetHashCode()
		{
			return _isNull ? 0 : base.GetHashCode();
		}
	}
}
