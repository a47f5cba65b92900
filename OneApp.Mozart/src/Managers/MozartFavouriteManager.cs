/*
 * Exposes the device's presets as favourites through the presets API: activation triggers a preset
 * by number, and listing returns each preset key with its title.
 */
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Product;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Mozart.Api;
using OneApp.Mozart.Notifications;

namespace OneApp.Mozart.Managers;

internal class MozartFavouriteManager : IFavouriteManager
{
    private readonly ProductInfo _productInfo;
    private readonly MozartApi _mozartApi;

    /// <summary>
    /// Resolved from _mozartApi on each access rather than cached.
    /// </summary>
    private MozartPresetsApi PresetsApi => _mozartApi.PresetsApi;

    public MozartFavouriteManager(ProductInfo productInfo, MozartApi mozartApi, IMozartNotificationHandler notificationHandler)
    {
        _productInfo = productInfo;
        _mozartApi = mozartApi;
    }

    public async Task<bool> ActivateFavourite(int number)
    {
        var response = await PresetsApi.TriggerPresetAsync(number);
        return response.IsSuccessful;
    }

    public async Task<Dictionary<string, string>> GetFavourites()
    {
        var response = await PresetsApi.GetPresetsAsync();
        // Keeps each preset's key and replaces its value with the title; returns null when the
        // request fails.
        return response.IsSuccessful ? response.Result.ToDictionary(x => x.Key, p => p.Value.Title) : null;
    }
}
