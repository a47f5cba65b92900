/*
 * Picks Tidal environment values from the build type. It provides the promotion playlist file
 * address, which an environment setting can override, and the client ID used for sign-in.
 */
using OneApp.Core.Managers;

namespace OneApp.Sources.Tidal.Constants;

public static class TidalConstants
{
    /// <summary>
    /// Production addresses. The internal ones below serve internal or debug builds, and within
    /// each pair a China build takes the China variant. The property reads them on every access.
    /// </summary>
    private const string _tidalPromotionPlaylistFileUriProd = "https://cdn-cloud.vendor.example/resource-files/76be8791a0c24ea8bb1ba498088300ec_tidal_playlists_promotion.json";
    private const string _chinaTidalPromotionPlaylistFileUriProd = "https://cdn.cn-vendor.example/resource-files/76be8791a0c24ea8bb1ba498088300ec_tidal_playlists_promotion.json";

    private const string _tidalPromotionPlaylistFileUriInt = "https://cdn-dev-cloud.vendor.example/resource-files/739303b368964db9998ac3dbdf07a49e_tidal_playlists_promotion.json";
    private const string _chinaTidalPromotionPlaylistFileUriInt = "https://cdn-dev-cloud.vendor.example/resource-files/739303b368964db9998ac3dbdf07a49e_tidal_playlists_promotion.json";

    private const string LiveTidalClientId = "YOUR_TIDAL_LIVE_CLIENT_ID";
    private const string IntegrationTidalClientId = "YOUR_TIDAL_INTEGRATION_CLIENT_ID";

    /// <summary>
    /// Set from outside through the environment variable ONEAPP_TIDAL_PROMOTION_URL.
    /// </summary>
    public static string TidalPromotionPlaylistFileUri
        => OneApp.Configuration.CloudConfigurationBase.Setting("ONEAPP_TIDAL_PROMOTION_URL", StaticBuildTypeManager.IsInternalOrDebug
            ? StaticBuildTypeManager.IsLiveInChina ? _chinaTidalPromotionPlaylistFileUriInt : _tidalPromotionPlaylistFileUriInt
            : StaticBuildTypeManager.IsLiveInChina ? _chinaTidalPromotionPlaylistFileUriProd : _tidalPromotionPlaylistFileUriProd);

    /// <summary>
    /// Any live build uses the live client ID and every other build the integration ID. Unlike the
    /// promotion address, this value is not read from configuration.
    /// </summary>
    public static string TidalClientId => StaticBuildTypeManager.IsLiveAnyWhere
            ? LiveTidalClientId
            : IntegrationTidalClientId;
}
