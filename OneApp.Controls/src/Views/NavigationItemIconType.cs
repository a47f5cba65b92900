namespace OneApp.Controls.Views;

/// <summary>
/// Defines the Icon used in <see cref="NavigationItemLabel"/>
/// </summary>
public enum NavigationItemIconType
{
    /// <summary>
    /// None
    /// </summary>
    None,

    /// <summary>
    /// The Chevron Image is used in <see cref="NavigationItemLabel"/>
    /// </summary>
    Chevron,

    /// <summary>
    /// The Leave App Image is used in <see cref="NavigationItemLabel"/>
    /// </summary>
    LeaveApp,
}
