using System;

namespace OneApp.Core.Models.Product.Powerlink;

/// <summary>
/// A wired loudspeaker model. Two entries are the same model when their cloud ids match.
/// </summary>
public class PowerLinkSpeakerType : IEquatable<PowerLinkSpeakerType>
{
    public Guid CloudId { get; set; }
    public string? Name { get; set; }
    public string? MozartTypeName { get; set; }
    public string? AssetPackageName { get; set; }
    public int[]? TypeNumbers { get; set; }

    public bool Equals(PowerLinkSpeakerType? other) => other != null && CloudId.Equals(other.CloudId);

    public override bool Equals(object? obj) => Equals(obj as PowerLinkSpeakerType);

    public override int GetHashCode() => CloudId.GetHashCode();
}
