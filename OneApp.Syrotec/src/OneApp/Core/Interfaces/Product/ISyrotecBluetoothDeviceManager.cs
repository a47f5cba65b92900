/*
 * Contract for a portable product manager that keeps two Bluetooth device lists, all and
 * connected, raises DevicesStatusChanged, and offers an async list refresh alongside a
 * NeedsListUpdate flag.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using OneApp.Syrotec.Api.BluetoothManagement;
using OneApp.SharedPortableAudio.Interfaces;

namespace OneApp.Core.Interfaces.Product
{
    public interface ISyrotecBluetoothDeviceManager : IPortableProductManager
    {
        event EventHandler DevicesStatusChanged;

        bool IsSupported { get; }
        List<SyrotecBluetoothManagementDevice> ConnectedDevices { get; }
        List<SyrotecBluetoothManagementDevice> AllDevices { get; }
        bool NeedsListUpdate { get; }
        Task UpdateDeviceListAsync();
    }
}
