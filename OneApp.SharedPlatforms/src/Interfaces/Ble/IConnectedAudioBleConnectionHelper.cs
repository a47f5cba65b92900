/*
 * Connects and disconnects Plugin.BLE devices and returns observables of boolean results; the
 * device and the cancellation token are passed by readonly reference.
 */
using Plugin.BLE.Abstractions.Contracts;
using System;
using System.Threading;

namespace OneApp.SharedPlatforms.Interfaces.Ble;

public interface IConnectedAudioBleConnectionHelper
{
    IObservable<bool> Connect(in IDevice device, bool retry = false, in CancellationToken token = default);
    IObservable<bool> Disconnect(in IDevice device);
}
