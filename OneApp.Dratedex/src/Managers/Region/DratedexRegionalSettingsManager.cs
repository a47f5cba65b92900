/*
 * Reads and changes the product's country, region and date-time through the regional settings
 * profile from DeviceApi. GetSettingsAsync fetches the profile itself, catches every exception,
 * and returns null on any failure. Each setter first fetches the profile through
 * GetRegionalSettingsProfileAsync and builds a modify request from the matching section. Each then
 * executes that request with ExecuteAsync(3). SetCountryAsync returns the list of available
 * regions from its response, which can supply the value later passed to SetRegionAsync, though the
 * code does not enforce that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Dratedex.Api.Device;
using OneApp.Dratedex.Api.Device.Profiles.Region;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Product.ConnectedAudio.Bnr.Region;
using OneApp.Logging;
using OneApp.Core.Extensions;

namespace OneApp.Dratedex.Managers.Region
{
    public class DratedexRegionalSettingsManager : IProductRegionalSettingManager
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("DratedexRegionalSettingsManager");

        private DeviceApi _deviceApi;

        public DratedexRegionalSettingsManager(DeviceApi deviceApi) {
            _deviceApi = deviceApi;
        }

        /// <summary>
        /// The result can hold a null country or region when those sections are missing. A null
        /// request, or any exception, gives null instead.
        /// </summary>
        public async Task<ProductRegionSettings> GetSettingsAsync()
        {
            try
            {
                var request = _deviceApi?.GetRegionalSettingsProfile();
                if (request != null)
                {
                    var response = await request.ExecuteAsync();
                    if (!response.IsSuccessful && response.Error != null)
                    {
                        // This exception is thrown inside the try and caught just below, so
                        // callers get null rather than the error. An unsuccessful response with a
                        // null Error skips this throw and reads Body as usual.
                        throw response.Error.AsBnrException();
                    }

                    var settings = response.Body()?.RegionalSettingsInfo;
                    return new ProductRegionSettings(settings?.Country?.Country, settings?.Region?.Region);
                }
            }
            catch (Exception)
            {
                _logger.Warn("Could not fetch regional settings from the product");
            }

            return null;
        }
        
        public async Task<ICollection<string>> SetCountryAsync(string country)
        {
            var request = (await GetRegionalSettingsProfileAsync())
                    ?.RegionalSettingsInfo
                    ?.Country
                    ?.BuildModifyRequest(country);

            if (request != null)
            {
                var response = await request.ExecuteAsync(3);
                if (response.IsSuccessful)
                {
                    // The regions are copied from the modify response with ToList. The result is
                    // null if that response has no Region section or no available regions.
                    return response.Body()?.RegionalSettingsInfo?.Region?.AvailableRegions?.ToList();
                }
                _logger.Warn($"Unable to modify the country. Error message: {response.Error?.ToLogString()}");
            }
            // Null covers both a missing profile or Country section and a rejected change.
            return null;
        }

        public async Task<bool> SetDateTimeAsync(DateTime dateTime)
        {
            var request = (await GetRegionalSettingsProfileAsync())
                    ?.RegionalSettingsInfo
                    ?.DateTime
                    ?.BuildModifyRequest(dateTime);
            if (request != null)
            {
                var response = await request.ExecuteAsync(3);
                if (response.IsSuccessful)
                {
                    return true;
                }
                _logger.Warn($"Unable to modify the date time. Error message: {response.Error?.ToLogString()}");
            }
            // False covers both a missing profile or DateTime section and a rejected change.
            return false;
        }

        public async Task<bool> SetRegionAsync(string region)
        {
            // Because of the null-conditional call, a null region skips this check entirely and
            // goes on to BuildModifyRequest. Only non-null values are checked.
            _ = region?.ThrowIfParameterIsNullOrWhiteSpace(nameof(region));

            var request = (await GetRegionalSettingsProfileAsync())
                    ?.RegionalSettingsInfo
                    ?.Region
                    ?.BuildModifyRequest(region);
            if (request != null)
            {
                var response = await request.ExecuteAsync(3);
                if (response.IsSuccessful)
                {
                    return true;
                }
                _logger.Warn($"Unable to modify the region. Error message: {response.Error?.ToLogString()}");
            }
            // Returns false when the profile is missing or the product rejects the
            // change.
            return false;
        }

        /// <summary>
        /// There is no try/catch here, unlike GetSettingsAsync, so an exception from ExecuteAsync
        /// propagates out of the setters. Returns null when _deviceApi or its request is null, or
        /// when the response is unsuccessful.
        /// </summary>
        private async Task<RegionalSettingsProfile> GetRegionalSettingsProfileAsync()
        {
            var request = _deviceApi?.GetRegionalSettingsProfile();
            if (request != null)
            {
                var response = await request.ExecuteAsync(3);
                if (!response.IsSuccessful)
                {
                    _logger.Warn($"Unable to obtain the regional settings profile. Error message: {response.Error?.ToLogString()}");
                    return null;
                }
                return response.Body();
            }
            return null;
        }
    }
}
