/*
 * Serializes objects to JSON and back with one shared set of options. Property names are matched
 * regardless of case and written in camelCase, null properties are left out when writing, and
 * enums are written as camelCase strings. Because integer enum values are not allowed, they are
 * rejected on reading.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Converters;
using OneApp.Logging;

namespace OneApp.Dratedex;

public class BnrJsonParser
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger($"{nameof(BnrJsonParser)}");
    public static readonly JsonSerializerOptions Options = new()
    {
        // Register custom converters
        Converters =
        {
            new CommandJsonConverter(),
            new JsonStringEnumConverter(JsonNamingPolicy.CamelCase, false),
            new StationJsonConverter(),
            new TrackItemJsonConverter(),
            new ArtistListJsonConverter()
        },
        PropertyNameCaseInsensitive = true,
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
    };

    public static string SerializeObject(object obj) => JsonSerializer.Serialize(obj, Options);

    public static T DeserializeObject<T>(string jsonString)
    {
        // Null or empty input returns default(T), which is null for reference types, instead of
        // throwing.
        if (string.IsNullOrEmpty(jsonString))
        {
            return default;
        }

        try
        {
            return JsonSerializer.Deserialize<T>(jsonString, Options);
        }
        catch (JsonException ex)
        {
            // The whole input text is logged with the error, and the exception is then rethrown
            // unchanged.
            _logger.Error(ex, $"JSON deserialization error {jsonString}");
            throw;
        }
    }
}
