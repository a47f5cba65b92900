/*
 * Contract that starts an update for a product when needed, returning a bool, and stops that
 * product's transfer.
 */
using System.Threading.Tasks;

namespace OneApp.Syrotec.Interfaces
{
    public interface IBackgroundSoftwareUpdateExecutor
    {
        Task<bool> StartUpdateIfNeededAsync(ISyrotecProduct syrotecProduct);
        void StopUpdateTransfer(ISyrotecProduct syrotecProduct);
    }
}
