namespace OneApp.Utilities.Helpers;

/// <summary>
/// Formats and parses software versions.
/// </summary>
public static class VersionHelper
{
    /// <summary>
    /// The version with at most fieldCount parts, fewer when the version has fewer.
    /// </summary>
    public static string ConvertVersionToString(Version version, int fieldCount = 3)
    {
        var defined = version.Revision >= 0 ? 4 : version.Build >= 0 ? 3 : 2;
        return version.ToString(Math.Clamp(fieldCount, 1, defined));
    }

    /// <summary>
    /// A product's version text shown with three parts; null when the text is not a version.
    /// </summary>
    public static string? ProductSoftwareVersion(string? versionText)
    {
        var version = ToVersion(versionText);
        return version is null ? null : ConvertVersionToString(version, 3);
    }

    public static Version? ToVersion(string? versionText)
    {
        return Version.TryParse(versionText?.Trim(), out var version) ? version : null;
    }
}
