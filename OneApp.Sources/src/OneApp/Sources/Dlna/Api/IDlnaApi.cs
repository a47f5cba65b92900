/*
 * Exposes the single browse client for DLNA content.
 */
using OneApp.Sources.Tidal.Api.Clients;

namespace OneApp.Sources.Dlna.Api
{
    public interface IDlnaApi
    {
        BrowseApiClient Browse { get; }
    }
}
