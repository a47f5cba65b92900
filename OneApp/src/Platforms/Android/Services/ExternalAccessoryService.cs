/*
 * Reports that in-app Bluetooth pairing is not available on Android, and the session start, stop
 * and send calls do nothing.
 */
using OneApp.Application.Interfaces.Services;
using OneApp.Core.Models.Product;

namespace OneApp.Platforms.Android.Services
{
    public class ExternalAccessoryService : IExternalAccessoryService
    {
        public Task<InAppPairingResult> ShowBluetoothPairingAsync()
        {
            return Task.FromResult(InAppPairingResult.NotAvailable);
        }
        public void StartExternalAccessoryProtocolSession()
        {
        }

        public void StopExternalAccessoryProtocolSession()
        {
        }

        public void SendBytes()
        {
        }
    }
}
