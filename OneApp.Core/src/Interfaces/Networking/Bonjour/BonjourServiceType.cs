namespace OneApp.Core.Interfaces.Networking.Bonjour;

/// <summary>
/// A Bonjour service type searched for: the kind of product and its service name (e.g. "_zenith._tcp.").
/// </summary>
public sealed record BonjourServiceType(BonjourServiceTypeEnum Type, string ServiceType)
{
    public bool IsBelsaBex => Type == BonjourServiceTypeEnum.BelsaBex;

    public bool IsRalvinexSettings => Type == BonjourServiceTypeEnum.RalvinexSettings;

    public bool IsMozart => Type == BonjourServiceTypeEnum.Mozart;

    public bool IsZenith => Type == BonjourServiceTypeEnum.Zenith;

    public override string ToString() => ServiceType;
}
