using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models.Product.TVStand;

namespace OneApp.Application.Providers.ProductSetup.Tasks.TVStand;

/// <summary>
/// Reads the stand from the product before calibration. The stand manager keeps the product's
/// proxy link type in step with it, which the later stand-type checks read; the type is also kept
/// in the setup parameters. Without a stand the type is None.
/// </summary>
public class DetermineStandConfigTask(IAppLoader appLoader) : SetupTask<bool>(appLoader)
{
    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        var product = parameters.Product;
        if (product != null)
        {
            var standInfo = await product.TvStand.GetStandInfoAsync();
            parameters.StandType = standInfo is { GotStand: true } ? standInfo.StandType : StandType.None;
            Logger.Info($"Stand type: {parameters.StandType}");
        }
    }
}
