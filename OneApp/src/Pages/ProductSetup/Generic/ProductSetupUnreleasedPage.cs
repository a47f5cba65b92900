/*
 * Shows the bound body text as a red, wrapping label on a fixed archetype page.
 */
using Microsoft.Maui;
using Microsoft.Maui.Graphics;
using OneApp.Controls.Views.Labels;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.ProductSetup.Generic;

namespace OneApp.Pages.ProductSetup.Generic;

public class ProductSetupUnreleasedPage : FixedArchetype
{
    private ProductSetupUnreleasedViewModel _viewModel;
    public ProductSetupUnreleasedPage(ProductSetupUnreleasedViewModel viewModel) : base(viewModel)
    {
        _viewModel = viewModel;
        SetupBody();
    }

    private void SetupBody()
    {
        var productSetupUnreleasedBodyLabel = new B11Label
        {
            TextColor = Colors.Red
        };
        // Binds the label's Text by name, so the value comes from the page's binding context.
        productSetupUnreleasedBodyLabel.SetBinding(Microsoft.Maui.Controls.Label.TextProperty, nameof(_viewModel.Body));
        productSetupUnreleasedBodyLabel.MaxLines = 0;
        productSetupUnreleasedBodyLabel.Margin = new Thickness(16, 0);
        // The label alone is the page content, with 16-unit horizontal margins and no wrapping
        // layout.
        Container = productSetupUnreleasedBodyLabel;
    }
}
