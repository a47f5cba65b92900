/*
 * Shows a sheet where the user picks from the view model's RadioGroup list, with a header, a
 * searching indicator and a button container, all bound to or fed by the view model. The list
 * height is capped relative to the screen so the other rows stay on screen. Opened subscribes to
 * the view model's Dismissed event and then calls Load, and Closed reverses both. When the view
 * model raises Dismissed, the sheet asks to be dismissed.
 */
using OneApp.Controls.Helpers;
using OneApp.Controls.Styles;
using OneApp.Controls.ViewModels.ListItems.ActionCell.DataTemplates;
using OneApp.Controls.Views.Buttons.Containers;
using OneApp.Controls.Views.General;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.Sheets;
using OneApp.Core.Models.Animation;
using OneApp.Strings;
using OneApp.ViewModels.Sheet;

namespace OneApp.Views.Sheet;

public class ProductSetupSelectorSheet : SheetBase
{
    /// <summary>
    /// The view model supplies the header, list items and buttons, and drives the Load/Unload
    /// lifecycle.
    /// </summary>
    private readonly ProductSetupSelectorDialogViewModel _viewModel;

    public ProductSetupSelectorSheet(ProductSetupSelectorDialogViewModel viewModel)
    {
        _viewModel = viewModel;

        var headerLabel = new B11Label
        {
            Margin = new Thickness(SharedDimens.Spacing16),
            MaxLines = 0
        };
        headerLabel.AttachViewModel(viewModel.HeaderLabelVM);

        // Converts the display height from pixels to device-independent units, e.g. 2400 px at
        // density 3 gives 800.
        var screenHeight = Microsoft.Maui.Devices.DeviceDisplay.MainDisplayInfo.Height /
                           Microsoft.Maui.Devices.DeviceDisplay.MainDisplayInfo.Density;

        // Each item's cell is chosen per item by ActionCellDataTemplateSelector.
        var groupCollectionView = new CollectionView
        {
            Margin = new Thickness(0, SharedDimens.Spacing16, 0, 0),
            ItemTemplate = new ActionCellDataTemplateSelector(),
            ItemsSource = viewModel.RadioGroup,
            MaximumHeightRequest = screenHeight * 0.5
        };

        var buttonContainer = new BaseButtonContainer
        {
            Margin = new Thickness(0, SharedDimens.Spacing16, 0, 0)
        };

        buttonContainer.SetBindingsForContainer(viewModel.ButtonContainerViewModel);

        // A small 20 by 20 loader that plays beside the searching text.
        var searchingForDevicesAnimation = new AppAnimationView
        {
            AnimationType = LottieAnimationTypes.Loader,
            AutoPlay = true,
            HeightRequest = 20,
            WidthRequest = 20,
            RepeatMode = MPowerKit.Lottie.RepeatMode.Reverse
        };

        var searchingForDevicesLabel = new B11Label
        {
            Text = FeatureResources.ProductSetupSelectorDialogSearchingForSpeakers
        };

        var searchingForDevicesLabelView = new StackLayout
        {
            Margin = new Thickness(0, SharedDimens.Spacing16, 0, 0),
            VerticalOptions = LayoutOptions.Start,
            HorizontalOptions = LayoutOptions.Center,
            Orientation = StackOrientation.Horizontal,
            Children =
            {
                searchingForDevicesAnimation,
                searchingForDevicesLabel
            }
        };


        // Stacked top to bottom: header, options, searching row, buttons.
        var layout = new StackLayout
        {
            Children =
            {
                headerLabel,
                groupCollectionView,
                searchingForDevicesLabelView,
                buttonContainer
            }
        };

        Content = layout;
    }

    public override void Opened()
    {
        _viewModel.Dismissed += OnDismissed;
        // Subscribing before Load means a Dismissed raised during loading still closes the sheet.
        _viewModel.Load();
    }

    public override void Closed(bool isCancelled)
    {
        _viewModel.Dismissed -= OnDismissed;
        // Mirrors Opened, so each open pairs with exactly one unsubscribe and Unload.
        _viewModel.Unload();
    }

    private async void OnDismissed(object sender, EventArgs e)
    {
        await RequestDismissFromSheetAsync();
    }
}
