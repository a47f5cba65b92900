/*
 * Contract for reading network and cloud connectivity flags, getting an event when they change,
 * and asking for a fresh check.
 */
namespace OneApp.Core.Interfaces.Services;

public interface INetworkService
{
  event EventHandler NetworkStateChanged;

  bool IsNetworkAvailable { get; }

  bool IsCloudAvailable { get; }

  bool OnWifi { get; }

  bool OnCellular { get; }

  bool IsStateStable { get; }

  bool IsOffline { get; }

  Task RefreshConnectivityAsync();
}
