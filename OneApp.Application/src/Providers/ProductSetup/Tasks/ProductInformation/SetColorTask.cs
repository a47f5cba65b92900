/*
 * Applies the color placement and Id from the executor's ColorParameter to both product info color
 * maps. It then registers the product info for synchronization and triggers an update. It
 * refreshes parameters.Color when the Id is found in parameters.Colors, and finally returns the
 * account manager's product cache push.
 */
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Loading;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Core.Models.Content.Color;
using OneApp.Utilities.Extensions;
using OneApp.Application.Models.ProductSetup;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ProductInformation;

/// <summary>
/// Handles user-selected color value
/// </summary>
public class SetColorTask : SetupTask<Boolean>
{
    private readonly IAccountManager _accountManager;

    public SetColorTask(IAccountManager accountManager, IAppLoader appLoader) : base(appLoader)
    {
        _accountManager = accountManager.ThrowIfParameterIsNull(nameof(accountManager));
    }

    protected override Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        ColorParameter? colorParameter = GetParameter<ColorParameter>(executionContext);
        // The color parameter must have been added earlier, for example by
        // SetColorAutomaticallyTask with placement cover.
        colorParameter.ThrowIfParameterIsNull(nameof(colorParameter));

        parameters.ProductInfo.ColorMap ??= [];

        parameters.Product.ProductInfo.ColorMap ??= [];

        String colorId = colorParameter.ColorId;
        parameters.ProductInfo.ColorMap[colorParameter.ColorPlacement] = colorId;

        parameters.Product.ProductInfo.ColorMap[colorParameter.ColorPlacement] = colorId;

        parameters.Product.ProductInfo.RegisterForSynchronization();

        parameters.Product.ProductInfo.TriggerProductUpdate();

        // If Colors is null or holds no entry with this Id, parameters.Color keeps its previous
        // value.
        var color = parameters.Colors?.FirstOrDefault(c => c.ColorId == colorId);
        if (color is not null)
        {
            parameters.Color = new ColorMetadata(colorId, color.ColorCode);
        }

        return _accountManager.PushProductCacheAsync();
    }
}
