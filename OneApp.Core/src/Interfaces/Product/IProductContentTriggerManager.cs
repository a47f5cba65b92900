using OneApp.Core.Models.Product.Source;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Product
{
    /// <summary>
    /// Controls the content trigger items on the current product
    /// </summary>
    public interface IProductContentTriggerManager
    {
        /// <summary>
        /// Gets a list of all available content triggers
        /// </summary>
        Task<List<ContentTriggerItem>> GetContentTriggersAsync();

        /// <summary>
        /// Gets all available content triggers
        /// </summary>
        Task<Dictionary<string, string>> GetContentAsync(string startWith = "");

        /// <summary>
        /// Gets the currently active content trigger
        /// </summary>
        Task<ContentTriggerItemWithId> GetActiveContentAsync();

        /// <summary>
        /// Modifies the content trigger properties
        /// </summary>
        /// <param name="uri">The uri of the content trigger to modify</param>
        /// <param name="label">The new label for the content trigger</param>
        /// <param name="listeningPositionId">The new listening position for the content trigger</param>
        /// <param name="listeningModeId">The new listening mode for the content trigger</param>
        /// <param name="volumeSlider">The new volume for the content trigger</param>
        /// <param name="sourceGain">The new source gain</param>
        /// <param name="directivity">The new directivity</param>
        Task<bool> ModifyContentTriggerAsync(string uri, string label, string listeningPositionId = null, int? listeningModeId = null, int? volumeSlider = null, double? sourceGain = null, string directivity = null);

        /// <summary>
        /// Reset a content trigger
        /// </summary>
        Task<bool> ResetContentTriggerAsync(string uri);

        /// <summary>
        /// Returns True if LG is LG Integrated Trigger, otherwise false
        /// </summary>
        /// <param name="useCachedValue">Setting to true will bypass the product read, and return the last fetched value. 
        /// If there is no cached value, the product will be read. </param>
        Task<bool> IsLgIntegratedAsync(bool useCachedValue = false);

        /// <summary>
        /// Activates the content with the given id and returns whether that succeeded.
        /// </summary>
        Task<bool> TriggerContentAsync(string contentId);
    }
}
