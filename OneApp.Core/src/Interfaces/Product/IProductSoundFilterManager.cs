/*
 * Sets sound filter options and reads back their values as one FilterValues object.
 */
using OneApp.Core.Models.Product.Sound;

namespace OneApp.Core.Interfaces.Product
{
    public interface IProductSoundFilterManager
    {
        /// <summary>
        /// The setters return void, so a caller gets no task to await and no success value.
        /// </summary>
        void SetContentProcessingAsync(ContentProcessing contentProcessing);

        void SetUpmixAsync(bool enabled);

        void SetVirtualizeAsync(bool enabled);

        void SetLfeTuningAsync(bool enabled);

        Task<FilterValues> GetFilterValuesAsync();
    }
}
