namespace OneApp.Core.Enums.ProductControl;

/// <summary>
/// Whether a product is reachable through the cloud (IoT).
/// </summary>
public enum IotStatus
{
    None,
    Online,
    Offline
}
