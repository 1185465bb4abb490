// Stand-in for the JSONUtils script the game used: JSON to Hashtables and back.
// Parsing is handed to System.Text.Json; an array of objects comes back as Hashtable[].
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.Json;

public static class JSONUtils
{
	public static Hashtable ParseJSON(string json)
	{
		using (JsonDocument doc = JsonDocument.Parse(json))
			return (Hashtable)Read(doc.RootElement);
	}

	static object Read(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				var table = new Hashtable();
				foreach (JsonProperty p in e.EnumerateObject()) table[p.Name] = Read(p.Value);
				return table;
			case JsonValueKind.Array:
				object[] items = e.EnumerateArray().Select(Read).ToArray();
				return items.Length > 0 && items.All(i => i is Hashtable) ? items.Cast<Hashtable>().ToArray() : items;
			case JsonValueKind.String: return e.GetString();
			case JsonValueKind.Number: return e.GetDouble();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
		}
	}

	public static string HashtableToJSON(Hashtable table) { return Write(table); }
	public static Text ArrayToJSON(float[] array) { return new Text(Write(array)); }
	public static Text ArrayToJSON(UnityScript.Lang.Array array) { return new Text(Write(array)); }

	// JSON text: a table that holds it writes it as it is, so it reads back as an array.
	public class Text
	{
		public readonly string json;
		public Text(string json) { this.json = json; }
	}

	static string Write(object v)
	{
		if (v == null) return "null";
		if (v is string) return JsonSerializer.Serialize((string)v);
		if (v is Text) return ((Text)v).json;
		if (v is bool) return (bool)v ? "true" : "false";
		IDictionary table = v as IDictionary;
		if (table != null)
		{
			var sb = new StringBuilder("{");
			foreach (DictionaryEntry entry in table)
				sb.Append(sb.Length > 1 ? "," : "").Append(Write(entry.Key.ToString())).Append(':').Append(Write(entry.Value));
			return sb.Append('}').ToString();
		}
		IEnumerable list = v as IEnumerable;
		if (list != null) return "[" + string.Join(",", list.Cast<object>().Select(Write)) + "]";
		if (v is System.Enum) return ((int)v).ToString();
		return System.Convert.ToString(v, CultureInfo.InvariantCulture);
	}
}
