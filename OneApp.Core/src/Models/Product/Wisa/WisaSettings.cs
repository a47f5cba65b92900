namespace OneApp.Core.Models.Product.Wisa;

/// <summary>
/// Wisa settings model.
/// </summary>
public class WisaSettings(bool autoSelectSource, bool disabled)
{
    /// <summary>
    /// AutoSelectSource.
    /// </summary>
    public bool AutoSelectSource { get; } = autoSelectSource;

    /// <summary>
    /// Disabled.
    /// </summary>
    public bool Disabled { get; } = disabled;
}
