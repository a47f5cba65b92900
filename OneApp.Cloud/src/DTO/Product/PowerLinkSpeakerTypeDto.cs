/*
 * Speaker type read from JSON, with identity taken from Id alone.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace OneApp.Cloud.DTO.Product;

internal class PowerLinkSpeakerTypeDto : IEquatable<PowerLinkSpeakerTypeDto>
{
    /// <summary>
    /// Non-null defaults mean that fields absent from the JSON stay empty instead of null.
    /// </summary>
    public PowerLinkSpeakerTypeDto()
    {
        Id = Guid.Empty;
        Name = string.Empty;
        AssetPackageName = string.Empty;
        TypeNumbers = new List<int>();
    }

    [JsonPropertyName("id")]
    public Guid Id { get; set; }

    [JsonPropertyName("name")]
    public string Name { get; set; }

    [JsonPropertyName("assetPackageName")]
    public string AssetPackageName { get; set; }

    [JsonPropertyName("typeNumbers")]
    public List<int> TypeNumbers { get; set; }

    /// <summary>
    /// Two instances with the same Id but different Name or TypeNumbers count as equal, and a null
    /// argument gives false.
    /// </summary>
    public bool Equals(PowerLinkSpeakerTypeDto other)
    {
        if (other != null)
        {
            return Id.Equals(other.Id);
        }

        return false;
    }

    public override string ToString()
    {
        // The N format gives 32 hex digits with no hyphens.
        return Id.ToString("N");
    }
}
