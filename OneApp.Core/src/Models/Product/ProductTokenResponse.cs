/*
 * Carries two settable strings, DeviceToken and ErrorModel, both starting as empty strings.
 */
namespace OneApp.Core.Models.Product;

public class ProductTokenResponse
{
    public ProductTokenResponse()
    {
        DeviceToken = string.Empty;
        ErrorModel = string.Empty;
    }

    public string DeviceToken { get; set; }

    public string ErrorModel { get; set; }
}
