/*
 * Skips part of setup when the product's software fails a check. CheckFunc is applied to the
 * software of the product type found from the product info. A false result skips the current
 * component if SkipComponent is set, otherwise the whole phase.
 */
using OneApp.Core.Models.Product;
using OneApp.Application.Factories;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using System;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Setup;

public class CheckProductSoftwareTask : SetupTask<bool>
{
    /// <summary>
    /// The default accepts any software, so nothing is skipped unless a caller replaces this
    /// function.
    /// </summary>
    public Func<ProductSoftware, bool> CheckFunc { get; set; } = (c) => true;

    public CheckProductSoftwareTask(IAppLoader appLoader) : base(appLoader)
    {
    }

    public bool SkipComponent { get; set; }

    protected override void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
    {
        var productType = ProductTypeFactory.GetByProductInfo(parameters.ProductInfo);

        // When no product type is found, the check is not run and nothing is skipped.
        if(productType != null && CheckFunc(productType.ProductSoftware) == false)
        {
            if(SkipComponent)
            {
                executionContext.SkipCurrentComponent = true;
            }
            else
            {
                executionContext.SkipCurrentPhase = true;
            }
            
        }
    }
}
