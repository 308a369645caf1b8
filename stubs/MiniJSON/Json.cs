// Stand-in for MiniJSON (Json): real JSON in MiniJSON's shapes, read and written by System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace MiniJSON
{
    public static class Json
    {
        private static readonly JsonWriterOptions Options = new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        // Objects become Dictionary<string, object>, arrays List<object>, numbers long or double.
        public static object Deserialize(string json)
        {
            if (json == null)
            {
                return null;
            }

            try
            {
                using (JsonDocument document = JsonDocument.Parse(json))
                {
                    return ToObject(document.RootElement);
                }
            }
            catch (JsonException)
            {
                return null;
            }
        }

        // Dictionary keys and values of other types (enums, dates) are written as their ToString().
        public static string Serialize(object obj)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, Options))
                {
                    Write(writer, obj);
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        private static object ToObject(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    Dictionary<string, object> table = new Dictionary<string, object>();
                    foreach (JsonProperty property in element.EnumerateObject())
                    {
                        table[property.Name] = ToObject(property.Value);
                    }
                    return table;
                case JsonValueKind.Array:
                    List<object> array = new List<object>();
                    foreach (JsonElement item in element.EnumerateArray())
                    {
                        array.Add(ToObject(item));
                    }
                    return array;
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    long integer;
                    if (element.TryGetInt64(out integer))
                    {
                        return integer;
                    }
                    return element.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }

        private static void Write(Utf8JsonWriter writer, object value)
        {
            string text = value as string;
            IList list = value as IList;
            IDictionary table = value as IDictionary;

            if (value == null)
            {
                writer.WriteNullValue();
            }
            else if (text != null)
            {
                writer.WriteStringValue(text);
            }
            else if (value is bool)
            {
                writer.WriteBooleanValue((bool)value);
            }
            else if (list != null)
            {
                writer.WriteStartArray();
                foreach (object item in list)
                {
                    Write(writer, item);
                }
                writer.WriteEndArray();
            }
            else if (table != null)
            {
                writer.WriteStartObject();
                foreach (DictionaryEntry entry in table)
                {
                    writer.WritePropertyName(entry.Key.ToString());
                    Write(writer, entry.Value);
                }
                writer.WriteEndObject();
            }
            else if (value is ulong)
            {
                writer.WriteNumberValue((ulong)value);
            }
            else if (value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint || value is long)
            {
                writer.WriteNumberValue(Convert.ToInt64(value));
            }
            else if (value is float || value is double || value is decimal)
            {
                WriteReal(writer, value);
            }
            else
            {
                writer.WriteStringValue(value.ToString());
            }
        }

        private static void WriteReal(Utf8JsonWriter writer, object value)
        {
            double number = Convert.ToDouble(value);
            if (double.IsNaN(number) || double.IsInfinity(number))
            {
                // JSON has no such numbers; the text still reads back through Convert.ToDouble.
                writer.WriteStringValue(number.ToString(CultureInfo.InvariantCulture));
            }
            else if (value is float)
            {
                writer.WriteNumberValue((float)value);
            }
            else
            {
                writer.WriteNumberValue(number);
            }
        }
    }
}
