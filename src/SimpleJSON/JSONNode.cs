/*
 * A node of parsed JSON text. Parse reads the text with System.Text.Json and throws on malformed
 * input. Only Parse is called (through JSON.Parse), so a node holds the parsed element and no more.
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
    }
}
