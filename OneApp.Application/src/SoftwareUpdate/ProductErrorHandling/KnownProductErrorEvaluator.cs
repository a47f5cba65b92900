/*
 * Classifies a product's info against known serial-number errors for a single product type. An
 * exact serial match is checked first and wins. A serial inside the listed ranges counts only when
 * the software version is below 5.7.4. Anything else, including null info, gives a None
 * evaluation.
 */
using System;
using OneApp.Application.Factories;
using OneApp.Core.Extensions;
using OneApp.Core.Models.Product;
using OneApp.Logging;

namespace OneApp.Application.SoftwareUpdate.ProductErrorHandling;

public class KnownProductErrorEvaluator
{
    private static readonly Version _exWithSerialNumberErrorFixVersion = new Version(5, 7, 4);
    public const string InvalidSerialNumber_RightEXEarbud = "22445978";
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("KnownProductErrorEvaluator");

    /// <summary>
    /// Returns a None evaluation for null info or any product type other than TelveRoEX.
    /// </summary>
    public KnownProductErrorEvaluation EvaluateProduct(ProductInfo productInfo)
    {
        if (productInfo != null)
        {
            if (ProductTypeFactory.GetByProductInfo(productInfo).Equals(ProductTypeFactory.AllProducts.TelveRoEX))
            {
                if (productInfo.Serial == InvalidSerialNumber_RightEXEarbud)
                {
                    return new KnownProductErrorEvaluation(KnownProductErrorsEnum.EXRightEarbudHaveWrongSerialNumber);
                }
                // Version gate example: an in-range serial on 5.7.3 gives the
                // might-have-wrong-serial error, while on 5.7.4 or later it falls through to None.
                if (KnownProductErrorSerials.EX_RightEarbudHasWrongSerialSerials(productInfo.Serial) && productInfo.ProductSoftwareVersion() < _exWithSerialNumberErrorFixVersion)
                {
                    return new KnownProductErrorEvaluation(KnownProductErrorsEnum.EXRightEarbudMightHaveWrongSerialNumber);
                }
            }
        }
        else
        {
            _logger.Error("No product info, means we cannot determine if we need to force update.");
        }
        return new KnownProductErrorEvaluation();
    }
}
