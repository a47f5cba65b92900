/*
 * Holds one dealer's display data for a list cell. Id, name, address and city are fixed at
 * construction, while distance, unit, contact details and coordinates are assigned afterwards.
 */
using OneApp.PageModels.Base;

namespace OneApp.ViewModels.Cells;

public class DealerCellItemViewModel(string id, string name, string address, string city) : BindableViewModelBase
{
    public string Id { get; } = id;

    public string Name { get; } = name;

    public string Address { get; } = address;

    public string City { get; } = city;

    public double Distance { get; set; }

    public string Unit { get; set; }

    public string PhoneNumber { get; set; }

    public string Email { get; set; }

    public string Latitude { get; set; }

    public string Longitude { get; set; }

    /// <summary>
    /// Uses two decimals with no forced leading digit: Distance 3.456 with Unit "km" gives "3.46
    /// km", and 0.5 gives ".50 km".
    /// </summary>
    public string DistanceText => Distance.ToString("#.00") + " " + Unit;

    public bool IsSelected { get; set; }
}
