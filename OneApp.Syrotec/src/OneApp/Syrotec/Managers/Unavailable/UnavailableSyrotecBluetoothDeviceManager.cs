/*
 * Stands in for the Bluetooth device manager when the feature is unavailable: both device lists
 * stay empty and updates finish at once without doing anything.
 */
using System;
using System.Collections.Generic;
using OneApp.Syrotec.Api.BluetoothManagement;
using OneApp.Core.Interfaces.Product;
using System.Threading.Tasks;

namespace OneApp.Syrotec.Managers.Unavailable;

public class UnavailableSyrotecBluetoothDeviceManager
    : UnavailablePortableProductManagerBase, ISyrotecBluetoothDeviceManager
{
    public List<SyrotecBluetoothManagementDevice> ConnectedDevices { get; } = [];
    public List<SyrotecBluetoothManagementDevice> AllDevices { get; } = [];

    public UnavailableSyrotecBluetoothDeviceManager()
    {
        DevicesStatusChanged?.Invoke(this, EventArgs.Empty);
    }

    public event EventHandler? DevicesStatusChanged;

    /// <summary>
    /// Get-only and never assigned, so this and NeedsListUpdate both stay false.
    /// </summary>
    public bool IsSupported { get; }

    public bool NeedsListUpdate { get; }

    public Task UpdateDeviceListAsync()
    {
        return Task.CompletedTask;
    }
}
