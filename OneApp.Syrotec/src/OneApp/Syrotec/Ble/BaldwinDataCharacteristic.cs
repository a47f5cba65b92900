/*
 * Wraps a BLE characteristic used to send data packages. Writes go without response, and each one
 * is queued through the BleScheduler singleton instead of being issued directly. The constructor
 * fixes the write type once, and GetCharacteristic exposes the wrapped characteristic to other
 * code in the assembly.
 */
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;
using OneApp.Utilities.Extensions;
using OneApp.Syrotec.Constants;
using OneApp.SharedPlatforms.Ble;
using OneApp.Utilities.Exceptions;
using System.Linq;
using OneApp.Syrotec.Ble.Models;
using System.Threading.Tasks;
using System.Threading;
using OneApp.Syrotec.Ble.Protocol;

namespace OneApp.Syrotec.Ble
{
    public class BaldwinDataCharacteristic
    {
        readonly ICharacteristic _characteristic;

        public BaldwinDataCharacteristic(ICharacteristic characteristic)
        {
            _characteristic = characteristic.ThrowIfObjectIsNull();
            _characteristic.WriteType = CharacteristicWriteType.WithoutResponse;
        }

        internal ICharacteristic GetCharacteristic()
        {
            Unfinished.Maintenance.FUTURE("XYZ: Do we really want to use the native characteristic - rather have logic from within here like Control?");
            return _characteristic;
        }

        internal Task<int> SendDataPackageAsync(byte[] payload, CancellationToken token)
        {
            // The token is handed only to WriteAsync, not to EnqueueAsync.
            return BleScheduler.Instance.EnqueueAsync(() => _characteristic.WriteAsync(payload, token));
        }
    }
}
