namespace OneApp.Application.Models.ProductSetup;

/// <summary>
/// Selects which setup tasks are shown; Owner shows all of them and User shows only a subset.
/// </summary>
public enum SetupMode
{
    /// <summary>
    /// Shows all tasks including wifi credentials for access point (single access point mode)
    /// </summary>
    Owner,

    /// <summary>
    /// Shows only tasks that are visible to the user (only when wifi credentials are known, connected to owner are already network, etc.)
    /// </summary>
    User,

    /// <summary>
    /// The owner's first setup of the product, the mode a setup runs in until its relationship is
    /// checked.
    /// </summary>
    InitialSetup = Owner
}
