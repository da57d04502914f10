// Stand-in for the SimpleJSON library, on System.Text.Json: a node reads by key or index, a missing one reads as 0 or null.
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string aJSON)
		{
			using(JsonDocument document = JsonDocument.Parse(aJSON))
				return new JSONNode(document.RootElement.Clone());
		}
	}

	public class JSONNode
	{
		readonly JsonElement? element;

		internal JSONNode(JsonElement? element)
		{
			this.element = element;
		}

		JsonValueKind kind { get { return element.HasValue ? element.Value.ValueKind : JsonValueKind.Undefined; } }

		public JSONNode this[string aKey]
		{
			get
			{
				JsonElement value;
				return new JSONNode(kind == JsonValueKind.Object && element.Value.TryGetProperty(aKey, out value) ? value : (JsonElement?)null);
			}
		}

		public JSONNode this[int aIndex]
		{
			get { return new JSONNode(aIndex >= 0 && aIndex < Count ? element.Value[aIndex] : (JsonElement?)null); }
		}

		public int Count { get { return kind == JsonValueKind.Array ? element.Value.GetArrayLength() : 0; } }

		string Value
		{
			get
			{
				if(kind == JsonValueKind.String)
					return element.Value.GetString();
				return kind == JsonValueKind.Number ? element.Value.GetRawText() : null;
			}
		}

		public int AsInt
		{
			get
			{
				int value;
				return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
			}
		}

		public float AsFloat
		{
			get
			{
				float value;
				return float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
			}
		}

		public static implicit operator string(JSONNode d)
		{
			return d == null ? null : d.Value;
		}
	}
}
