/*
 * Holds asset metadata read from JSON: package names, video links, a color mapping and color ids.
 * Setting the raw videoLinks dictionary at once rebuilds VideoLinks keyed by VideoType, dropping
 * keys that do not parse and logging them in a single warning. ColorMetadata is a small id and hex
 * pair built from a nullable key-value pair.
 */
using OneApp.Core.Interfaces.Managers.AppContent;
using OneApp.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace OneApp.Core.Models.Content.Color
{
    public class AssetMetadata
    {
        /// <summary>
        /// Static, so every instance writes its warnings through one logger.
        /// </summary>
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("AssetMetadata");

        [JsonPropertyName("packages")]
        public string[] Packages { get; set ;}

        private Dictionary<string, string> _jsonVideoLinks;

        [JsonPropertyName("videoLinks")]
        public Dictionary<string, string> JsonVideoLinks
        {
            get => _jsonVideoLinks;
            set
            {
                // The raw dictionary must be stored first, because GetValidVideoLinks reads it
                // back through JsonVideoLinks.
                _jsonVideoLinks = value;
                VideoLinks = GetValidVideoLinks();
            }
        }

        /// <summary>
        /// Null until JsonVideoLinks is set, and null again whenever JsonVideoLinks is set to null.
        /// </summary>
        public Dictionary<VideoType, string> VideoLinks { get; private set; }

        private Dictionary<VideoType, string> GetValidVideoLinks()
        {
            if (JsonVideoLinks == null)
            {
                return null;
            }

            var missingEnums = new List<string>();
            var validTuples = new List<(VideoType, string)>();

            foreach (var kvp in JsonVideoLinks)
            {                
                try
                {
                    // A key that makes ParseEnum throw ArgumentException is recorded and skipped,
                    // so one unknown key does not discard the other links.
                    var parsedEnum = EnumHelper.ParseEnum<VideoType>(kvp.Key);
                    validTuples.Add((parsedEnum, kvp.Value));
                }
                catch (ArgumentException)
                {
                    missingEnums.Add(kvp.Key);
                }
            }

            if (missingEnums.Any())
            {
                _logger.Warn("Missing video enums: " + string.Join(",", missingEnums));
            }

            // If two raw keys parse to the same VideoType, ToDictionary throws ArgumentException.
            return validTuples.ToDictionary(t => t.Item1, t => t.Item2);
        }

        [JsonPropertyName("colorMapping")]
        public Dictionary<string, string> ColorMapping { get; set; } = new Dictionary<string, string>();

        [JsonPropertyName("colorID")]
        public Dictionary<string, string> ColorID { get; set; } = new Dictionary<string, string>();
    }

    public struct ColorMetadata
    {
        public ColorMetadata(string id, string hex)
        {
            Id = id;
            Hex = hex;
        }

        public string Id { get; }

        public string Hex { get; }

        /// <summary>
        /// Returns null when the pair itself is null or when its key or value is null; otherwise
        /// copies both into a new ColorMetadata.
        /// </summary>
        public static ColorMetadata? FromKeyValuePair(KeyValuePair<string, string>? idHexPair)
        {
            if (idHexPair?.Key is string id && idHexPair?.Value is string hex)
            {
                return new ColorMetadata(id, hex);
            }
            return null;
        }
    }
}
