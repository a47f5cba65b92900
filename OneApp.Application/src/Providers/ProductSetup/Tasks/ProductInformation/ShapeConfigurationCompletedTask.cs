/*
 * Sets a shape-configuration-completed progress message, then waits two seconds before the task
 * finishes, so the message stays as the task's progress for that time.
 */
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models.Messaging;
using OneApp.Strings;
using OneApp.Application.Models.ProductSetup;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ProductInformation;

public class ShapeConfigurationCompletedTask : SetupTask<Boolean>
{
    public ShapeConfigurationCompletedTask(IAppLoader appLoader) : base(appLoader)
    {

    }

    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        ProgressMessage = new MessageBlock(FeatureResources.ShapeConfigurationCompleted);

        await Task.Delay(2000);
    }
}
