using OneApp.Core.Interfaces;
using OneApp.SharedPlatforms.Interfaces.Ble;

namespace OneApp.SharedPlatforms.Interfaces.Product;

/// <summary>
/// A case product seen over Bluetooth LE, adding only a connected flag to IBlsolleDex.
/// </summary>
public interface IRalvinexCaseBlsolleDex : IBlsolleDex, IFoundProduct
{
    bool IsBleConnected { get; }
}
