// Stand-in for the JSONObject library: a read-only JSON node built on System.Text.Json.
using System.Text.Json;
using System.Text.Json.Nodes;

public class JSONObject
{
    // null for a JSON null value.
    private JsonNode node;

    private JSONObject(JsonNode node)
    {
        this.node = node;
    }

    // Parses JSON text; null when the text is not valid JSON.
    public static JSONObject Create(string text)
    {
        try
        {
            return new JSONObject(JsonNode.Parse(text));
        }
        catch (JsonException)
        {
            return null;
        }
    }

    // The child under a key; null for a missing key or when this node is not an object.
    public JSONObject this[string key]
    {
        get
        {
            JsonObject obj = node as JsonObject;
            JsonNode child;
            if (obj == null || !obj.TryGetPropertyValue(key, out child))
            {
                return null;
            }
            return new JSONObject(child);
        }
    }

    // The value of a string node, else null.
    public string str
    {
        get
        {
            JsonValue value = node as JsonValue;
            string s;
            return value != null && value.TryGetValue<string>(out s) ? s : null;
        }
    }

    // The JSON text of this node.
    public override string ToString()
    {
        return node == null ? "null" : node.ToJsonString();
    }
}
