/*
 * Model for one release read from JSON keys id, isPublic, name and typeNumbers. It plugs into
 * Updatable, where identity rests on Id alone and a server copy overwrites every field.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace OneApp.Core.Models.Product;

public class ReleaseInformation : Updatable<ReleaseInformation>
{
    [JsonPropertyName("id")]
    public string? Id { get; set; }

    [JsonPropertyName("isPublic")]
    public bool IsPublic { get; set; }

    [JsonPropertyName("name")]
    public string? Name { get; set; }

    [JsonPropertyName("typeNumbers")]
    public List<int>? TypeNumbers { get; set; }
    
    /// <summary>
    /// Two releases are equal when their Id values match, even if other fields differ. The hash
    /// uses only Id to stay consistent with this.
    /// </summary>
    public override bool Equals(ReleaseInformation other) =>
        Equals(other, o => Equals(Id, o.Id));

    public override int GetHashCode() =>
        GetHashCode(Id);

    /// <summary>
    /// Takes all four values from the server copy. TypeNumbers ends up referring to the server
    /// object's list.
    /// </summary>
    protected override void Merge(ReleaseInformation fromServer)
    {
        Id = fromServer.Id;
        IsPublic = fromServer.IsPublic;
        Name = fromServer.Name;
        TypeNumbers = fromServer.TypeNumbers;
    }
}
