/*
 * BLE discovery layer that splits scan results into products and Ralvinex cases, each with its own
 * found and no-longer-seen events, and that also raises scan-start and Bluetooth state events. It
 * lists all discovered products, those not on the account, and cases, and it lets callers start or
 * stop background scanning, restart discovery, or await a case that matches a predicate.
 */
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Interfaces.Product;
using Plugin.BLE.Abstractions.EventArgs;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace OneApp.SharedPlatforms.Interfaces.Discovery;

public interface IBleDiscoveryManager
{
    public event EventHandler<IBleProduct> ProductDiscovered;
    public event EventHandler<IRalvinexCaseBleProduct> CaseDiscovered;
    public event EventHandler<IBleProduct> ProductIsNoLongerSeenInScans;
    public event EventHandler<IRalvinexCaseBleProduct> CaseIsNoLongerSeenInScans;
    public event EventHandler NewBleScanStarted;
    public event EventHandler<BluetoothStateChangedArgs> BluetoothStateChanged;

    IEnumerable<IBleProduct> DiscoveredProductsNotOnAccount { get; }
    IEnumerable<IBleProduct> AllDiscoveredProducts { get; }
    IEnumerable<IRalvinexCaseBleProduct> DiscoveredCaseProducts { get; }

    bool IsBleAvailable { get; }
    bool IsBleTurnedOn { get; }

    void StartInBackground();
    Task StopScanningInBackgroundAsync();
    Task RestartForDiscoveryAsync(CancellationToken token);
    void RemoveCase(string oldSerial);
    /// <summary>
    /// A case is removed by its serial alone, but a product needs both its serial and its product
    /// identifier.
    /// </summary>
    void RemoveProduct(string serial, string productIdentifier);
    Task<IRalvinexCaseBleProduct> FindCaseAsync(Func<IRalvinexCaseBleProduct, bool> matchFunc, CancellationToken token = default);
}
