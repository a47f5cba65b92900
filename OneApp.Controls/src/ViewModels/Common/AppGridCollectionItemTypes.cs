namespace OneApp.Controls.ViewModels.Common;

/// <summary>
/// How a BindableGridLayout lays its items out: a plain grid or a strip of tabs.
/// </summary>
public enum AppGridCollectionItemTypes
{
    DefaultGrid,
    TabStrip
}
