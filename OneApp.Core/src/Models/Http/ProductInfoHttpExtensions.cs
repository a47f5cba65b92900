using System.Net.Http;
using OneApp.Core.Models.Product;

namespace OneApp.Core.Models.Http;

public static class ProductInfoHttpExtensions
{
    /// <summary>
    /// The header in which a BNR product names itself (its Jabber id).
    /// </summary>
    private const string DeviceJidHeader = "Device-Jid";

    /// <summary>
    /// Checks that a BNR response came from this product: the device id in the response header
    /// must equal the product's Jabber id (ignoring case). Without a header value, or without a
    /// Jabber id on the product, it cannot tell.
    /// </summary>
    public static HttpVerificationResult VerifyBnrHttpResponseHeader(this ProductInfo productInfo, HttpResponseMessage message, out string? responseDeviceJid)
    {
        responseDeviceJid = message?.Headers.TryGetValues(DeviceJidHeader, out var values) == true ? values.FirstOrDefault() : null;

        if (string.IsNullOrWhiteSpace(responseDeviceJid) || string.IsNullOrEmpty(productInfo?.JabberId))
        {
            return HttpVerificationResult.UnableToDetermine;
        }

        return string.Equals(productInfo.JabberId, responseDeviceJid, StringComparison.OrdinalIgnoreCase)
            ? HttpVerificationResult.VerifiedProduct
            : HttpVerificationResult.Mismatch;
    }
}
