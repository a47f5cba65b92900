/*
 * Reports wear detection, with a level that can be read and set, an overall status and a
 * per-earbud status chosen by side. OnWearChanged pushes new WearStatus values.
 */
using OneApp.Core.Models.Product.Gesture;
using OneApp.Core.Models.Product.WearDetection;

namespace OneApp.Core.Interfaces.Product
{
    public interface IProductWearDetectionManager
    {
        bool IsSupported { get; }

        event EventHandler<WearStatus> OnWearChanged;

        Task<WearDetectionLevel> GetWearDetectionLevelAsync(CancellationToken token = default);

        Task<bool> SetWearDetectionLevelAsync(WearDetectionLevel level, CancellationToken token = default);

        Task<WearDetectionStatus> GetWearDetectionStatusAsync(CancellationToken token = default);

        Task<WearStatus> GetEarbudWearDetectionStatusAsync(SideEnum side, CancellationToken token = default);
   }
}
