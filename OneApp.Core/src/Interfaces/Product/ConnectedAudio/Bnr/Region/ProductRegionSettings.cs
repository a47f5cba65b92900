namespace OneApp.Core.Interfaces.Product.ConnectedAudio.Bnr.Region;

/// <summary>
/// The country and time zone a product is set to.
/// </summary>
public class ProductRegionSettings
{
    public ProductRegionSettings(string? country, string? timeZone)
    {
        Country = country;
        TimeZone = timeZone;
    }

    public string? Country { get; }

    public string? TimeZone { get; }
}
