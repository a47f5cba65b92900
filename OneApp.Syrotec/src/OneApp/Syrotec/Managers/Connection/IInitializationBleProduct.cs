using System.Threading.Tasks;
using OneApp.Core.Models;

namespace OneApp.Syrotec.Managers.Connection
{
    /// <summary>
    /// The steps run in order: initiation, then the initial characteristic reads. The flags let
    /// callers skip work already done or cleaned up.
    /// </summary>
    public interface IInitializationBleProduct
    {
        bool HasBeenInitiated { get; }
        bool HasBeenCleanedUp { get; }
        bool HasInitialReadsBeenPerformedSuccessfully { get; }
        /// <summary>
        /// Reading the CCC descriptor can trigger bonding. Failures come back in the result block
        /// instead of being thrown.
        /// </summary>
        Task<ResultBlockWithException<byte[]>> ReadCccDescriptorForBondingAsync();
        Task PerformInitiationAsync();
        Task<bool> PerformInitialCharacteristicReadsAsync();
    }
}
