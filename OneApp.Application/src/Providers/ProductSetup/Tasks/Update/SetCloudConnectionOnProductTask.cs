/*
 * Checks that the product answers a ping and, during initial setup, has it connect to the cloud. A
 * null product or a failed ping stops the task with a SetupTaskException and, for the ping, a
 * connection-failed message. In other setup modes the task ends after the ping. Any exception from
 * the cloud connector is replaced by the same message and a new SetupTaskException.
 */
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.Messaging;
using OneApp.Strings;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Factories;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Update;

public class SetCloudConnectionOnProductTask : SetupTask<bool>
{
    private readonly IProductCloudConnector _productCloudConnector;
    
    public SetCloudConnectionOnProductTask(IProductCloudConnector productCloudConnector, IAppLoader appLoader) : base(appLoader)
    {
        _productCloudConnector = productCloudConnector;
    }

    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        parameters.Product.ThrowSetupExceptionIfParameterIsNull(nameof(parameters.Product), $"Needed parameter was null for {nameof(SetCloudConnectionOnProductTask)}");

        // The ping comes first, so an unreachable product fails with the connection message before
        // any cloud work starts.
        if (!await parameters.Product.ConnectionManager.PingAsync())
        {
            ErrorMessage = SetupErrorMessageFactory.GeneralErrorMessageFactory.ConstructConnectionFailedMessage();
            throw new SetupTaskException("Ping to product failed");
        }

        // The progress text is shown only when the task was started from settings.
        if (parameters.IsFromSettings)
        {
            ProgressMessage = new MessageBlock(FeatureResources.ProductSetupSettingCloudConnection);
        }

        try
        {
            if (executionContext.Mode == SetupMode.InitialSetup)
                await _productCloudConnector.ConnectToCloudAsync(parameters.Product);
        }
        catch (Exception)
        {
            // The original exception is not passed on; only the message and the new exception
            // leave the task.
            ErrorMessage = SetupErrorMessageFactory.GeneralErrorMessageFactory.ConstructConnectionFailedMessage();
            throw new SetupTaskException("Cloud connection on product failed");
        }
    }
}
