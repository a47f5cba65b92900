/*
 * Shows a web page from the view model's URL in a two-row grid. An unreachable message sits in the
 * auto-height top row and is shown only when navigation fails or times out. Loading starts when
 * the view loads: the Navigated handler is attached, the loading flag is set, then Source is
 * assigned. The handler clears the flag and switches which of the label and the web view is
 * visible. The grid's top margin follows the safe-area inset plus the navigation bar height.
 */
using Microsoft.Maui.Controls;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Labels;
using OneApp.PageModels.Features.Products.InfoDetails;
using OneApp.Strings;

namespace OneApp.Pages.Products.InfoDetails;

public class ProductInfoCastWebPage : BasePage
{
    readonly ProductInfoCastWebViewModel _viewModel;

    readonly WebView _webView = new();
    readonly B11Label _unreachableLabel = new();
    readonly Grid _grid = new();

    public ProductInfoCastWebPage(ProductInfoCastWebViewModel viewModel) : base(viewModel)
    {
        _viewModel = viewModel;
        PrepareUI();
    }

    protected override void OnViewLoading()
    {
        // The handler is attached before Source is set so the result of this navigation is caught.
        // It is detached on unload, so each load and unload pair adds and removes it once.
        _webView.Navigated += HandleNavigationResult;
        _viewModel.IsWebPageLoading = true;
        _webView.Source = _viewModel.Url;
    }

    protected override void OnViewUnloading()
    {
        _webView.Navigated -= HandleNavigationResult;
    }

    protected override void OnAdjustSafeLayoutIfNeeded(Microsoft.Maui.Thickness safeAreaInsets, double navigationBarHeight)
    {
        base.OnAdjustSafeLayoutIfNeeded(safeAreaInsets, navigationBarHeight);
        
        // Example: a top inset of 47 and a bar height of 44 push the grid down by 91.
        _grid.Margin = new Thickness(0, safeAreaInsets.Top + navigationBarHeight, 0, 0);
    }
    
    void PrepareUI()
    {
        _grid.RowDefinitions.Add(new()
        {
            Height = GridLength.Auto
        });

        _grid.RowDefinitions.Add(new()
        {
            Height = GridLength.Star
        });

        _unreachableLabel.Text = FeatureResources.ProductInfoCastLabelUnreachable;
        _unreachableLabel.HorizontalTextAlignment = TextAlignment.Center;
        _unreachableLabel.IsVisible = false;
        _unreachableLabel.VerticalOptions = LayoutOptions.Center;

        _grid.Children.Add(_unreachableLabel);
        
        _webView.VerticalOptions = LayoutOptions.Fill;
        _webView.HorizontalOptions = LayoutOptions.Fill;

        Grid.SetRow(_webView, 1);
        _grid.Children.Add(_webView);
        
        Content = _grid;
    }

    void HandleNavigationResult(object? sender, WebNavigatedEventArgs e)
    {
        _viewModel.IsWebPageLoading = false;

        // A Cancel result matches no case and leaves visibility unchanged, though the loading flag
        // above is still cleared.
        switch (e.Result)
        {
            case WebNavigationResult.Success:
                _unreachableLabel.IsVisible = false;
                _webView.IsVisible = true;
                break;
            case WebNavigationResult.Failure:
            case WebNavigationResult.Timeout:
                _unreachableLabel.IsVisible = true;
                _webView.IsVisible = false;
                break;
        }
    }
}
