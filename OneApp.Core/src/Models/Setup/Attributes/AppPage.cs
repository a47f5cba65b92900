namespace OneApp.Core.Models.Setup.Attributes;

/// <summary>
/// The pages of the app a setup step names in its GoToAppPage attribute.
/// </summary>
public enum AppPage
{
    InstallTvApp,
    RestartTv,
    ProductComplete
}
