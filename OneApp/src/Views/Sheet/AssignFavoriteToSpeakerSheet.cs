/*
 * Builds a sheet for assigning a favourite to a speaker. It has a header with the model's headline
 * and product image, one command cell for each entry in the model's command cell list, and a
 * button container at the bottom. The model receives a command that dismisses the sheet, so both
 * the model and the button container close it through the same path. Speaker preset information is
 * loaded when the sheet opens, not while it is built.
 */
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Buttons.Containers;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Sheets;
using OneApp.Controls.Views.Text;
using OneApp.Core.Models.Products;
using OneApp.Strings;
using OneApp.Styles;
using OneApp.ViewModels.Sheet;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;

namespace OneApp.Views.Sheet;

class AssignFavoriteToSpeakerSheet : SheetBase
{
    private const int ImageSize = 48;

    private readonly AssignFavoriteToSpeakerSheetModel _model;

    public AssignFavoriteToSpeakerSheet(AssignFavoriteToSpeakerSheetModel model)
    {
        _model = model;

        // Assigned before any view is built, so the model can close the sheet through
        // DismissRequested as soon as it exists.
        _model.RequestSheetDimissedFromModelCommand = new RelayCommand(DismissRequested);

        var rootStackLayout = new StackLayout();

        Content = rootStackLayout;

        var headerView = CreateHeaderView(model);
        rootStackLayout.Add(headerView);

        var itemsLayout = SetupItems();
        rootStackLayout.Add(itemsLayout);

        var buttonContainer = new ListSheetButtonContainer(new RelayCommand(DismissRequested))
        {
            SecondaryText = FeatureResources.GeneralCancel,
            SecondaryCommand = new RelayCommand(() => { })
        };

        rootStackLayout.Add(buttonContainer);
    }

    public override void Closed(bool isCancelled)
    {
    }

    public override async void Opened()
    {
        // Runs each time the sheet opens. The model decides whether loading is actually needed.
        await _model.LoadSpeakerPresetInformationIfNeededAsync();
    }

    private View CreateHeaderView(AssignFavoriteToSpeakerSheetModel model)
    {
        const int spacing = 0;

        var grid = new Grid
        {
            ColumnSpacing = spacing,
            Padding = new Thickness(0, 8, 0, 16)
        };

        // The headline takes the remaining width, the image gets a fixed 48, and a 16-wide empty
        // column keeps the image off the right edge.
        grid.ColumnDefinitions = new ColumnDefinitionCollection
        {
            new() { Width = GridLength.Star },
            new() { Width = ImageSize },
            new() { Width = 16 }
        };

        var headlineView = new RalvinexHeadline(model.HeadlineVM);

        grid.Add(headlineView, 0, 0);

        var imageView = new CustomImage
        {
            WidthRequest = ImageSize,
            ProductInfo = model.ProductInfo,
            VerticalOptions = LayoutOptions.End
        };

        grid.Add(imageView, 1, 0);

        return grid;
    }

    private StackLayout SetupItems()
    {
        var rootStackLayout = new StackLayout();

        // Cells are created once, in the constructor. Entries added to the collection later are
        // not shown by this loop.
        foreach (var commandCell in _model.AssignFavoriteCommandCells)
        {
            var listCell = new OneApp.Controls.Views.ListItems.Actions.CommandActionCell(commandCell);
            rootStackLayout.Children.Add(listCell);
        }

        return rootStackLayout;
    }

    /// <summary>
    /// Shared by the model's command and the button container, so both close the sheet through the
    /// base sheet's dismissal.
    /// </summary>
    private async void DismissRequested() => await RequestDismissFromSheetAsync();
}
