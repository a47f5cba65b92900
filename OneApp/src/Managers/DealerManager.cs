/*
 * Supplies dealer data for the UI: nearest dealers around the device location, country and
 * per-country dealer lists, lookup by id, and saving a preferred dealer. The full dealer list is
 * fetched from the repository once and cached in memory for the manager's lifetime, and the last
 * known device location is likewise kept between calls. The selected preferred dealer id is held
 * only in memory and is used to mark the matching item as selected in nearest-dealer results.
 */
using System.Globalization;
using Microsoft.Maui.Devices.Sensors;
using OneApp.Cloud;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.SharedPlatforms.Interfaces.Permissions;
using OneApp.SharedPlatforms.Models.Permissions;
using OneApp.ViewModels.Cells;

namespace OneApp.Managers {

public class DealerManager : IDealerManager
{
    public DealerManager(IRepository repository, IDeviceService deviceService, IPermissionManager permissionManager)
    {
        _repository = repository;
        _deviceService = deviceService;
        _permissionManager = permissionManager;
    }

    public string SelectedPreferredDealer => _selectedPreferredDealer;

    public async Task<PreferredDealer> GetPreferredDealerAsync()
    {
        return await _repository.GetPreferredDealerAsync();
    }

    public void SetSelectedPreferredDealer(string id)
    {
        _selectedPreferredDealer = id;
    }

    public async Task<List<DealerCellItemViewModel>> GetNearestDealersAsync()
    {
        try
        {
            // Permission denial returns an empty list at once, without using any cached or
            // fallback location.
            var permissionResult = await _permissionManager.TryRequestPermissionIfNeededAsync(PermissionTypesEnum.Location);
            if (!permissionResult.PermissionStatus.IsGranted)
            {
                return new List<DealerCellItemViewModel>();
            }

            if (_deviceService.IsRealDevice)
            {
                // A null reading keeps the previous location instead of clearing it; on a non-real
                // device no reading is attempted.
                _location = await GetCurrentLocationAsync() ?? _location;
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed to get location");
        }

        if (_location == null)
        {
            // Default location
            _location = new Location(latitude: 55.12, longitude: 12.55);
        }

        var list = await _repository.GetNearestDealerListAsync(_location.Latitude, _location.Longitude, count: 10);
        // Each result becomes a view-model item carrying its distance in kilometres.
        return list.Select(x => CreateDealerItemWithDistance(x)).ToList();
    }

    public async Task<List<string>> GetDealerCountryListAsync()
    {
        var dealers = await GetAllDealersAsync();
        // Grouping by country name yields each distinct name once, then sorted alphabetically.
        return dealers.GroupBy(x => x.CountryName).Select(s => s.Key).OrderBy(o => o).ToList();
    }

    public async Task<List<Dealer>> GetDealerCitiesByCountryListAsync(string country)
    {
        var dealers = await GetAllDealersAsync();
        // Dealers with an empty or missing country name are skipped; the country comparison is
        // case-sensitive.
        return dealers.Where(x => CheckCountryName(x, country)).Select(s => s).OrderBy(o => o.Name).ToList();
    }

    public async Task<DealerCellItemViewModel> GetDealerByIdAsync(string id)
    {
        var dealerList = await GetAllDealersAsync();
        return dealerList.Where(x => x.DealerId.Equals(id))
                         .Select(x => new DealerCellItemViewModel(x.DealerId, x.Name, x.Address, x.ZipCode + " " + x.City)
                         {
                            PhoneNumber = x.Phone,
                            Email = x.Email,
                            Longitude = x.Longitude.ToString(CultureInfo.InvariantCulture),
                            Latitude = x.Latitude.ToString(CultureInfo.InvariantCulture),
                         })
                         .FirstOrDefault();
    }

    public async Task<bool> SavePreferredDealerAsync(string id)
    {
        // The repository is written only when the id exists in the cached dealer list; otherwise
        // false is returned without a write.
        return (await GetAllDealersAsync()).FirstOrDefault(x => x.DealerId == id) != null && await _repository.SetPreferredDealerAsync(id);
    }

    private bool CheckCountryName(Dealer x, string country)
    {
        if (string.IsNullOrEmpty(x?.CountryName))
        {
            return false;
        }
        return country.Equals(x.CountryName);
    }

    private async Task<List<Dealer>> GetAllDealersAsync()
    {
        // The first successful fetch is kept for good; later calls never reload, so dealer changes
        // on the server are not seen until a new instance.
        if (_allDealers == null)
        {
            _allDealers = await _repository.GetDealerListAsync();
        }
        return _allDealers;
    }

    private DealerCellItemViewModel CreateDealerItemWithDistance(NearestDealer x)
    {
        var dealer = x.Dealer;
        return new DealerCellItemViewModel(dealer.DealerId, dealer.Name, dealer.Address, dealer.ZipCode + " " + dealer.City)
        {
            Distance = x.DistanceInMeters / 1000d,
            Unit = "km",
            IsSelected = dealer.DealerId == SelectedPreferredDealer
        };
    }

    public async Task<Location> GetCurrentLocationAsync()
    {
        try
        {
            // Asks for medium accuracy with a 10-second timeout; any failure, including timeout,
            // is logged and returns null.
            var request = new GeolocationRequest(GeolocationAccuracy.Medium, TimeSpan.FromSeconds(10));
            return await Geolocation.Default.GetLocationAsync(request);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed to load device location");
            return null;
        }
    }

    static ILogger _logger = LoggerFactory.CreateLogger("DealerManager");

    private readonly IRepository _repository;
    private readonly IDeviceService _deviceService;
    private readonly IPermissionManager _permissionManager;
    private List<Dealer> _allDealers;
    private Location _location;
    private string _selectedPreferredDealer;
}    
}
