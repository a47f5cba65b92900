namespace OneApp.Core.Models.Product.Powerlink;

/// <summary>
/// A type of speaker that can be linked to a product by Power Link, as the cloud lists it. Two
/// entries are the same type when their cloud ids match.
/// </summary>
public class PowerLinkSpeakerType : IEquatable<PowerLinkSpeakerType>
{
    public Guid CloudId { get; set; }

    public string Name { get; set; } = string.Empty;

    public string? MozartTypeName { get; set; }

    public string? AssetPackageName { get; set; }

    public int[]? TypeNumbers { get; set; }

    public bool Equals(PowerLinkSpeakerType? other) => other is not null && CloudId.Equals(other.CloudId);

    public override bool Equals(object? obj) => Equals(obj as PowerLinkSpeakerType);

    public override int GetHashCode() => CloudId.GetHashCode();

    public override string ToString() => $"{Name} ({CloudId:N})";
}
