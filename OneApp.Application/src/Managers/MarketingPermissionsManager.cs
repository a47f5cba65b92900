/*
 * Handles push-marketing consent in two places. A local preference records whether the permission
 * prompt has been seen, while the opt-in itself is read from and written to the repository's
 * marketing permissions.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using OneApp.Application.Interfaces.Managers;
using OneApp.Cloud;
using OneApp.Core.Models.Marketing;
using OneApp.Core.Interfaces.Storage;

namespace OneApp.Application.Managers;

public class MarketingPermissionsManager : IMarketingPermissionsManager
{
    private const string PushMarketingPermissionSeenKey = "PushMarketingPermissionSeenKey";

    private readonly IStorageService _storageService;
    private readonly Cloud.IRepository _repository;

    public MarketingPermissionsManager(
        IStorageService storageService,
        Cloud.IRepository repository)
    {
        _storageService = storageService;
        _repository = repository;
    }

    public bool HasSeenPushMarketingPermissions
    {
        // Reads false when the preference has never been saved.
        get => _storageService.LoadPreference(PushMarketingPermissionSeenKey, false);
        set => _storageService.SavePreference(PushMarketingPermissionSeenKey, value);
    }

    public async Task<bool> IsPushMarketingEnabledAsync()
    {
        MarketingPermissionsInfo? permissions = await _repository.GetMarketingPermissionsAsync();
        // A missing permissions object or a missing push-marketing section both read as not opted
        // in.
        if (permissions == null)
        {
            return false;
        }

        return permissions.PushMarketing?.IsOptIn ?? false;
    }

    public async Task SetPushNotificationMarketingPermissionAsync(bool isEnabled)
    {
        MarketingPermissionsInfo? permissions = await _repository.GetMarketingPermissionsAsync();

        // When the repository returns no permissions, nothing is sent. Otherwise the local object
        // is updated, but only the single "pushMarketing" entry in the dictionary is sent to the
        // repository.
        if (permissions != null)
        {
            permissions.PushMarketing = new MarketingOptInInfo
            {
                IsOptIn = isEnabled
            };

            var newSettings = new Dictionary<string, bool>
            {
                {"pushMarketing", isEnabled},
            };

            await _repository.UpdateMarketingPermissionsAsync(newSettings);
        }
    }
}
