/*
 * A list page that shows selectable products in a two-column grid, with a header card bound to the
 * view model's HeaderProduct. The constructor lays out the collection view and the header before
 * assigning PageContainerGrid as Content. In developer mode it then lays a search bar over that
 * grid.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using OneApp.Controls.Components.DataSource.Items;
using OneApp.Controls.Helpers;
using OneApp.Controls.Views.Search;
using OneApp.Core.Models.Headers;
using OneApp.Core.Models.Views;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.Products.Selector;
using OneApp.PageModels.Interfaces;
using OneApp.PageModels.Shared;
using OneApp.Styles;
using OneApp.Utilities.Collections;
using OneApp.Utilities.Constants;
using OneApp.Views.Cells;
using System;

namespace OneApp.Pages.Products.Selector;

public class AddProductSelectProductPage : ListArchetype
{
    private readonly AddProductSelectProductViewModel _viewModel;
    private readonly Grid _headerContainer = new();

    public AddProductSelectProductPage(AddProductSelectProductViewModel model) : base(model)
    {
        _viewModel = model;

        SetupContainer();
        SetupHeader();
        Content = PageContainerGrid;
        SetupDeveloperSearchBar();
    }
    
    /// <summary>
    /// This is async void, so the override returns to the caller before the view model's iOS
    /// foreground work has finished.
    /// </summary>
    protected override async void OnEnteringForeground_iOSOnly()
    {
        await _viewModel.ReturningFromBackgroundIOSAsync();
    }

    /// <summary>
    /// Items in the list are rendered as AddProductCell.
    /// </summary>
    public override Type ActionViewType => typeof(AddProductCell);

    private void SetupContainer()
    {
        // Two columns flow vertically, with an 8-unit horizontal gap and no vertical gap between
        // rows.
        CollectionView.ItemsLayout = new GridItemsLayout(2, ItemsLayoutOrientation.Vertical)
        {
            HorizontalItemSpacing = 8,
            VerticalItemSpacing = 0
        };

        Unfinished.Maintenance.TODO("TELNEMEX-1604: Will change the padding of the title as well...");
        CollectionView.Margin = new Thickness(16,0, 16, 0);
    }


    private void SetupHeader()
    {
        var headerProduct = new AddProductHeaderView();
        // The header's context is the view model's HeaderProduct. When that value is null,
        // AddProductHeaderView hides itself through its OnBindingContextChanged.
        headerProduct.SetBinding(BindingContextProperty, nameof(AddProductSelectProductViewModel.HeaderProduct));

        _headerContainer.Children.Add(headerProduct);
        AddToHeader(_headerContainer);
    }

    private void SetupDeveloperSearchBar()
    {
        // The search bar exists only while the developer toolbox is in developing mode. It is
        // added after Content is set and fills PageContainerGrid.
        if (_viewModel.DeveloperToolbox.IsDeveloping)
        {
            AppSearchBar searchBar = new AppSearchBar
            {
                VerticalOptions = LayoutOptions.Center,
                Padding = new Thickness(Controls.Styles.SharedDimens.Spacing16, Controls.Styles.SharedDimens.Spacing8),
                BackgroundColor = RalvinexColors.RalvinexYellow
            };
            searchBar.AttachViewModel(_viewModel.DeveloperToolbox.DeveloperSearchBarVM);
            PageContainerGrid.AddToGridAndFill(searchBar);
        }
    }
}
