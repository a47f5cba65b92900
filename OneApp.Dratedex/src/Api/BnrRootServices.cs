namespace OneApp.Dratedex.Api;

/// <summary>
/// The service names a product lists at its root; Root matches each listed service by name.
/// </summary>
public enum BnrRootServices
{
    RalvinexContent,
    RalvinexDevice,
    RalvinexHome,
    RalvinexZone,
    RalvinexSecurity,
    RalvinexOneWay,
    RalvinexInput,
    Ping
}
