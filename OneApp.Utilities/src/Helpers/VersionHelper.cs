namespace OneApp.Utilities.Helpers;

/// <summary>
/// Formats and parses software versions.
/// </summary>
public static class VersionHelper
{
    /// <summary>
    /// The version with at most fieldCount parts, fewer when the version has fewer.
    /// </summary>
    public static string ConvertVersionToString(this Version version, int fieldCount = 3)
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

    /// <summary>
    /// A version is valid when it is not all zeros (a product that reports 0.0.0 has no version).
    /// </summary>
    public static bool IsVersionValid(Version version)
    {
        return version.Major > 0 || version.Minor > 0 || version.Build > 0 || version.Revision > 0;
    }

    /// <summary>
    /// The version as major.minor.build, a missing build read as 0 and the revision dropped, so
    /// versions given with two, three or four parts compare alike.
    /// </summary>
    public static Version Normalise(Version version)
    {
        return new Version(version.Major, version.Minor, Math.Max(version.Build, 0));
    }

    /// <summary>
    /// Whether the OS version text is 26.1 or later. Text that is not a version is not.
    /// </summary>
    public static bool IsAtLeast261(string? osVersionText)
    {
        var version = ToVersion(osVersionText);
        if (version is null && int.TryParse(osVersionText?.Trim(), out var major))
        {
            version = new Version(major, 0);
        }

        return version is not null && version >= new Version(26, 1);
    }
}
