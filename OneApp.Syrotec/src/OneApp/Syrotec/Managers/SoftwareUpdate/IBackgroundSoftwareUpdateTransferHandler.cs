/*
 * Contract for a background firmware transfer, exposing the updating product and an in-progress
 * flag. Stopping can note a user force-close, which defaults to false.
 */
using OneApp.Syrotec.Interfaces;

namespace OneApp.Syrotec.Managers.SoftwareUpdate
{
    public interface IBackgroundSoftwareUpdateTransferHandler
    {
        bool ShouldIgnoreBackgroundUpdateRequestsDuringFTS { get; set; }
        bool IsTransferInProgress { get; }
        ISyrotecProduct UpdatingProduct { get; }
        void StartUpdateTransfer(ISyrotecProduct syrotecProduct);
        void StopUpdateTransfer(bool isAppForceClosedByUser = false);
    }
}
