/*
 * Contract for dialogs around setup and connection: a power-on-case prompt and a pairing-missing
 * notice. The notice returns a ResultBlock of DialogEventBase for the caller to act on. There are
 * also FTS dialogs for a missing control service, an invalid pairing and a BLE connection timeout.
 */
using System.Threading.Tasks;
using OneApp.Core.Models;
using OneApp.Core.Models.Product;
using OneApp.Managers.Dialogs.SyrotecDialogs;

namespace OneApp.Syrotec.Interfaces
{
    public interface ISyrotecDialogManager
    {
        Task DisplayPowerOnCaseDialogAsync(string friendlyName, ProductType productType);
        Task<ResultBlock<DialogEventBase>> NotifyBluetoothPairingMissingOrNotWorkingWhenOnAccountAsync(ProductType productType,
            string serial, string productName, bool isEarbudCase);
        Task NotifyMissingControlServiceDuringFtsAsync(ProductType productType);
        Task DisplayInvalidProductPairingDuringFtsDialogAsync(ProductType productType, string productName, bool isEarbudCase);
        Task DisplayDeveloperDialogWhenBleConnectionTimeoutDuringFtsDialogAsync(ProductType productType, string productName, bool isEarbudCase);
    }
}
