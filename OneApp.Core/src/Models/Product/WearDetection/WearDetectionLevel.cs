namespace OneApp.Core.Models.Product.WearDetection;

/// <summary>
/// Wear detection levels define how fast or how sensitive the wear detection should react when headset is worn.
/// </summary>
public enum WearDetectionLevel
{
    /// <summary>
    /// Off is zero, so an unset level turns wear detection off.
    /// </summary>
    Off,
    Low,
    Normal,
    High,
    AlwaysOn,
    DEFAULT,
    Sensitive = High,
    OFF = Off
}
