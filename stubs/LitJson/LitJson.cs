// Small replacement for LitJson, which no registry here serves: only the members that the SdkCenter
// scripts call, handing the work to System.Text.Json.
using System.Text.Json;

namespace LitJson
{
    public static class JsonMapper
    {
        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj);
        }

        public static JsonData ToObject(string json)
        {
            return new JsonData(JsonDocument.Parse(json).RootElement);
        }
    }

    public class JsonData
    {
        private JsonElement _element;

        public JsonData(JsonElement element)
        {
            _element = element;
        }

        public JsonData this[string key]
        {
            get { return new JsonData(_element.GetProperty(key)); }
        }

        public static explicit operator string(JsonData data)
        {
            return data._element.GetString();
        }

        public override string ToString()
        {
            if (_element.ValueKind == JsonValueKind.String)
            {
                return _element.GetString();
            }

            return _element.GetRawText();
        }
    }
}
