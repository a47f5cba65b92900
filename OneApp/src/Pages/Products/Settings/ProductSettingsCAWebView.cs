/*
 * Shows a web page whose address comes from the page model's Url, keeping the web view hidden
 * while the model reports that the page is loading. The web view binds its source to Url. While
 * the page is loaded, it listens for the end of a navigation, which clears the loading flag, and
 * for model changes, which reload the view or toggle its visibility. Handlers are attached in
 * OnViewLoading and removed in OnViewUnloading, so the two must stay paired.
 */
using Microsoft.Maui.Controls;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings;
using System.ComponentModel;

namespace OneApp.Pages.Products.Settings {
    public class ProductSettingsCAWebView : BasePage {
        WebView _webView;
        ProductSettingsCAWebViewModel _viewModel;

        public ProductSettingsCAWebView(ProductSettingsCAWebViewModel viewModel) : base(viewModel) {
            // _viewModel must be set before Title reads it, and the page's binding context flows
            // down to the web view for its Url binding.
            BindingContext = _viewModel = viewModel;
            Title = _viewModel.PageTitle;

            InitializeWebView();

            var content = new Grid();

            content.Children.Add(_webView);

            Content = content;
        }

        protected override void OnViewLoading() {
            base.OnViewLoading();

            _webView.Navigated += OnWebViewNavigated;
            _viewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        protected override void OnViewUnloading() {
            base.OnViewUnloading();

            _webView.Navigated -= OnWebViewNavigated;
            _viewModel.PropertyChanged -= ViewModel_PropertyChanged;
        }

        protected override void OnAdjustSafeLayoutIfNeeded(Thickness safeAreaInsets, double navigationBarHeight) {
            base.OnAdjustSafeLayoutIfNeeded(safeAreaInsets, navigationBarHeight);
            // The content is pushed below the status area and navigation bar; with a 47 top inset
            // and a 44 bar height, the top margin is 91.
            Content.Margin = new Thickness(0, safeAreaInsets.Top + navigationBarHeight, 0, 0);
        }

        private void InitializeWebView() {
            _webView = new WebView() { 
                IsVisible = true,
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill
            };
            
            _webView.SetBinding(WebView.SourceProperty, nameof(ProductSettingsCAWebViewModel.Url));
        }

        private void OnWebViewNavigated(object sender, WebNavigatedEventArgs e) {
            // e is not inspected, so the loading flag clears whether the navigation succeeded or
            // failed, and this in turn makes the web view visible through the handler below.
            _viewModel.IsWebPageLoading = false;
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            if (e.PropertyName == nameof(ProductSettingsCAWebViewModel.Url)) {
                // Reloads the web view whenever the model raises a change for Url.
                _webView.Reload();
            }

            if (e.PropertyName == nameof(ProductSettingsCAWebViewModel.IsWebPageLoading)) {
                // Hidden while loading and shown once the flag is cleared.
                _webView.IsVisible = !_viewModel.IsWebPageLoading;
            }
        }
    }
}
