// Stands in for the JSONObject library (a JSON tree): parsed with System.Text.Json; fields by key, HasField, IsNumber and the number n.
using System.Collections.Generic;
using System.Text.Json;

public class JSONObject
{
    public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

    readonly Dictionary<string, JSONObject> m_Fields = new Dictionary<string, JSONObject>();
    readonly List<JSONObject> m_List = new List<JSONObject>();

    public Type type { get; private set; }
    public float n { get; private set; }
    public string str { get; private set; }
    public bool b { get; private set; }

    /// <summary>Parses the JSON text; text that is not JSON gives a NULL node.</summary>
    public JSONObject(string json)
    {
        try
        {
            using (JsonDocument doc = JsonDocument.Parse(json ?? ""))
            {
                Fill(doc.RootElement);
            }
        }
        catch (JsonException)
        {
            type = Type.NULL;
        }
    }

    JSONObject(JsonElement e)
    {
        Fill(e);
    }

    void Fill(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object:
                type = Type.OBJECT;
                foreach (JsonProperty p in e.EnumerateObject()) m_Fields[p.Name] = new JSONObject(p.Value);
                break;
            case JsonValueKind.Array:
                type = Type.ARRAY;
                foreach (JsonElement item in e.EnumerateArray()) m_List.Add(new JSONObject(item));
                break;
            case JsonValueKind.Number:
                type = Type.NUMBER;
                n = (float)e.GetDouble();
                break;
            case JsonValueKind.String:
                type = Type.STRING;
                str = e.GetString();
                break;
            case JsonValueKind.True:
            case JsonValueKind.False:
                type = Type.BOOL;
                b = e.GetBoolean();
                break;
            default:
                type = Type.NULL;
                break;
        }
    }

    public bool IsNumber { get { return type == Type.NUMBER; } }

    /// <summary>The field's node, or null when this is not an object or has no such field.</summary>
    public JSONObject this[string key]
    {
        get
        {
            JSONObject o;
            return key != null && m_Fields.TryGetValue(key, out o) ? o : null;
        }
    }

    public bool HasField(string key)
    {
        return key != null && m_Fields.ContainsKey(key);
    }
}
