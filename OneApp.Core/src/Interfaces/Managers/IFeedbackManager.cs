/*
 * Declares feedback and diagnostics calls: checking and sending NPS feedback for a product by
 * serial number and software version, sending a feedback email or an error description, and
 * uploading logs for a selected product. Every call returns Task<bool>.
 */
using OneApp.Core.Models.Feedback;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Support;
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Managers
{
    public interface IFeedbackManager
    {
        Task<bool> GetShouldRequestNPSFeedbackAsync(string serialNumber, string softwareVersion);
        Task<bool> SendProductNPSFeedbackAsync(RegisterNPSFeedback feedback);
        Task<bool> SendFeedbackEmailAsync(UserFeedback feedback);
        Task<bool> SendErrorAsync(string errorDescription, bool uploadProductLogs);
        /// <summary>
        /// sessionKey is optional and defaults to null.
        /// </summary>
        Task<bool> UploadLogsForSelectedProductAsync(ProductInfo selectedProduct, string sessionKey = null);
    }
}
