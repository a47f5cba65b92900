/*
 * Holds developer-only search tools for the product selector. These are a search bar that starts
 * hidden and is shown or hidden by a flask item in the right navigation items, and a filter over
 * product setups that matches on display name. Each change of search text runs Filter and passes
 * the matching setups as a list to FilteredProductsCommand, which the owner must set to receive
 * them. Load and Unload forward to the search bar's own lifecycle.
 */
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using OneApp.Controls.ViewModels.ListItems.Group;
using OneApp.Controls.ViewModels.Search;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Managers;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Common.Menus;
using OneApp.Core.Models.Product;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Filtering;
using System;
using System.Collections.Generic;
using System.Linq;

namespace OneApp.PageModels.Features.Products.Selector;
using ProductSetup = OneApp.Core.Models.Product.ProductSetup;

public class AddProductSelectProductDeveloperToolbox
{
    public AddProductSelectProductDeveloperToolbox()
    {
        DeveloperSearchBarVM = new SearchBarViewModel()
        {
            IsVisible = false,
            SearchChangedCommand = new Command<string>(SearchForProducts)
        };
        DeveloperSearchBarVM.SearchInputViewModel.Placeholder = "Developer only...";

        Filter = new ItemsFilter<ProductSetup>(FilterSearch);

        RightNavigationItems = new List<NavigationItem>()
        {
            new NavigationItem(
                Core.Models.Images.ImageType.Flask,
                new RelayCommand(() => { DeveloperSearchBarVM.IsVisible = !DeveloperSearchBarVM.IsVisible; })
            )
        };
    }

    /// <summary>
    /// True only when the static build type is Development.
    /// </summary>
    public bool IsDeveloping => StaticBuildTypeManager.CurrentBuildType == Core.Models.Common.BuildTypes.Development;

    public List<NavigationItem> RightNavigationItems { get; }

    public ItemsFilter<ProductSetup> Filter { get; }

    public SearchBarViewModel DeveloperSearchBarVM { get; }

    /// <summary>
    /// Set by the owner; it receives the list of matching setups after every change to the search
    /// text.
    /// </summary>
    public RelayCommand<List<ProductSetup>> FilteredProductsCommand { get; set; }

    public void Load()
    {
        DeveloperSearchBarVM.OnLoad();
    }

    public void Unload()
    {
        DeveloperSearchBarVM.OnUnload();
    }

    private void SearchForProducts(string searchText)
    {
        var results = Filter.Filter(searchText).ToList();
        // If no command has been set, the results are simply dropped.
        FilteredProductsCommand?.TryExecute(results);
    }

    /// <summary>
    /// Case-insensitive substring match: the text "pl" matches a product named "Play Case". A
    /// product with a null display name never matches.
    /// </summary>
    private bool FilterSearch(string searchText, ProductSetup product)
    {
        return product.DisplayName?.ToLower().Contains(searchText?.ToLower()) ?? false;
    }
}
