using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DesktopCardService
{
    /// <summary>
    /// The few JSON look-ups the protocol makes. Text that is not JSON, or not of the expected
    /// kind (an array, an object), throws; the callers catch it.
    /// </summary>
    internal static class JSONlib
    {
        /// <summary>The elements of a JSON array, each as its JSON text.</summary>
        public static string[] getJsonStringTable(string json)
        {
            return ((JArray)Parse(json)).Select(t => t.ToString(Formatting.None)).ToArray();
        }

        /// <summary>True and the member's string, or false and null when there is no such string member.</summary>
        public static bool getJsonStringValue(string json, string name, out string value)
        {
            JToken token = ((JObject)Parse(json))[name];
            value = token != null && token.Type == JTokenType.String ? (string)token : null;
            return value != null;
        }

        /// <summary>True and the member's value, or false when there is no such boolean member.</summary>
        public static bool getJsonBoolValue(string json, string name, out bool value)
        {
            JToken token = ((JObject)Parse(json))[name];
            bool found = token != null && token.Type == JTokenType.Boolean;
            value = found && (bool)token;
            return found;
        }

        // Strings stay strings (no date parsing), and text after the value is an error.
        static JToken Parse(string json)
        {
            using (var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
            {
                JToken token = JToken.ReadFrom(reader);
                if (reader.Read())
                {
                    throw new JsonReaderException("additional text after the JSON value");
                }
                return token;
            }
        }
    }
}
