/*
 * Checks an HTTP response against the product it was sent to by comparing the device id in the
 * response headers with the product's JabberId, and fills in a missing JabberId from those
 * headers.
 */
namespace OneApp.Dratedex.Helpers
{
    using System.Net.Http;
    using OneApp.Dratedex.Api.Core;
    using OneApp.Core.Models.Http;
    using OneApp.Core.Models.Product;
    using OneApp.Utilities.Extensions;

    internal static class DeviceJidEvaluator
    {
        /// <summary>
        /// A null productInfo skips every check.
        /// </summary>
        internal static void ValidateResponse(HttpResponseMessage message, ProductInfo productInfo, bool assignIfProductHasEmptyJabberId = true)
        {
            if (productInfo == null)
            {
                return;
            }

            // The mismatch check throws before any assignment, so a mismatching header id is never
            // copied onto the product.
            if (productInfo.VerifyBnrHttpResponseHeader(message, out var responseDeviceJid) == HttpVerificationResult.IncorrectProduct)
            {
                var msg = $"The DeviceJid of the product ({productInfo.JabberId}) does not match the DeviceJid returned in headers ({responseDeviceJid})";
                throw new BnrException(BnrErrorCode.IncorrectProductReached, message.RequestMessage?.RequestUri, true, msg);
            }

            if (string.IsNullOrEmpty(productInfo.JabberId) && !string.IsNullOrWhiteSpace(responseDeviceJid))
            {
                if (assignIfProductHasEmptyJabberId)
                {
                    productInfo.JabberId = responseDeviceJid;
                }
            }
        }
    }
}
