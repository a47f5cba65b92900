namespace OneApp.PageModels.Features.Products.Settings;

/// <summary>
/// Caller identifiers handed to the app loader together with a loading state.
/// </summary>
public static class LoadingTexts
{
    public const string PleaseHoldOn = "PleaseHoldOn";
}
