// Stand-in for the SimpleJSON script: JSON.Parse hands the text to System.Text.Json. A missing key
// gives an empty node whose AsInt and AsFloat are 0; strings that hold numbers read as those numbers.
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string json) { return new JSONNode(JsonDocument.Parse(json).RootElement); }
    }

    public class JSONNode
    {
        readonly JsonElement value;

        public JSONNode(JsonElement value) { this.value = value; }

        public JSONNode this[string key]
        {
            get
            {
                JsonElement child;
                return value.ValueKind == JsonValueKind.Object && value.TryGetProperty(key, out child) ? new JSONNode(child) : new JSONNode(default(JsonElement));
            }
        }

        public int AsInt { get { return (int)AsDouble; } }

        public float AsFloat { get { return (float)AsDouble; } }

        double AsDouble
        {
            get
            {
                double d;
                if (value.ValueKind == JsonValueKind.Number) return value.GetDouble();
                if (value.ValueKind == JsonValueKind.String && double.TryParse(value.GetString(), NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return d;
                return 0;
            }
        }
    }
}
