/*
 * Declares device-location handling: loading locations, listing them with or without a ghost home,
 * looking one up by id, creating one with products, updating and deleting it, and moving products
 * between zones. It also has events for an established internet connection and for refreshed
 * locations.
 */
using OneApp.Core.Models.Location;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Managers
{
    public interface IDeviceLocationManager
    {
        event EventHandler? OnInternetConnectionEstablished;
        event EventHandler? OnRefreshDeviceLocations;

        Task InitializeAsync();
        List<LocationItem> GetAllDeviceLocations();
        List<LocationItem> GetAllDeviceLocationsWithGhostHome();
        /// <summary>
        /// The result is nullable, so callers must handle null.
        /// </summary>
        LocationItem? GetDeviceLocation(string id);
        Task<List<SuggestedLocationItem>> GetSuggestedLocationsAsync();
        /// <summary>
        /// storeWifiSsid and suggestedLocation default to false, and the result is nullable, so
        /// callers must check for null after a create.
        /// </summary>
        Task<LocationItem?> CreateLocationWithProductsAsync(string locationName, string zoneName, List<IProduct> products, string countryCode, bool storeWifiSsid = false, bool suggestedLocation = false);
        Task UpdateLocationAsync(LocationItem itemToUpdate);
        Task<bool> DeleteLocationAsync(string locationId);
        /// <summary>
        /// Takes products as strings, unlike the IProduct lists elsewhere in this interface.
        /// </summary>
        Task<bool> UpdateDevicesAsync(string locationId, string zoneId, List<string> products);
        Task<bool> RemoveProductFromZoneAsync(string productSerial);
        Task RefreshDeviceLocationsAsync();
        bool GetIsHomesEnabledLocally();
        void DeleteAllLocations();
        List<IProduct> GetAllProductsNotInHome();
    }
}
