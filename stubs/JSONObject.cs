// Stand-in for the JSONObject package: a parsed JSON value (array items, object fields, string, number), read
// with System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

public class JSONObject
{
    /// <summary>The items of an array, in order; empty for anything else.</summary>
    public List<JSONObject> list = new List<JSONObject>();
    /// <summary>The text of a string value; null for anything else.</summary>
    public string str;
    /// <summary>The value of a number; 0 for anything else.</summary>
    public float n;
    readonly Dictionary<string, JSONObject> fields = new Dictionary<string, JSONObject>();

    public JSONObject(string json)
    {
        using (JsonDocument doc = JsonDocument.Parse(json.TrimStart('\uFEFF'), new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }))
        {
            Read(doc.RootElement);
        }
    }

    JSONObject(JsonElement e)
    {
        Read(e);
    }

    void Read(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Array:
                foreach (JsonElement item in e.EnumerateArray()) list.Add(new JSONObject(item));
                break;
            case JsonValueKind.Object:
                foreach (JsonProperty p in e.EnumerateObject()) fields[p.Name] = new JSONObject(p.Value);
                break;
            case JsonValueKind.String:
                str = e.GetString();
                break;
            case JsonValueKind.Number:
                n = e.GetSingle();
                break;
        }
    }

    /// <summary>The same number as n.</summary>
    public float f => n;

    /// <summary>An object's field by name; null when there is no such field.</summary>
    public JSONObject this[string key] => fields.TryGetValue(key, out JSONObject v) ? v : null;
}
