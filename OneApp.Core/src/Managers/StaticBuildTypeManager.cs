/*
 * Fixes the build type at one compiled-in value, and derives from it the flags that gate behaviour
 * per build and the CDN host to use.
 */
using OneApp.Core.Models.Common;

namespace OneApp.Core.Managers;

public static class StaticBuildTypeManager
{
    public static BuildTypes CurrentBuildType { get; } = BuildTypes.LiveInChina;
    /// <summary>
    /// Static property initializers run in textual order, so CurrentBuildType must stay declared
    /// above these flags. The flags below read IsInternal the same way.
    /// </summary>
    public static bool        IsInternal        { get; } = new[]
    {
        BuildTypes.Nightly,
        BuildTypes.Feature,
        BuildTypes.Preview,
        BuildTypes.Weekly,
    }.Contains(CurrentBuildType);

    public static bool IsInternalOrDebug  { get; } = IsInternal || CurrentBuildType == BuildTypes.Debug;
    public static bool IsInternalOrLive   { get; } = IsInternal || CurrentBuildType == BuildTypes.Live;
    public static bool IsNightlyOrDebug   { get; } = CurrentBuildType is BuildTypes.Nightly or BuildTypes.Debug;
    public static bool IsLiveInChina  { get; } = CurrentBuildType == BuildTypes.LiveInChina;
    public static bool IsLiveAnyWhere { get; } = CurrentBuildType is BuildTypes.Live or BuildTypes.LiveInChina;

    public static string CdnEndpoint()
    {
        if (!IsLiveInChina)
        {
            return "https://cdn-cloud.vendor.example";
        }

        return "https://cdn.cn-vendor.example";
    }
}
