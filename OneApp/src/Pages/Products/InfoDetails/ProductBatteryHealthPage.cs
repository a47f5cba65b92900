/*
 * Builds a battery page with two stacked sections. The charge limit group holds a title, a hero
 * slider, time-left text and an explanation. The battery health group holds a title, an
 * explanation, a report action cell, an info link, a maximum capacity cell and its explanation.
 * Child views are wired to sub-view-models exposed by the page's view model, either through
 * constructors or through AttachViewModel. The constructor builds the whole layout once, and the
 * slider is kept in a field so the view lifecycle hooks can load and unload it.
 */
using Microsoft.Maui.Controls;
using OneApp.Controls.Helpers;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Sliders.HeroSliders.Variants;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.Products.InfoDetails.ProductAboutViewModels;
using OneApp.Strings;

namespace OneApp.Pages.Products.InfoDetails;

public class ProductBatteryHealthPage : ContentArchetype
{
    readonly ProductBatteryHealthPageViewModel _viewModel;

    /// <summary>
    /// Held as a field and created with the page, so the lifecycle hooks below reach the same
    /// instance that SetupChargeLimit places in the layout.
    /// </summary>
    HeroChargeLimitSlider _heroChargeLimitSlider = new();

    public ProductBatteryHealthPage(ProductBatteryHealthPageViewModel viewModel) : base(viewModel)
    {
        _viewModel = viewModel;

        SetupDesign();
    }

    /// <summary>
    /// Paired with OnViewUnloading: the slider is loaded each time the view loads and unloaded each
    /// time it leaves.
    /// </summary>
    protected override void OnViewLoading()
    {
        _heroChargeLimitSlider.Load();
    }

    protected override void OnViewUnloading()
    {
        _heroChargeLimitSlider.Unload();
    }

    void SetupDesign()
    {
        var stack = new VerticalStackLayout
        {
            Spacing = 0,
        };

        // The call order sets the visual order, so the charge limit group sits above the battery
        // health section.
        SetupChargeLimit(stack);
        SetupBatteryHealthSection(stack);

        Container = stack;
    }

    void SetupChargeLimit(VerticalStackLayout stack)
    {
        var containerStack = new VerticalStackLayout
        {
            Spacing = 0,
        };

        var chargeLimitLabel = new H5Label
        {
            Margin = new Thickness(SharedDimens.Spacing16, SharedDimens.Spacing4),
            Text = FeatureResources.BatteryChargeLimitTitle
        };

        containerStack.Children.Add(chargeLimitLabel);

        _heroChargeLimitSlider.Margin = new(SharedDimens.Spacing8, 0);
        _heroChargeLimitSlider.AttachViewModel(_viewModel.ChargingLimitSliderViewModel);
        containerStack.Children.Add(_heroChargeLimitSlider);

        var timeLabel = new BodyTextView(_viewModel.ChargeLimitTimeLeftLabelVM);

        containerStack.Children.Add(timeLabel);

        var chargeLimitExplanationLabel = new DescriptionView();
        chargeLimitExplanationLabel.AttachViewModel(_viewModel.ChargeLimitExplanationLabelVM);

        containerStack.Children.Add(chargeLimitExplanationLabel);

        stack.Children.Add(containerStack);

        // The binding is on the wrapping stack, so when SupportsChargeLimit is false all four
        // children of the charge limit group are hidden together, while the battery health section
        // stays visible.
        containerStack.SetBinding(IsVisibleProperty, nameof(_viewModel.SupportsChargeLimit));
    }

    /// <summary>
    /// Unlike the charge limit group, these views go straight into the outer stack with no wrapper,
    /// so no single binding can hide them all.
    /// </summary>
    void SetupBatteryHealthSection(VerticalStackLayout stack)
    {
        var batteryHealthHeader = new H5Label
        {
            Margin = new Thickness(SharedDimens.Spacing16, 0),
            Text = FeatureResources.BatteryHealthTitle
        };

        stack.Children.Add(batteryHealthHeader);

        var batteryHealthExplanationBode = new DescriptionView
        {
            Text = FeatureResources.BatteryExplanationText
        };

        stack.Children.Add(batteryHealthExplanationBode);

        var downloadBatteryReportCell = new InfoActionCell(_viewModel.BatteryHealthActionCellVM);

        stack.Children.Add(downloadBatteryReportCell);

        var batteryHealthExplanationLink = new DescriptionView();
        batteryHealthExplanationLink.AttachViewModel(_viewModel.BatteryHealthInfoLabelVM);

        stack.Children.Add(batteryHealthExplanationLink);

        var maximumCapacityCell = new InfoActionCell(_viewModel.MaximumCapacity);

        stack.Children.Add(maximumCapacityCell);

        var maximumCapacityExplanationLink = new DescriptionView
        {
            Text = FeatureResources.BatteryHealthMaximumCapcityExplanation
        };

        stack.Children.Add(maximumCapacityExplanationLink);
    }
}
