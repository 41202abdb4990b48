// Stand-in for the MiniJSON script: jsonDecode hands the text to System.Text.Json and returns objects as
// Hashtable, arrays as ArrayList, numbers as double, and strings, bools and null as such.
using System.Collections;
using System.Text.Json;

public static class MiniJSON
{
    public static object jsonDecode(string json)
    {
        using (JsonDocument doc = JsonDocument.Parse(json)) return Convert(doc.RootElement);
    }

    static object Convert(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object:
                Hashtable table = new Hashtable();
                foreach (JsonProperty p in e.EnumerateObject()) table[p.Name] = Convert(p.Value);
                return table;
            case JsonValueKind.Array:
                ArrayList list = new ArrayList();
                foreach (JsonElement item in e.EnumerateArray()) list.Add(Convert(item));
                return list;
            case JsonValueKind.Number: return e.GetDouble();
            case JsonValueKind.String: return e.GetString();
            case JsonValueKind.True: return true;
            case JsonValueKind.False: return false;
            default: return null;
        }
    }
}
