/*
 * Pushes stored credentials to the product during setup, but only when the product's capabilities
 * report SupportsBnr; other products end the task with nothing done. The product must answer a
 * ping before anything is written. A failed ping sets a connection-failed ErrorMessage and throws
 * SetupTaskException. A failure inside the credentials manager is logged and swallowed, so the
 * setup carries on.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Application.Factories;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.Messaging;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Factories;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Misc;

public class SetCredentialsOnProductTask : SetupTask<bool>
{
    private readonly ICredentialsManager _credentialsManager;

    public SetCredentialsOnProductTask(ICredentialsManager credentialsManager, IAppLoader appLoader)
        : base(appLoader)
    {
        _credentialsManager = credentialsManager;
    }

    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext,
        CancellationToken cancellationToken = default)
    {
        var product = parameters.Product;
        product?.ThrowSetupExceptionIfParameterIsNull("Product", "Needed parameter was null for SetCredentialsOnProductTask");

        // A null product makes the whole expression false, so the task returns quietly instead of
        // failing.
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
            // The progress text is replaced only when setup started from settings; otherwise
            // ProgressMessage is left as it was.
            ProgressMessage = new MessageBlock(FeatureResources.ProductSetupSettingCredentials);
        }

        // Unlike the ping failure above, errors from the credentials manager are logged and not
        // rethrown, so they never fail the task.
        try
        {
            await _credentialsManager.SetCredentialsOnProductAsync(parameters.Product);
        }
        catch (Exception e)
        {
            Logger.Error(e, "Error setting credentials in product");
        }
    }
}
