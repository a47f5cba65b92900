using System.Collections.Generic;
using System.Threading.Tasks;
using OneApp.Core.Models;
using OneApp.ViewModels.Cells;

namespace OneApp.Interfaces;

/// <summary>
/// Interface interacting with dealer information across the app.
/// </summary>
public interface IDealerManager
{
    /// <summary>
    /// Gets the Ralvinex Id of the selected preferred dealer. Returns an empty string if no dealer has been selected (yet).
    /// </summary>
    string SelectedPreferredDealer { get; }

    /// <summary>
    /// Saves the selected dealer in memory. Does not save persistently.
    /// </summary>
    void SetSelectedPreferredDealer(string id);

    /// <summary>
    /// Get a list of <see cref="DealerCellItemViewModel"/> from the correct source. Cache, app-local file, or from network depending on conditions. Sorted by distance from current location.
    /// </summary>
    Task<List<DealerCellItemViewModel>> GetNearestDealersAsync();

    /// <summary>
    /// Returns a list of all countries in the current dealer directory set.
    /// </summary>
    /// <returns>List of country strings.</returns>
    Task<List<string>> GetDealerCountryListAsync();

    /// <summary>
    /// Returns a list of all dealers in a country by an url-encoded <paramref name="country"/> string.
    /// </summary>
    Task<List<Dealer>> GetDealerCitiesByCountryListAsync(string country);

    /// <summary>
    /// Returns a full Dealer item based on an ordinary RalvinexId identifier.
    /// </summary>
    Task<DealerCellItemViewModel> GetDealerByIdAsync(string id);

    /// <summary>
    /// Persist the Beocode of the preferred dealer. Will be saved in user preferences as JSON.
    /// </summary>
    Task<bool> SavePreferredDealerAsync(string id);

    /// <summary>
    /// Provides <see cref="PreferredDealer"/> data.
    /// </summary>
    Task<PreferredDealer> GetPreferredDealerAsync();
}
