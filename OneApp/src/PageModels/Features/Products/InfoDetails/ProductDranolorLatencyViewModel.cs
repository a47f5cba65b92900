/*
 * Shows and edits a product's multiroom latency in two text entry fields, one wired and one
 * wireless. The product is resolved from the jabber id navigation parameter when the view
 * initialises. Loading subscribes both fields' ValueChanged events and fills them from the
 * product, and unloading unsubscribes them. Any edit parses both fields and writes the pair back,
 * and failures are reported through a snackbar.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using OneApp.Controls.ViewModels.FormField;
using OneApp.Controls.ViewModels.Snackbars;
using OneApp.Controls.ViewModels.Text;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Strings;

namespace OneApp.PageModels.Features.Products.InfoDetails;

public class ProductDranolorLatencyViewModel : ContentArchetypeViewModel
{
    /// <summary>
    /// Navigation parameter key. OnViewInitializedAsync reads it with the dictionary indexer, so
    /// the caller must supply it even when its value is empty.
    /// </summary>
    public const string JabberIdKey = "JabberIdKey";

    private readonly IProductList _productList;
    private readonly Lazy<ISnackbarManager> _snackbarManager;
    private FormFieldViewModel _wiredLatency;
    private FormFieldViewModel _wirelessLatency;
    /// <summary>
    /// Stays null when the id is empty or does not resolve, and then loading and every edit do
    /// nothing.
    /// </summary>
    private IProduct? _product;

    public ProductDranolorLatencyViewModel(IProductList productList, Lazy<ISnackbarManager> snackbarManager)
    {
        PageTitle = FeatureResources.ProductInfoLatencyLabel;
        _productList = productList;
        _snackbarManager = snackbarManager;
        BodyText = new BodyTextViewModel { Text = FeatureResources.MultiroomLatencyDescription };
        _wiredLatency = new FormFieldViewModel(new EntryInputViewModel()) { Title = FeatureResources.ProductInfoWiredLatencyLabel };
        _wirelessLatency = new FormFieldViewModel(new EntryInputViewModel()) { Title = FeatureResources.ProductInfoWirelessLatencyLabel };
    }

    public BodyTextViewModel BodyText { get; }

    public FormFieldViewModel WiredLatency
    {
        get => _wiredLatency;
        set => Set(ref _wiredLatency, value);
    }

    public FormFieldViewModel WirelessLatency
    {
        get => _wirelessLatency;
        set => Set(ref _wirelessLatency, value);
    }

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        var jabberId = parameters[JabberIdKey];

        if (!string.IsNullOrEmpty(jabberId))
        {
            _product = _productList.ResolveByJabberId(jabberId);
        }

        return base.OnViewInitializedAsync(parameters);
    }

    protected override async Task OnDerivedLoadAsync()
    {
        if (_product != null)
        {
            // Handlers are attached only when a product exists, and before the initial values are
            // read.
            WiredLatency.ActionViewModel.ValueChanged += LatencyValueChangedAsync;
            WirelessLatency.ActionViewModel.ValueChanged += LatencyValueChangedAsync;
            await LoadDataIfEnabledAsync();
        }
    }

    protected override Task OnDerivedUnloadAsync()
    {
        WiredLatency.ActionViewModel.ValueChanged -= LatencyValueChangedAsync;
        WirelessLatency.ActionViewModel.ValueChanged -= LatencyValueChangedAsync;
        return base.OnDerivedUnloadAsync();
    }

    private async Task LoadDataIfEnabledAsync()
    {
        if (_product != null)
        {
            // The tuple's first item is the wired latency and the second is the wireless one, in
            // the same order as the SetLatencyAsync arguments below.
            var latency = await _product.Multiroom.GetLatencyAsync();
            WiredLatency.ActionViewModel.Value = latency.Item1.ToString();
            WirelessLatency.ActionViewModel.Value = latency.Item2.ToString();
        }
    }

    /// <summary>
    /// Runs on an edit to either field and always sends both values together. For example, "40" and
    /// "abc" fail parsing and show the invalid-input message. "40" and "60" call
    /// SetLatencyAsync(40, 60) and show the update-failed message only if it returns false.
    /// </summary>
    private async void LatencyValueChangedAsync(object? sender, InputEventArgs e)
    {
        if (_product == null)
        {
            return;
        }

        // A null value in either field ends the handler without any message.
        if (WiredLatency.ActionViewModel.Value == null || WirelessLatency.ActionViewModel.Value == null)
        {
            return;
        }

        if (int.TryParse(WiredLatency.ActionViewModel.Value, out int wiredLatency) && int.TryParse(WirelessLatency.ActionViewModel.Value, out int wirelessLatency))
        {
            if (!await _product.Multiroom.SetLatencyAsync(wiredLatency, wirelessLatency))
            {
                DisplayErrorNotification(FeatureResources.GeneralFailedToUpdateLatency);
            }
        }
        else
        {
            DisplayErrorNotification(FeatureResources.GeneralInvalidLatencyInput);
        }
    }

    /// <summary>
    /// Empty text shows nothing. The snackbar carries the product's info when a product has been
    /// resolved, and null otherwise.
    /// </summary>
    private async void DisplayErrorNotification(string text)
    {
        if (!string.IsNullOrEmpty(text))
        {
            await _snackbarManager.Value.DisplaySnackbarAsync(new AppSnackbarViewModel(text, false, _product?.ProductInfo));
        }
    }
}
