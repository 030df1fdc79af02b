/*
 * A node of parsed JSON text. Parse reads the text with System.Text.Json and throws on malformed
 * input; a node reads its members by key, its items by index, and its own value as a string.
 */
using System.Text.Json;

namespace SimpleJSON
{
    public class JSONNode
    {
        private readonly JsonElement _element;

        private JSONNode(JsonElement element)
        {
            _element = element;
        }

        public static JSONNode Parse(string aJSON)
        {
            using (JsonDocument document = JsonDocument.Parse(aJSON))
            {
                return new JSONNode(document.RootElement.Clone());
            }
        }

        // A missing key, or a node that is not an object, gives null.
        public JSONNode this[string aKey]
        {
            get
            {
                JsonElement member;
                if (_element.ValueKind == JsonValueKind.Object && _element.TryGetProperty(aKey, out member))
                {
                    return new JSONNode(member);
                }
                return null;
            }
        }

        // An index out of range, or a node that is not an array, gives null.
        public JSONNode this[int aIndex]
        {
            get
            {
                if (_element.ValueKind == JsonValueKind.Array && aIndex >= 0 && aIndex < _element.GetArrayLength())
                {
                    return new JSONNode(_element[aIndex]);
                }
                return null;
            }
        }

        // A string gives its text, a number or literal its JSON text, an object or array "".
        public string Value
        {
            get
            {
                switch (_element.ValueKind)
                {
                    case JsonValueKind.String: return _element.GetString();
                    case JsonValueKind.Object:
                    case JsonValueKind.Array: return string.Empty;
                    default: return _element.GetRawText();
                }
            }
        }
    }
}
