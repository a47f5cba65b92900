/*
 * Lets a string property hold either a JSON string or any other JSON value, which is kept as its
 * raw text.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

// ReSharper disable after CheckNamespace
namespace OneApp.Dratedex.Converters
{
	public class AsRawStringConverter : JsonConverter<string>
	{
		public override string Read(ref Utf8JsonReader reader, System.Type typeToConvert, JsonSerializerOptions options)
		{
			// For example, "abc" reads as abc, while {"a":1} reads as the text {"a":1}.
			if (reader.TokenType == JsonTokenType.String)
			{
				return reader.GetString();
			}

			using (var doc = JsonDocument.ParseValue(ref reader))
			{
				var root = doc.RootElement;
				return root.GetRawText();
			}
		}

		public override void Write(Utf8JsonWriter writer, string value, JsonSerializerOptions options)
		{
			// The string is emitted as raw JSON without escaping; null writes nothing.
			if (value != null)
				writer.WriteRawValue(value);
		}
    }
}
