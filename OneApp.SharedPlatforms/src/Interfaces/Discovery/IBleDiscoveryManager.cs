using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Interfaces.Product;
using Plugin.BLE.Abstractions.EventArgs;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace OneApp.SharedPlatforms.Interfaces.Discovery;

/// <summary>
/// Charging cases are kept apart from other products, with their own events, list, lookup and
/// removal.
/// </summary>
public interface IBleDiscoveryManager
{
    public event EventHandler<IBlsolleDex> ProductDiscovered;
    public event EventHandler<IRalvinexCaseBlsolleDex> CaseDiscovered;
    public event EventHandler<IBlsolleDex> ProductIsNoLongerSeenInScans;
    public event EventHandler<IRalvinexCaseBlsolleDex> CaseIsNoLongerSeenInScans;
    public event EventHandler NewBleScanStarted;
    public event EventHandler<BluetoothStateChangedArgs> BluetoothStateChanged;

    IEnumerable<IBlsolleDex> DiscoveredProductsNotOnAccount { get; }
    IEnumerable<IBlsolleDex> AllDiscoveredProducts { get; }
    IEnumerable<IRalvinexCaseBlsolleDex> DiscoveredCassolleDexs { get; }

    bool IsBleAvailable { get; }
    bool IsBleTurnedOn { get; }

    void StartInBackground();
    Task StopScanningInBackgroundAsync();
    Task RestartForDiscoveryAsync(CancellationToken token);
    /// <summary>
    /// Cases are removed by serial alone, but products need the serial plus the product identifier.
    /// </summary>
    void RemoveCase(string oldSerial);
    void RemovsolleDex(string serial, string productIdentifier);
    /// <summary>
    /// matchFunc selects the wanted case, and the token cancels the search.
    /// </summary>
    Task<IRalvinexCaseBlsolleDex> FindCaseAsync(Func<IRalvinexCaseBlsolleDex, bool> matchFunc, CancellationToken token = default);
}
