/*
 * Reachability states; zero, the default, is NotReachable.
 */
namespace OneApp.Core.Models.Networking 
{
	public enum NetworkStatus
	{
		NotReachable,
      	ReachableViaCarrierDataNetwork,
      	ReachableViaWiFiNetwork
	}
}
