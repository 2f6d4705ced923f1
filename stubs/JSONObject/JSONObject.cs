// Stands in for the JSONObject library (a JSON tree): parsed with System.Text.Json; fields by key, HasField, IsNumber and the number n.
using System.Collections.Generic;
using System.Text.Json;

public class JSONObject
{
    enum eType { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

    readonly Dictionary<string, JSONObject> m_Fields = new Dictionary<string, JSONObject>();

    eType m_Type;

    public float n { get; private set; }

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
            m_Type = eType.NULL;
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
                m_Type = eType.OBJECT;
                foreach (JsonProperty p in e.EnumerateObject()) m_Fields[p.Name] = new JSONObject(p.Value);
                break;
            case JsonValueKind.Array:
                m_Type = eType.ARRAY;
                break;
            case JsonValueKind.Number:
                m_Type = eType.NUMBER;
                n = (float)e.GetDouble();
                break;
            case JsonValueKind.String:
                m_Type = eType.STRING;
                break;
            case JsonValueKind.True:
            case JsonValueKind.False:
                m_Type = eType.BOOL;
                break;
            default:
                m_Type = eType.NULL;
                break;
        }
    }

    public bool IsNumber { get { return m_Type == eType.NUMBER; } }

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
