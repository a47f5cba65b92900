/*
 * Contract for anything that reports a NetworkServiceStatus through Status.
 */
using OneApp.Dratedex.Api.Device.Profiles.Network.Service;

namespace OneApp.Dratedex.Api.Device.Profiles.Network;

public interface IProductNetworkService {
	NetworkServiceStatus Status { get; }
}
