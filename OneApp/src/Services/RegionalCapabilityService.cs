/*
 * Decides region-dependent behaviour from a mobile context that is fetched from the repository and
 * held in a field for reuse. It answers whether the user counts as being in greater China, whether
 * Google services may be used, and which CDN host to put into file URIs. All three checks read the
 * same cached context.
 */
using OneApp.Cloud;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers.ABToggles;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Accounts;
using OneApp.Core.Models.Mobile;
using OneApp.Logging;
using OneApp.Managers.Data.Cache;
using OneApp.Utilities.Extensions;

namespace OneApp.Services;

public class RegionalCapabilityService : IRegionalCapabilityService
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(RegionalCapabilityService));

    private readonly IApplicationEvents _appEvents;
    private readonly IABToggleManager _toggleManager;
    private readonly IRepository _repository;
    private readonly ICache<Account> _accountCache;
    private MobileContextInfo _context;

    /// <summary>
    /// Used by the greater-China check; Google availability compares against the single code in
    /// _chinaOnly instead.
    /// </summary>
    private readonly string[] _chinaCountryCodes = ["cn", "tw", "hk", "mo"];
    private readonly string _chinaOnly = "cn";

    public RegionalCapabilityService(IRepository repository, ICache<Account> accountCache, IApplicationEvents appEvents, IABToggleManager toggleManager)
    {
        _appEvents = appEvents.ThrowIfParameterIsNull(nameof(appEvents));
        _toggleManager = toggleManager.ThrowIfParameterIsNull(nameof(toggleManager));
        _repository = repository;
        _accountCache = accountCache;
    }

    public async Task<bool> CheckIfUserIsInChinaAsync()
    {
        // A missing context or country code gives null, which matches none of the codes, so the
        // result is false.
        var countryCode = (await GetContextAsync())?.CountryCode?.ToLower();
        var result = _chinaCountryCodes.Contains(countryCode);
        _logger.Info($"user country is {countryCode} and is china? {result} ");
        return result;
    }

    public async Task<string> UpdateCdnUriAsync(string uri)
    {
        if (string.IsNullOrEmpty(uri))
            return string.Empty;

        // Only URIs on this CDN path are rewritten, and only when the context has a non-blank
        // BaseCdnHost; otherwise the URI is returned unchanged.
        if (uri.Contains("//cdn-cloud.vendor.example/files"))
        {
            var context = await GetContextAsync();
            if (context is not null && !string.IsNullOrWhiteSpace(context.BaseCdnHost))
            {
                return uri.Replace("cdn-cloud.vendor.example", context.BaseCdnHost);
            }
        }

        return uri;
    }

    public async Task<bool> IsGoogleAvailableAsync()
    {
        // The simulation toggle comes first, then a demo account always gets Google. Otherwise the
        // context country, falling back to the cached account's contact country, decides; an
        // unknown country counts as available.
        if (_toggleManager.SimulateIsInChina.IsOn)
            return false;

        if (_appEvents.IsSignedIntoDemoAccount)
            return true;

        var countryCode = (await GetContextAsync())?.CountryCode ?? _accountCache.Get()?.ContactInfo?.CountryCode ?? string.Empty;
        _logger.Info($"Resolved the users country to be: {countryCode}. Google is available: {!_chinaOnly.Contains(countryCode.ToLower())}");

        return !_chinaOnly.Equals(countryCode.ToLower());
    }

    private async Task<MobileContextInfo> GetContextAsync()
    {
        // A null result is not kept, so the next call asks the repository again.
        return _context ??= await _repository.GetMobileContextAsync();
    }
}
