/*
 * Wraps a BLE characteristic as an IBleDataSender, switching it to write-without-response and
 * routing every write through the shared BleScheduler queue together with the optional connection
 * check.
 */
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;
using OneApp.Core.Interfaces.DFU;
using OneApp.SharedPlatforms.Ble;
using OneApp.Utilities.Extensions;

namespace OneApp.Platforms.Android.DFU
{
    public class AndroidBleDataSender : IBleDataSender
    {
        public ICharacteristic Characteristic { get; }

        internal AndroidBleDataSender(ICharacteristic characteristic)
        {
            Characteristic = characteristic.ThrowIfObjectIsNull(nameof(characteristic));
            // Without-response writes skip the per-packet acknowledgment from the device.
            Characteristic.WriteType = CharacteristicWriteType.WithoutResponse;
        }

        public async Task WriteWithBackpressureAsync(byte[] payload, CancellationToken token, Func<bool>? isConnectedFunc = null)
        {
            // The write is wrapped in a lambda, so it starts only when the scheduler runs it, not
            // when it is queued.
            await BleScheduler.Instance.EnqueueAsync(() => Characteristic.WriteAsync(payload, token), string.Empty, isConnectedFunc);
        }
    }
}
