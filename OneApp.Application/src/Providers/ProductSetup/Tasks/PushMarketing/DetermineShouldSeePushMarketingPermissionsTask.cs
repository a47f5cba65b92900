using System.Threading;
using System.Threading.Tasks;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Models.ProductSetup;
using OneApp.Cloud;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Managers;
using OneApp.Logging;

namespace OneApp.Application.Providers.ProductSetup.Tasks.PushMarketing;

/// <summary>
/// Decides whether the push marketing permission step is shown, and makes sure it is shown at most
/// once.
/// </summary>
public class DetermineShouldSeePushMarketingPermissionsTask : SetupTask<bool>
{
    private static readonly   ILogger                    _logger = LoggerFactory.CreateLogger(nameof(DetermineShouldSeePushMarketingPermissionsTask));
    private readonly IMarketingPermissionsManager _marketingPermissionsManager;
    private readonly IRepository                  _repository;
    private readonly IProductList                 _productList;


    public DetermineShouldSeePushMarketingPermissionsTask(IMarketingPermissionsManager marketingPermissionsManager, IRepository repository, IProductList productList, IAppLoader appLoader) : base(appLoader)
    {
        _marketingPermissionsManager = marketingPermissionsManager;
        _repository = repository;
        _productList = productList;
    }

    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        var marketingPermissionsInfo = await _repository.GetMarketingPermissionsAsync();
        // Having any product already in the list counts as an existing cloud user, which is
        // another reason to show the step.
        var isOneProductAppWithExistingDevicesInDeviceCloud = _productList.Products.Count > 0;

        // We need to make sure that the user has always something in markpermissions in deviceCloud
        // and that they only see it once, because after they have seen it for the first time, we will update their 
        // marketingpermissons and it will be saved in deviceCloud
        
        if (!_marketingPermissionsManager.HasSeenPushMarketingPermissions &&
            (marketingPermissionsInfo == null || 
             marketingPermissionsInfo.PushMarketing?.IsOptIn == true ||
             isOneProductAppWithExistingDevicesInDeviceCloud))
        {
            // We update their setting and sets them as they have seen it
            _marketingPermissionsManager.HasSeenPushMarketingPermissions = true;
        }
        else
        {
            // Skip push marketing permissions and move forth, to not show it
            executionContext.SkipCurrentPhase = true;
        }
    }
}
