using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ListeningPosition;

/// <summary>
/// Runs the latency step only when a Zaldelio 50 or 90 is included and the product software is 2.5.4
/// or newer.
/// </summary>
public class DetermineZaldelioLatencyTask(IAppLoader appLoader) : SetupTask<bool>(appLoader)
{
    protected override void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
    {
        base.OnExecute(parameters, executionContext);
        if (!parameters.HasIncludedZaldelio50OrZaldelio90)
        {
            executionContext.SkipCurrentComponent = true;
            return;
        }

        var softwareVersionOk = Version.TryParse(parameters.Product.ProductInfo.SoftwareVersion, out var productVersion);
        var minimumCompatVersion = new Version(2, 5, 4);
        // When the version does not parse, productVersion is null, and a null compares as less, so
        // the step is skipped.
        if (productVersion < minimumCompatVersion)
        {
            executionContext.SkipCurrentComponent = true;
        }
    }
}
