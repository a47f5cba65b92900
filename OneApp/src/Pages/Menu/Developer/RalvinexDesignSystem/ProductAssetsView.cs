/*
 * Shows each of the view model's product image types as an image over its name in a three-column
 * grid. The constructor creates the grid empty. Cells are added on the first size allocation with
 * positive width and height, because each image row's height is one third of the allocated width.
 * After that, _designGenerated blocks any rebuild, so row heights keep the first width even if the
 * page is resized. If ProductImageTypes is empty at that moment, nothing is built and the flag
 * stays false, so a later width change tries again.
 */
using Microsoft.Maui.Controls.Shapes;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.Core.Models.Images;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Developer.RalvinexDesignSystem;
using OneApp.Styles;

namespace OneApp.Pages.Menu.Developer.RalvinexDesignSystem;

public class ProductAssetsView : ContentArchetype
{
    private readonly ProductAssetsViewModel _viewModel;
    private Grid _grid;
    private bool _designGenerated;
    private double _width;
    private const int Columns = 3;

    public ProductAssetsView(ProductAssetsViewModel model) : base(model)
    {
        _viewModel = model;
        BindingContext = model;
        Content = CreateContent();
    }

    private View CreateContent()
    {
        var grid = new Grid
        {
            RowSpacing = 16,
            ColumnSpacing = 16
        };
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

        _grid = grid;
        
        return new ContentView
        {
            Content = grid
        };
    }

    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);
        
        // Stores the new width before GenerateDesign reads it; an unchanged width skips the call
        // entirely.
        if (width > 0 && height > 0 && Math.Abs(width - _width) > double.Epsilon)
        {
            _width = width;
            GenerateDesign();
        }
    }

    private void GenerateDesign()
    {
        if (_designGenerated || _viewModel.ProductImageTypes.Count == 0)
            return;

        _designGenerated = true;

        var rowCount = 0;
        for (var i = 0; i < _viewModel.ProductImageTypes.Count; i++)
        {
            if (i % Columns == 0)
            {
                // Each new group of three items adds an image row one third of the width high,
                // with column spacing ignored, plus a 20-unit label row.
                AddRowDefinitions(_width / Columns);
                rowCount++;
            }

            var productType = _viewModel.ProductImageTypes[i];
            // Example: for i = 4, rowCount is 2, so the image goes in row 2, column 1, and its
            // label in row 3.
            var rowIndex = (rowCount * 2) - 2; // 2 rows per product image type
            var columnIndex = i % Columns;
            
            AddProductImage(productType, rowIndex, columnIndex);
            AddProductLabel(productType, rowIndex + 1, columnIndex);
        }
    }

    private void AddRowDefinitions(double rowHeight)
    {
        _grid.RowDefinitions.Add(new RowDefinition { Height = rowHeight });
        _grid.RowDefinitions.Add(new RowDefinition { Height = 20 });
    }

    private void AddProductImage(ProductImageType productType, int row, int col)
    {
        // Every image also carries the view model's shared product type and colour id, so only the
        // image type differs between cells.
        var productImage = new CustomImage
        {
            ProductImage = productType,
            ProductType = _viewModel.ProductType,
            ProductAssetColorId = _viewModel.ColorId,
        };
        _grid.SetRow(productImage, row);
        _grid.SetColumn(productImage, col);
        _grid.Children.Add(productImage);
    }

    private void AddProductLabel(ProductImageType productType, int row, int col)
    {
        var label = new H5Label
        {
            Text = productType.ToString(),
            VerticalOptions = LayoutOptions.End,
            HorizontalTextAlignment = TextAlignment.Center
        };
        _grid.SetRow(label, row);
        _grid.SetColumn(label, col);
        _grid.Children.Add(label);
    }
}
