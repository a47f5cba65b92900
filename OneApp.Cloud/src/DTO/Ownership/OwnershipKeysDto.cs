/*
 * Carries a string-to-string map that is read from or written to the JSON "keys" field.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace OneApp.Cloud.DTO.Ownership
{
    public class OwnershipKeysDto
    {
        [JsonPropertyName("keys")]
        public Dictionary<string, string> Keys { get; set; }
    }
}
