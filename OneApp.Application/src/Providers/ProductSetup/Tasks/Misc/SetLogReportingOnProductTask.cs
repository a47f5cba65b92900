/*
 * Turns on automatic anonymous log reporting on the product during setup. It uses the same gate as
 * the credentials task: a null product, or one without BNR support, returns with nothing done. An
 * unreachable product sets a connection-failed ErrorMessage and throws SetupTaskException.
 */
using System.Threading;
using System.Threading.Tasks;
using OneApp.Application.Factories;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.Messaging;
using OneApp.Strings;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Factories;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Misc;

public class SetLogReportingOnProductTask : SetupTask<bool>
{
    public SetLogReportingOnProductTask(IAppLoader appLoader)
        : base(appLoader)
    {
    }

    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext,
        CancellationToken cancellationToken = default)
    {
        var product = parameters.Product;
        product?.ThrowSetupExceptionIfParameterIsNull("Product", "Needed parameter was null for SetLogReportingOnProductTask");

        if (!(parameters.Product?.ProductType.Capabilities.BnrCapabilities.SupportsBnr ?? false))
        {
            return;
        }

        if (!await parameters.Product.ConnectionManager.PingAsync())
        {
            ErrorMessage = SetupErrorMessageFactory.GeneralErrorMessageFactory.ConstructConnectionFailedMessage();
            throw new SetupTaskException("Ping to product failed");
        }

        if (parameters.IsFromSettings)
        {
            // Set only for setup started from settings.
            ProgressMessage = new MessageBlock(FeatureResources.ProductSetupApplyingInformation);
        }

        // Not wrapped in a try/catch, so any failure while enabling reporting propagates and fails
        // the task.
        await parameters.Product.Logging.SetAutomaticAnonymousLogReportingAsync(true);
    }
}
