/*
 * Declares setters for a product's country, region and clock, and one read of its combined
 * regional settings.
 */
using OneApp.Core.Interfaces.Product.ConnectedAudio.Bnr.Region;

namespace OneApp.Core.Interfaces.Product;

public interface IProductRegionalSettingManager
{
	Task<ICollection<string>> SetCountryAsync(string country);

	Task<bool> SetRegionAsync(string region);

	Task<ProductRegionSettings> GetSettingsAsync();

	Task<bool> SetDateTimeAsync(DateTime dateTime);
}
