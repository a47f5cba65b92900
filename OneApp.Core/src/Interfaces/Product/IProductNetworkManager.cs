using OneApp.Core.Models.Product.Network;

namespace OneApp.Core.Interfaces.Product;

/// <summary>
/// The interface for the product network manager.
/// </summary>
public interface IProductNetworkManager
{
	/// <summary>
	/// Gets the network settings asynchronously.
	/// </summary>
	Task<NetworkSettings> GetNetworkSettingsAsync();
}
