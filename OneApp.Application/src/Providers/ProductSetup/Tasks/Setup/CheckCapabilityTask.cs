/*
 * Setup task that tests the product type's capabilities with a configurable predicate and, when
 * the predicate fails, tells the execution context to skip either the current component or the
 * whole current phase.
 */
using System;
using OneApp.Application.Factories;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models.Product.Capability;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Setup;

public class CheckCapabilityTask : SetupTask<bool>
{
    public CheckCapabilityTask(IAppLoader appLoader)
        : base(appLoader)
    {
    }

    public bool SkipComponent { get; set; }

    /// <summary>
    /// The default predicate accepts every capability set, so a task left unconfigured never skips
    /// anything.
    /// </summary>
    public Func<Capabilities, bool> CheckFunc { get; set; } = _ => true;

    protected override void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
    {
        var productType = ProductTypeFactory.GetByProductInfo(parameters.ProductInfo);
        if (productType == null)
        {
            return;
        }

        if (CheckFunc(productType.Capabilities))
        {
            return;
        }

        // Example: a failing check with SkipComponent left false skips the entire phase, not just
        // one component.
        if (SkipComponent)
        {
            executionContext.SkipCurrentComponent = true;
        }
        else
        {
            executionContext.SkipCurrentPhase = true;
        }
    }
}
