/*
 * Accepts the product's terms and conditions only when they are not already accepted. It first
 * reads the current state and returns true if Allowed is set; otherwise it posts the acceptance,
 * returns whether that succeeded and logs a warning with the error message on failure.
 */
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Product;
using OneApp.Logging;
using OneApp.Mozart.Api.Setup;
using OneApp.Utilities.ErrorHandling;

namespace OneApp.Mozart.Managers.Setup;

internal class MozartTermsManager : IProductTermsManager
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(MozartTermsManager));

    private readonly MozartSetupApi _setupApi;

    public MozartTermsManager(MozartSetupApi setupApi)
    {
        _setupApi = setupApi;
    }

    public async Task<bool> UpdateTermsAndConditionsAsync()
    {
        var termsAndConditionsResponse = await _setupApi.GetTermsAndConditionsAsync();
        if (termsAndConditionsResponse?.Result?.Allowed == true)
        {
            // ok, already allowed, let's not post to api
            return true;
        }

        // A null or failed read response is treated the same as terms that are not yet allowed, so
        // the update is posted.
        var updateResponse = await _setupApi.UpdateTermsAndConditionsAsync();
        if (updateResponse?.IsSuccessful == true)
        {
            return true;
        }

        _logger.Warn("Failed to accept terms on product. Message: " + updateResponse?.ResponseError?.Message);
        return false;
    }
}
