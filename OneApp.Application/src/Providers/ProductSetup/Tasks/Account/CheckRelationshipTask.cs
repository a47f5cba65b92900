/*
 * Decides whether product setup runs in User or Owner mode and stores the result in the execution
 * context's Mode. It first asks the account manager whether the product exists on another account.
 * It then gets a cloud connection status, derived from the discovery method for products that
 * support Mozart or queried from the product cloud connector for all others. GetSetupModeAsync
 * combines these two values. For Mozart products that end up in User mode, it also fills in a
 * default placement.
 */
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Managers.Commands;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Managers;
using OneApp.Core.Models;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.Product;
using OneApp.Logging;
using OneApp.Utilities.Factories;
using System;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Account;

public class CheckRelationshipTask : SetupTask<bool>
{
    private static ILogger _logger = LoggerFactory.CreateLogger("CheckRelationshipTask");

    private readonly IProductCloudConnector _productCloudConnector;
    private readonly IAccountManager _accountManager;
    private readonly IDialogService _dialogService;

    public CheckRelationshipTask(IProductCloudConnector productCloudConnector, IAccountManager accountManager, IDialogService dialogService, IAppLoader appLoader) : base(appLoader)
    {
        _productCloudConnector = productCloudConnector;
        _accountManager = accountManager;
        _dialogService = dialogService;
    }

    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        var product = parameters.Product;
        // Returns without writing Mode when there is no product or the product is on AP, so
        // neither the account check nor the cloud status call happens in those cases.
        if (product == null || parameters.IsOnAP)
        {
            _logger.Info($"Either no product is available or the product is on AP (isOnAP = {parameters.IsOnAP})");
            return;
        }

        // A previously decided owner flow is kept, and Mode is not written.
        if (parameters.IsOwnerSetupFlow)
        {
            _logger.Info("An Owner setup flow has already been decided on.");
            return;
        }
        // This runs before either branch, and if it throws SetupTaskException, Mode is left
        // unchanged.
        var isOnAnotherAccount = await IsOnAnotherAccountAsync(parameters);
        _logger.Info($"Is the product on another account = {isOnAnotherAccount}");

        if (product.ProductType.Capabilities.TypeCapabilities.SupportsMozart)
        {
            // No cloud call is made for Mozart products: discovery via CloudMqtt counts as
            // Connected, and any other discovery method counts as NotConnected.
            var connectionStatus = parameters.DiscoveryMethod == DiscoveryMethod.CloudMqtt
                               ? CloudConnectionStatus.Connected
                               : CloudConnectionStatus.NotConnected;

            executionContext.Mode = await GetSetupModeAsync(connectionStatus, isOnAnotherAccount);

            // Placement defaults are filled in only for Mozart products that end up in User mode;
            // the non-Mozart branch never calls this method.
            if (executionContext.Mode == SetupMode.User)
            {
                PopulateLocalProductInfoForUserSetup(product);
            }
        }
        else
        {
            var connectionStatus = await _productCloudConnector.GetProductCloudConnectionStatusAsync(product);

            executionContext.Mode = await GetSetupModeAsync(connectionStatus, isOnAnotherAccount);
        }

        _logger.Info($"This setup will run as {executionContext.Mode}");
    }

    private async Task<SetupMode> GetSetupModeAsync(CloudConnectionStatus connectionStatus, bool isOnAnotherAccount)
    {
        // Debug builds ignore isOnAnotherAccount. A Connected product waits 1.5 seconds and then
        // prompts for a flow, where a true answer gives User. Every other Debug case gives Owner.
        if (StaticBuildTypeManager.CurrentBuildType == BuildTypes.Debug)
        {
            if (connectionStatus == CloudConnectionStatus.Connected)
            {
                await Task.Delay(1500);
                if (await _dialogService.ShowPromptAsync("Choose the flow you want to start", "Developer only", "User", "Owner", false))
                {
                    return SetupMode.User;
                }
            }
            return SetupMode.Owner;
        }

        // Outside Debug builds, User is chosen only when the product is both on another account
        // and Connected. For example, isOnAnotherAccount true with NotConnected gives Owner, and
        // false gives Owner whatever the status.
        if (isOnAnotherAccount)
        {
            return connectionStatus == CloudConnectionStatus.Connected
                ? SetupMode.User
                : SetupMode.Owner;
        }

        return await Task.FromResult(SetupMode.Owner);
    }

    private async Task<bool> IsOnAnotherAccountAsync(SetupParameters parameters)
    {
        try
        {
            return await _accountManager.ExistsOnAnotherAccountAsync(parameters.ProductInfo);
        }
        catch (Exception e)
        {
            // Any exception from the account manager is reported as a connection failure:
            // ErrorMessage is set, a warning is logged, and a SetupTaskException wrapping the
            // original exception is thrown.
            ErrorMessage = SetupErrorMessageFactory.GeneralErrorMessageFactory.ConstructConnectionFailedMessage();
            Logger.Warn($"Could not check if product existed on another account. Error message: {ErrorMessage}");
            throw new SetupTaskException("Failed to check if the product was on another account", e);
        }
    }

    private void PopulateLocalProductInfoForUserSetup(IProduct product)
    {
        // Only products with a ProductInfo and with placement-based listening modes in their sound
        // capabilities get the Shelf placement; all other products are left unchanged.
        if (product?.ProductInfo != null && product.ProductType.Capabilities.SoundCapabilities.HasPlacementBasedListeningModes)
        {
            product.ProductInfo.Placement = RoomCompensationPlacement.Shelf;
        }
    }
}
