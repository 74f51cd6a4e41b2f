// Stand-in for the JSONObject asset that Database reads responses with: a small parser that hands
// the parsing on to System.Text.Json.
using System.Linq;
using System.Text.Json;

public class JSONObject
{
    private readonly JsonElement _element;

    public JSONObject(string json)
    {
        _element = JsonDocument.Parse(json).RootElement;
    }

    private JSONObject(JsonElement element)
    {
        _element = element;
    }

    /// <summary>
    /// The fields of an object; anything else has none.
    /// </summary>
    public int Count
    {
        get { return _element.ValueKind == JsonValueKind.Object ? _element.EnumerateObject().Count() : 0; }
    }

    public double n
    {
        get { return _element.GetDouble(); }
    }

    public string str
    {
        get { return _element.GetString(); }
    }

    public JSONObject this[string name]
    {
        get { return GetField(name); }
    }

    /// <summary>
    /// Null where the field is absent; a field that is JSON null gives an object with no fields.
    /// </summary>
    public JSONObject GetField(string name)
    {
        JsonElement field;
        return _element.ValueKind == JsonValueKind.Object && _element.TryGetProperty(name, out field) ? new JSONObject(field) : null;
    }
}
