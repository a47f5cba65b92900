/*
 * Lays out the product control page for tablets. It wraps the prepared control grid in an outer
 * grid with the product list on the left, a thin divider, and the control content spanning two
 * equal star columns. As a result, the control content gets about half the width and the list
 * about a quarter.
 */
using OneApp.Application.Services;
using OneApp.Core.Logger;
using OneApp.Layouts;
using OneApp.PageModels.ProductControl;
using OneApp.Styles;
using OneApp.ViewModels.ProductSelect;
using OneApp.Views.ProductSelect;

namespace OneApp.Pages.ProductControl;

public class ProductControlTabletPage : ProductControlPage
{
    public ProductControlTabletPage(ProductControlPageModel viewModel) : base(viewModel)
    {
        
    }

    /// <summary>
    /// Instead of using the grid directly as the page content, this places it inside the wrapping
    /// layout.
    /// </summary>
    protected override void SettingContainer(Grid grid)
    {
        // Create a new Grid holding the product list and the control content
        var topTabletGridWrapper = new Grid();
        topTabletGridWrapper.AddColumnDefinition(new ColumnDefinition(GridLength.Star));
        // This column is a fixed one unit wide and holds only the divider line.
        topTabletGridWrapper.AddColumnDefinition(new ColumnDefinition(1));
        topTabletGridWrapper.AddColumnDefinition(new ColumnDefinition(GridLength.Star));
        topTabletGridWrapper.AddColumnDefinition(new ColumnDefinition(GridLength.Star));

        // Add a BoxView for the divider line
        var dividerLine = new BoxView
        {
            BackgroundColor = RalvinexColors.RalvinexBlack,
            VerticalOptions = LayoutOptions.Fill,
            HorizontalOptions = LayoutOptions.Fill
        };
        topTabletGridWrapper.AddWithSpan(dividerLine, 0, 1, 1);

        // The list's view model is resolved from the service container rather than taken from the
        // page model.
        var productList = new MyProductListTabletView(ServiceHelper.GetService<MyProductListTabletViewModel>());
        topTabletGridWrapper.AddWithSpan(productList, 0, 0, 1);

        // Placing the grid in column 2 with a column span of 2 gives it both remaining star
        // columns.
        topTabletGridWrapper.AddWithSpan(grid, 0, 2, 1, 2);
        
        // Set the content of the page to the divided layout
        Content = topTabletGridWrapper;
    }
}
