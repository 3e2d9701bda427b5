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

    // Parses JSON text; null when the text is not valid JSON (or repeats a key in an object).
    public static JSONObject Create(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return null;
        }
        try
        {
            // Duplicate keys are rejected here; JsonObject would otherwise fail later, on lookup.
            JsonDocumentOptions options = new JsonDocumentOptions { AllowDuplicateProperties = false };
            JsonNode parsed = JsonNode.Parse(text, null, options);
            return new JSONObject(parsed);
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
            if (obj == null || key == null || !obj.TryGetPropertyValue(key, out child))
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
            if (value != null && value.GetValueKind() == JsonValueKind.String && value.TryGetValue<string>(out s))
            {
                return s;
            }
            return null;
        }
    }

    // The JSON text of this node.
    public override string ToString()
    {
        return node == null ? "null" : node.ToJsonString();
    }
}
