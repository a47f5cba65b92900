namespace OneApp.Pages;

/// <summary>
/// Names of pages that hand themselves to the app loader as caller identifiers.
/// </summary>
public static class PageNames
{
    public const string MozartScanning = nameof(MozartScanning);
}
