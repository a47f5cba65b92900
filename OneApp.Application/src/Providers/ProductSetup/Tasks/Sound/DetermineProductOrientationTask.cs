using OneApp.Application.Factories;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Sound;

/// <summary>
/// Determines whether the product should go through the orientation phase in the setup process
/// </summary>
public class DetermineProductOrientationTask : SetupTask<bool>
{
    #region Constructors

    /// <summary>
    /// Instantiates a DetermineProductOrientationTask
    /// </summary>
    public DetermineProductOrientationTask(IAppLoader appLoader) : base(appLoader)
    {
    }

    #endregion

    #region Overrides

    /// <inheritdoc />
    protected override void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
    {
        // Only an explicit false skips the orientation phase; an unknown product type, which gives
        // null, leaves the phase running.
        if (ProductTypeFactory.GetByProductInfo(parameters.ProductInfo)?.Capabilities.SetupCapabilities.SupportsProductOrientation == false)
        {
            executionContext.SkipCurrentPhase = true;
        }
    }

    #endregion
}
