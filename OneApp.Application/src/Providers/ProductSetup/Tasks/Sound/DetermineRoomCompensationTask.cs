/*
 * Decides whether setup runs the room compensation phase, reporting the answer only through
 * executionContext.SkipCurrentPhase. It first checks the product type's setup capabilities and
 * then asks the connected product itself. The phase is skipped when the type does not support
 * compensation, when it supports it only once and this is not a first-time setup, when no product
 * is connected, when the product says it cannot compensate, or when that query throws.
 */
using System;
using OneApp.Application.Factories;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Product.Configurations;
using System.Threading;
using System.Threading.Tasks;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Sound;

/// <summary>
/// Determines whether the product should go through a room compensation phase in the setup process
/// </summary>
public class DetermineRoomCompensationTask : SetupTask<bool>
{
    #region Constructors

    /// <summary>
    /// Instantiates a DetermineRoomCompensationTask.
    /// </summary>
    public DetermineRoomCompensationTask(IAppLoader appLoader) : base(appLoader)
    {
    }

    #endregion

    #region Overrides

    /// <inheritdoc />
    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        // Null when the factory finds no product type. In that case both comparisons below are
        // false, so the decision falls through to the product query.
        var capabilities = ProductTypeFactory.GetByProductInfo(parameters.ProductInfo)?.Capabilities.SetupCapabilities;
        if(capabilities?.SupportsRoomCompensation == RoomCompensationType.None 
            || (capabilities?.SupportsRoomCompensation == RoomCompensationType.Once && parameters.StartType != SetupStartType.FirstTime))
        { 
            executionContext.SkipCurrentPhase = true;
            return;
        }

        // A failing product query is logged and treated as "skip", so the setup flow continues
        // without the phase.
        try
        {
            if (parameters.Product is not null)
            {
                var canRoomCompensate = await parameters.Product.RoomCompensation.CanRoomCompensateAsync();
                // A false answer from the product skips the phase; true leaves it enabled.
                executionContext.SkipCurrentPhase = !canRoomCompensate;
            }
            else
            {
                executionContext.SkipCurrentPhase = true;
            }
        }
        catch (Exception ex)
        {
            Logger.Warn($"Unable to get room compensation info from product {ex}");
            executionContext.SkipCurrentPhase = true;
        }
    }

    #endregion
}
