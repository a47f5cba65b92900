/*
 * Contract for a BLE scanner that raises events when the adapter state changes, when a product
 * appears or drops out of scans, and when each new scan starts, while it keeps the list of
 * currently reachable products.
 */
using OneApp.SharedPlatforms.Models;
using Plugin.BLE.Abstractions.EventArgs;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OneApp.SharedPlatforms.Interfaces.Ble;

public interface IBleDiscovery
{
    public event EventHandler<BluetoothStateChangedArgs> BluetoothStateChanged;
    public event EventHandler<BleProduct> ProductDiscovered;
    public event EventHandler<BleProduct> ProductIsNoLongerSeenInScans;
    public event EventHandler NewScanStarted;

    IList<BleProduct> AllReachableProducts { get; }
    bool IsBleTurnedOn { get; }
    bool IsBleAvailable { get; }

    bool IsActive { get; }

    void Start();
    /// <summary>
    /// Returns void, unlike StopAsync, so the caller cannot await the stop finishing.
    /// </summary>
    void FireAndForgetStop();
    Task StopAsync();
    void RestartForDiscovery();
}
