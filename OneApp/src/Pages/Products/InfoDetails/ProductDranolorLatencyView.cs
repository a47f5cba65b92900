/*
 * Builds a latency view from one stack with zero spacing, which becomes the page container. It
 * holds a body text at the top, then two form fields, one for wired and one for wireless latency.
 * Each form field gets its own sub-view-model as binding context.
 */
using OneApp.Controls.Helpers;
using OneApp.Controls.Views.ListItems.FormField;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.Products.InfoDetails;

namespace OneApp.Pages.Products.InfoDetails;

public class ProductDranolorLatencyView : ContentArchetype
{
    readonly ProductDranolorLatencyViewModel _viewModel;
    StackLayout _container = new StackLayout();

    public ProductDranolorLatencyView(ProductDranolorLatencyViewModel viewModel) : base(viewModel)
    {
        _viewModel = viewModel;

        // The call order fixes the layout, so the explanatory text sits above the two entries.
        SetupLatencyLabel();

        SetupEntries();

        _container.Spacing = 0;
        Container = _container;
    }

    void SetupLatencyLabel()
    {
        var latencyLabel = new BodyTextView(_viewModel.BodyText);
        _container.Children.Add(latencyLabel);
    }

    void SetupEntries()
    {
        var wiredEntry = new FormFieldView
        {
            BindingContext = _viewModel.WiredLatency
        };

        _container.Children.Add(wiredEntry);

        var wirelessEntry = new FormFieldView
        {
            BindingContext = _viewModel.WirelessLatency
        };

        _container.Children.Add(wirelessEntry);
    }
}
