/*
 * Reads a JSON array of two-element pairs, each an id followed by a source object, into a
 * SourcesList of BnrSource. Each object is deserialized with the caller's options and then
 * combined with its id through BnrSource.From. Malformed entries are skipped or end the loop, but
 * the list is always returned. Writing is not supported.
 */
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Zone.Resources.Source;
using OneApp.Logging;

namespace OneApp.Dratedex.Converters;

internal class SourcesListJsonConverter : JsonConverter<SourcesList<BnrSource>>
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SourcesListJsonConverter));

    public override void Write(Utf8JsonWriter writer, SourcesList<BnrSource> value, JsonSerializerOptions options)
    {
        throw new NotSupportedException();
    }

    public override SourcesList<BnrSource>? Read(
        ref Utf8JsonReader reader,
        Type typeToConvert,
        JsonSerializerOptions options)
    {
        // A JSON null gives a null node, which produces an empty list.
        var node = JsonNode.Parse(ref reader);
        var sourcesList = new SourcesList<BnrSource>();

        sourcesList.Sources = new List<BnrSource>();
        // The outer catch keeps sources added before the failure. For example, [["a",{…}],5] keeps
        // the first source, then 5.AsArray() throws and ends the loop.
        try
        {
            if (node != null)
            {
                foreach (var jsonNode in node.AsArray())
                {
                    var source = jsonNode?.AsArray();
                    // Entries that are null or hold other than two elements, such as ["a"], are
                    // skipped silently.
                    if (source?.Count() == 2)
                    {
                        // A null second element gives a null json and a skip. A non-object second
                        // element throws and goes to the outer catch.
                        var sourceObject = source[1]?.AsObject();

                        var json = sourceObject?.ToJsonString();
                        if (json == null)
                        {
                            continue;
                        }

                        try
                        {
                            var sourceBnr = JsonSerializer.Deserialize<BnrSource>(json, options);

                            // The id is the text of the first element, or null if that element is
                            // null. A non-value id throws outside JsonException and ends the loop
                            // through the outer catch.
                            var id = source[0]?.AsValue().ToString();
                            if (sourceBnr != null)
                            {
                                var newBnrSource = BnrSource.From(id, sourceBnr);
                                sourcesList.Sources.Add(newBnrSource);
                            }
                        }
                        catch (JsonException ex)
                        {
                            // Only deserialization errors land here. The entry is logged and
                            // skipped, and the loop goes on.
                            _logger.Warn(ex, $"Failed deserialize json: {json}");
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            _logger.Warn(ex, "Some node was not set");
        }

        return sourcesList;
    }

    public override bool CanConvert(Type objectType)
    {
        return objectType == typeof(SourcesList<BnrSource>);
    }
}
