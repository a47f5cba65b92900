using System;
using System.Linq;
using System.Net.Http;
using OneApp.Core.Models.Http;
using OneApp.Core.Models.Product;
using OneApp.Dratedex.Extensions;

namespace OneApp.Dratedex.Helpers
{
    internal static class ProductInfoHttpExtensions
    {
        private const string DeviceJidHeader = "Device-Jid";

        /// <summary>
        /// Compares the product's JabberId with the "Device-Jid" header of a product's answer,
        /// without case. Either one missing leaves the check undetermined.
        /// </summary>
        internal static HttpVerificationResult VerifyBnrHttpResponseHeader(this ProductInfo productInfo, HttpResponseMessage message, out string responseDeviceJid)
        {
            responseDeviceJid = message?.Headers.GetValuesOrDefault(DeviceJidHeader, Array.Empty<string>()).FirstOrDefault();
            if (string.IsNullOrWhiteSpace(responseDeviceJid) || string.IsNullOrWhiteSpace(productInfo?.JabberId))
            {
                return HttpVerificationResult.UnableToDetermine;
            }

            return string.Equals(productInfo.JabberId, responseDeviceJid, StringComparison.OrdinalIgnoreCase)
                ? HttpVerificationResult.VerifiedProduct
                : HttpVerificationResult.IncorrectProduct;
        }
    }
}
