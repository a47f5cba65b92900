/*
 * Builds a device selection list page whose rows use radio action cells. Its header holds an
 * explanatory label and a search field bound to the page model's search entry view model.
 */
using System;
using Microsoft.Maui.Controls;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.ListItems.FormField;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.PUC;
using OneApp.Strings;

namespace OneApp.Pages.Products.puc;

public class PUCDeviceListPage : ListArchetype
{
    readonly PUCDeviceListPageModel _pageModel;

    public PUCDeviceListPage(PUCDeviceListPageModel pageModel) : base(pageModel)
    {
        _pageModel = pageModel;

        PrepareUIElements();
    }

    /// <summary>
    /// Supplies RadioActionCell as this page's action view type in place of the base one.
    /// </summary>
    public override Type ActionViewType => typeof(RadioActionCell);

    void PrepareUIElements()
    {
        var headerGrid = new Grid
        {
            RowDefinitions = new RowDefinitionCollection
            {
                new()
                {
                    Height = GridLength.Auto
                },
                new()
                {
                    Height = GridLength.Star
                },
                new()
                {
                    Height = GridLength.Auto
                }
            },
        };

        var navigationContainer = new StackLayout
        {
            Margin = new Thickness(SharedDimens.Spacing16, SharedDimens.Spacing8)
        };

        // Column 0 and row 0 place the stack with the label and search field in the top,
        // auto-height row of the grid.
        headerGrid.Add(navigationContainer, 0, 0);

        var searchInfoLabel = new B11Label
        {
            MaxLines = 0,
            Text = FeatureResources.ConnectedDeviceSelectDeviceForBelsabex
        };

        navigationContainer.Children.Add(searchInfoLabel);


        // The search field gets its binding context directly, not through a name binding, so it
        // always uses SearchEntryViewModel whatever context the header inherits.
        var searchField = new EventlessEntryInput
        {
            Margin = 0,
            BindingContext = _pageModel.SearchEntryViewModel
        };

        navigationContainer.Children.Add(searchField);

        AddToHeader(headerGrid);
    }
}
