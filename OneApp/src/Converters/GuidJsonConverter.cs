using System.Text.Json;
using System.Text.Json.Serialization;

namespace OneApp.Converters;

/// <summary>
/// Reads a Guid stored as text in any of its usual forms (with or without dashes or braces); an
/// empty or unreadable text reads as Guid.Empty instead of failing the whole stored object.
/// Writes the dashed form.
/// </summary>
public class GuidJsonConverter : JsonConverter<Guid>
{
    public override Guid Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        if (reader.TokenType != JsonTokenType.String)
        {
            reader.Skip();
            return Guid.Empty;
        }

        return Guid.TryParse(reader.GetString(), out Guid value) ? value : Guid.Empty;
    }

    public override void Write(Utf8JsonWriter writer, Guid value, JsonSerializerOptions options)
    {
        writer.WriteStringValue(value.ToString("D"));
    }
}
