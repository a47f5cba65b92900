/*
 * Reuses the shared support content view for the factory-reset page model, adding no layout or
 * logic.
 */
using Microsoft.Maui.Controls.Shapes;
using OneApp.Constants;
using OneApp.Layouts;
using OneApp.PageModels.Features.ProductSetup.Support;
using OneApp.Properties;
using OneAppTheming;

namespace OneApp.Pages.ProductSetup.Support;

public class ProductSupportCAFactoryResetView : ProductSupportContentView
{
    /// <summary>
    /// The base constructor receives the model plus a constant true, and this view does no other
    /// setup.
    /// </summary>
    public ProductSupportCAFactoryResetView(ProductSupportCaFactoryResetPageModel viewModel) : base(viewModel, true) { }
}
