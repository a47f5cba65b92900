/*
 * Assigns a product's region from the device time zone. SetRegionAsync guesses a country from the
 * zone and sends it to the product. If the product offers more than the single "Automatic" value,
 * it then picks the offered time zone id that behaves like the device zone. Zones are judged equal
 * by a NodaTime ZoneEqualityComparer fixed at construction to the two years before that moment, so
 * differently named ids with matching behaviour over that window count as the same. When nothing
 * matches, the country guess falls back to "UK" and the region pick to the first offered id.
 */
using OneApp.Application.Interfaces.Managers;
using OneApp.Core.Interfaces;
using OneApp.Logging;
using OneApp.Utilities.Extensions;
using NodaTime.TimeZones;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using NodaTime;
using NodaTime.TimeZones.Cldr;
using System;

namespace OneApp.Application.Managers
{
    public class RegionManager : IRegionManager
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("RegionManager");
        private const string AutomaticRegionValue = "Automatic";
        private const string DefaultCountry = "UK";
        private readonly IAppLocationManager _locationManager;
        private readonly ZoneEqualityComparer _comparer;

        public RegionManager(IAppLocationManager locationManager)
        {
            _locationManager = locationManager.ThrowIfParameterIsNull("locationManager");

            // The window is computed once, as 365 * 2 = 730 days ending at construction time, and
            // every later comparison uses that same span.
            var now = Instant.FromDateTimeUtc(DateTime.UtcNow);
            var start = now - Duration.FromDays(365 * 2);
            var interval = new Interval(start, now);
            _comparer = ZoneEqualityComparer.ForInterval(interval);
        }

        public async Task SetRegionAsync(IProduct product, string? timeZone = null)
        {
            if (!product.ProductType.Capabilities.BnrCapabilities.BnrSupportsAssigningRegion)
            {
                _logger.Info($"Product {product} does not support assigning region");
                return;
            }

            // TV products are skipped silently, without the log line that the capability check
            // writes.
            if (product.ProductType?.Capabilities.TypeCapabilities.IsTvProduct == true)
                return;

            // With no argument, the host system's tzdb zone id is used.
            timeZone ??= TzdbDateTimeZoneSource.Default.GetSystemDefaultId();
            var country = GuessCountryFromTimeZone(timeZone);
            _logger.Info($"The device time zone is {timeZone}. Best guess for Country is {country}");

            // Setting the country returns the region values the product accepts for it; null or
            // empty means no region can be chosen.
            var possibleRegions = await product.RegionManager.SetCountryAsync(country);
            if (possibleRegions == null || !possibleRegions.Any())
            {
                _logger.Warn($"The product did not return any possible region values when country was set to {country}.");
                return;
            }

            // A lone "Automatic" value is treated as needing no region, so the product's
            // SetRegionAsync is not called.
            if (possibleRegions.Count == 1 && possibleRegions.Single() == AutomaticRegionValue)
            {
                _logger.Info($"The country setting of {country} does not require a region setting.");
                return;
            }

            // possibleRegions is non-empty here, so GetEquivalentTimeZone does not throw for an
            // empty list.
            var region = GetEquivalentTimeZone(timeZone, possibleRegions);
            _logger.Info($"Setting Region to {region} based on equality with {timeZone}.");

            if (!await product.RegionManager.SetRegionAsync(region))
                _logger.Warn($"Failed to set region: {region} on {product.FriendlyName}");
        }

        internal string GuessCountryFromTimeZone(string timeZoneId)
        {
            // The locale country wins whenever any of its zones matches the device zone over the
            // comparison window, even if tzdb lists the zone id under another country.
            var country = _locationManager.GetLocaleCountry();
            if (IsTimeZoneLocatedInCountry(timeZoneId, country))
                return country;
            // Otherwise tzdb's zone-to-country table is searched by exact id, and the first listed
            // country is used when several share that id.
            var countries = TzdbDateTimeZoneSource.Default.ZoneLocations?
                .Where(l => l.ZoneId == timeZoneId)
                .Select(l => l.CountryCode)
                .ToList();
            // An empty result falls back to the default "UK".
            if (countries?.Count == 0)
            {
                _logger.Warn($"Could not find any country spanning time zone {timeZoneId}. Country will be set to {DefaultCountry}.");
                return DefaultCountry;
            }

            return countries?.First();
        }

        internal string? GetEquivalentTimeZone(string? timeZoneId, ICollection<string> permittedTimeZoneIds)
        {
            // A null zone yields an empty string instead of a region.
            if (timeZoneId == null)
                return string.Empty;

            if (permittedTimeZoneIds == null || !permittedTimeZoneIds.Any())
                throw new ArgumentException("The list of permitted values cannot be empty.", "permittedTimeZoneIds");

            var testZone = TzdbDateTimeZoneSource.Default.ForId(timeZoneId);
            // Permitted ids are tried in their given order and the first equivalent one wins; with
            // permitted [A, B] and both matching, A is returned. Ids unknown to tzdb are skipped.
            foreach (var zoneId in permittedTimeZoneIds)
            {
                var zone = DateTimeZoneProviders.Tzdb.GetZoneOrNull(zoneId);
                if (zone != null && _comparer.Equals(testZone, zone))
                    return zoneId;
            }

            // If none matches, the first permitted id is returned, so a region value is always
            // produced.
            return permittedTimeZoneIds.First();
        }

        private bool IsTimeZoneLocatedInCountry(string timeZoneId, string countryCode)
        {
            // A null or unknown id cannot be placed in any country, so the method returns false.
            var currentZone = DateTimeZoneProviders.Tzdb.GetZoneOrNull(timeZoneId ?? string.Empty);
            if (currentZone == null)
                return false;

            var locations = TzdbDateTimeZoneSource.Default.ZoneLocations?
                .Where(l => l.CountryCode.Equals(countryCode, StringComparison.OrdinalIgnoreCase))
                .ToList();
            if (locations != null)
            {
                foreach (var location in locations)
                {
                    var zone = DateTimeZoneProviders.Tzdb.GetZoneOrNull(location.ZoneId);
                    if (zone == null)
                        continue;

                    // Equality is judged by the comparer's window, not by id, so a differently
                    // named zone with the same offsets counts as lying inside the country.
                    if (_comparer.Equals(currentZone, zone))
                        return true;
                }
            }

            return false;
        }
    }
}
