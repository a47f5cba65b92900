using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;

namespace OneApp.Core.Models.Http;

/// <summary>
/// Reads a date and time given as text with an offset, as music services send it (for example
/// "2021-03-04T12:34:56.000+0000"), as UTC; writes it in the round-trip form.
/// </summary>
public class DateTimeConverter : JsonConverter<DateTime>
{
    private static readonly Regex _offsetWithoutColon = new(@"([+-]\d{2})(\d{2})$", RegexOptions.Compiled);

    public override DateTime Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        string? text = reader.GetString();
        if (string.IsNullOrWhiteSpace(text))
        {
            return default;
        }

        text = _offsetWithoutColon.Replace(text.Trim(), "$1:$2");
        return DateTimeOffset.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal).UtcDateTime;
    }

    public override void Write(Utf8JsonWriter writer, DateTime value, JsonSerializerOptions options)
    {
        writer.WriteStringValue(value.ToUniversalTime().ToString("o", CultureInfo.InvariantCulture));
    }
}
