// Stand-in for the NewJSON decoder shipped with the ad SDK sample: JSON text to Hashtable / ArrayList / string / long / double / bool / null (null for text that is not JSON).
using System.Collections;
using System.Text.Json;

public class NewJSON {
	public static object JsonDecode(string json) {
		if (json == null) return null;
		try {
			using (JsonDocument doc = JsonDocument.Parse(json)) return Convert(doc.RootElement);
		} catch (JsonException) {
			return null;
		}
	}

	static object Convert(JsonElement e) {
		switch (e.ValueKind) {
		case JsonValueKind.Object:
			Hashtable table = new Hashtable();
			foreach (JsonProperty p in e.EnumerateObject()) table[p.Name] = Convert(p.Value);
			return table;
		case JsonValueKind.Array:
			ArrayList list = new ArrayList();
			foreach (JsonElement item in e.EnumerateArray()) list.Add(Convert(item));
			return list;
		case JsonValueKind.String: return e.GetString();
		case JsonValueKind.Number: long l; return e.TryGetInt64(out l) ? (object)l : e.GetDouble();
		case JsonValueKind.True: return true;
		case JsonValueKind.False: return false;
		default: return null;
		}
	}
}
