/*
 * A notification as first read from JSON: id, type name, and the data object kept as raw JSON text
 * for later typed parsing.
 */
using System;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Converters;

namespace OneApp.Dratedex.Api.Notification
{
    public class RawNotification
    {
        public long? Id { get; set; }

        [JsonPropertyName("type")]
        public string? Type { get; set; }

        [JsonPropertyName("data")]
        [JsonConverter(typeof(AsRawStringConverter))]
        public string? DataString { get; set; }

        /// <summary>
        /// Defaults to local time at construction when nothing else is assigned.
        /// </summary>
        public DateTime Timestamp { get; set; } = DateTime.Now;

        public override string ToString()
        {
            return $"Id: {Id} | Type: {Type} | Timestamp: {Timestamp}";
        }
    }
}
