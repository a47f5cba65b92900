/*
 * Grants the push notification marketing permission by passing true to the marketing permissions
 * manager each time the task runs. It checks no condition and leaves the execution context and the
 * parameters unchanged.
 */
using OneApp.Core.Interfaces.Loading;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Interfaces.Managers;
using System.Threading.Tasks;
using System.Threading;

namespace OneApp.Application.Providers.ProductSetup.Tasks.PushMarketing;


public class PushPermissionTask : SetupTask<bool>
{
    private readonly IMarketingPermissionsManager _marketingPermissionsManager;

    public PushPermissionTask(IMarketingPermissionsManager marketingPermissionsManager, IAppLoader appLoader) : base(appLoader)
    {
        _marketingPermissionsManager = marketingPermissionsManager;
    }

    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        await _marketingPermissionsManager.SetPushNotificationMarketingPermissionAsync(true);
    }
}
