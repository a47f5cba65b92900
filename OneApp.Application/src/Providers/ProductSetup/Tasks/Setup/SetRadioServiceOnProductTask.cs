/*
 * Runs only when the RalvinexRadio feature is enabled for the product's info and type; otherwise
 * it skips the current component. It reads the current radio service and, when that is exactly
 * "RalvinexRadio", asks the radio service manager to change the product's service using
 * SourceType.TuneIn.
 */
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Models.Feature;
using System;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Core.Models.Playback;
using OneApp.Logging;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Setup;

/// <summary>
/// Sets the radio service on the product, but only when RalvinexRadio is enabled and is the user's
/// chosen service.
/// </summary>
public class SetRadioServiceOnProductTask : SetupTask<bool>
{
    private IRadioServiceManager _radioServiceManager;
     static readonly   ILogger _logger = LoggerFactory.CreateLogger(nameof(SetRadioServiceOnProductTask));

    public SetRadioServiceOnProductTask(IRadioServiceManager radioServiceManager, IAppLoader appLoader) :
        base(appLoader)
    {
        _radioServiceManager = radioServiceManager;
    }


    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        // Every exception, from the feature check through the service change, is logged as a
        // warning and swallowed, so the task completes normally.
        try
        {
            var isRalvinexRadioEnabled =
                ProductFeatures.RalvinexRadio.IsEnabled(parameters.Product?.ProductInfo, parameters.Product?.ProductType);
            if (!isRalvinexRadioEnabled)
            {
                executionContext.SkipCurrentComponent = true;
                return;
            }

            var currentService = await _radioServiceManager.GetRadioServiceAsync();
            _logger.Debug(() => $"current radio service is {currentService}");
            // String == is ordinal and case-sensitive, so any other value, including null, falls
            // through to the info log.
            if (currentService == "RalvinexRadio")
            {
                // If the current radio service is RalvinexRadio, we need to set it on product
                _logger.Debug(() => $"product is not null {parameters.Product == null}");
                // The returned result is only logged; it does not affect the execution context.
                var res = await _radioServiceManager.ChangeRadioServiceForProductAsync(parameters.Product,
                    SourceType.TuneIn);
                _logger.Debug(() => $"Radio service changed to RalvinexRadio: {res}");
                return;
            }
            _logger.Info("User is currently not have beoradio as chosen service");
        }
        catch (Exception e)
        {
            _logger.Warn($"Not able to set radio service on product: {parameters?.Product} - Error: {e}");
        }
    }
}
