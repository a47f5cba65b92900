/*
 * Shows the active audio resolution for one product. OnViewInitializedAsync reads a JSON
 * ProductInfo from the navigation parameters, resolves the product by its JabberId and starts
 * GetAudioResolutionAsync in the background. That call asks an ISyrotecProduct for its sample rate
 * and writes the result into HiResAudioInfoViewModel. While the page is loaded, reachability
 * events either run the query again or reset the value to "-". A missing ProductInfo, or a product
 * that cannot answer, shows an error notification and navigates back one level.
 */
using System.Text.Json;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Events;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.SpatialAudio;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Loader;
using OneApp.Utilities.Threading;
using OneApp.Syrotec.Interfaces;
using OneApp.Strings;
using static OneApp.Core.Models.Product.SpatialAudio.SpatialAudioValues;

namespace OneApp.ViewModels.ProductControl.SoundControl.AdvancedSound;

public class AdvancedHiResAudioViewModel : ContentArchetypeViewModel
{
    /// <summary>
    /// Navigation parameter key whose value must be a JSON-serialized ProductInfo; the key is
    /// indexed directly, so if it is absent a KeyNotFoundException is thrown.
    /// </summary>
    public const string ProductInfoKey = "ProductInfoKey";

    private readonly IAppServices _appServices;
    private readonly Lazy<IProductList> _productManager;

    private ProductInfo? _productInfo;

    private IProduct? _product;

    private ProductImageType? _productImageType;

    public AdvancedHiResAudioViewModel(IAppServices appServices, Lazy<IProductList> productList)
    {
        _appServices = appServices;
        _productManager = productList;

        Unfinished.DE16.TODO_BEFORE_RELEASE("Name TBD, please check figma https://design.example/file/placeholder");
        PageTitle = Strings.FeatureResources.CaseStreamningTitle;

        // The "-" placeholder stays until GetAudioResolutionAsync writes the real rate, and it
        // comes back whenever the product becomes unreachable.
        HiResAudioInfoViewModel = new(Strings.FeatureResources.ActiveAudioResulutionLabel.ReplaceBreakKeywordsWithNewLines(), infoValue: "-");
    }

    public ProductInfo ProductInfo
    {
        get => _productInfo!;
        set => Set(ref _productInfo, value);
    }

    public ProductImageType? ProductImageType
    {
        get => _productImageType;
        set => Set(ref _productImageType, value);
    }

    public InfoActionCellViewModel HiResAudioInfoViewModel { get; }

    public string HiResAudioDescription => Strings.FeatureResources.CaseStreamningDescription.ReplaceBreakKeywordsWithNewLines();

    private IProductList ProductManager => _productManager.Value;

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // A JSON literal null deserializes to null, which the check below treats as an error.
        ProductInfo = JsonSerializer.Deserialize<ProductInfo?>(parameters[ProductInfoKey]);
        ProductImageType = Core.Models.Images.ProductImageType.BelreRaSpeakerOutlineNarrow;

        if (_productInfo == null)
        {
            ExitOnSomeError();
            return base.OnViewInitializedAsync(parameters);
        }

        // If no product matches the JabberId, _product stays null and GetAudioResolutionAsync
        // takes its error path.
        _product = ProductManager.ResolveByJabberId(_productInfo!.JabberId);
        // Started without awaiting so initialization does not wait for the device round trip; the
        // loading scope inside shows progress in the meantime.
        BackgroundTask.RunNonBlocking(GetAudioResolutionAsync());
        return base.OnViewInitializedAsync(parameters);
    }

    protected override Task OnDerivedLoadAsync()
    {
        if (_product is not null)
        {
            // The handler is attached on load and detached on unload, so reachability changes only
            // refresh the page while it is loaded.
            _product.IsReachableChanged += OnIsReachableChanged;
        }
        return base.OnDerivedLoadAsync();
    }

    protected override Task OnDerivedUnloadAsync()
    {
        if (_product is not null)
        {
            _product.IsReachableChanged -= OnIsReachableChanged;
        }
        return base.OnDerivedUnloadAsync();
    }

    private async Task GetAudioResolutionAsync()
    {
        // The loading scope is disposed on every path, including the early return and any
        // exception from the device call.
        using (PageLoader.CreateLoadingScope())
        {
            // A disconnected product, or one that is not ISyrotecProduct, shows an error and
            // returns to the previous page.
            if (_product is ISyrotecProduct product && _product.IsConnected)
            {
                var sampleRate = await product.SyrotecSpatialAudio.GetSampleRateAsync();

                Unfinished.DE16.FUTURE("We should display the bit rate when Syrotec have implemented it. shown as '96kHz at 24 Bits'");
                // Example: SampleRate.Rate96 converts to 96, and that number is formatted into the
                // HiResAudioValue string.
                HiResAudioInfoViewModel.InfoValue = Strings.FeatureResources.HiResAudioValue.SafeFormat(Convert(sampleRate));
                return;
            }
            ExitOnSomeError();
        }
    }
    private void OnIsReachableChanged(object? sender, ProductEventArgs eventArgs)
    {
        // A null argument or a null product counts as unreachable and resets the value to the
        // placeholder.
        if (eventArgs?.Product?.IsReachable == true)
        {
            BackgroundTask.RunNonBlocking(GetAudioResolutionAsync());
        }
        else
        {
            HiResAudioInfoViewModel.InfoValue = "-";
        }
    }

    private void ExitOnSomeError()
    {
        _appServices.Notification.ShowNotification(new NotificationMessage(OneApp.Strings.FeatureResources.GeneralError, NotificationType.Error, CooldownDuration.Long));
        _appServices.Navigation.GoBack(levels: 1);
    }

    /// <summary>
    /// Maps the two known rates to their kHz figures; any other value, including null, throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    private int Convert(SampleRate? sampleRate) => sampleRate switch
    {
        SampleRate.Rate48 => 48,
        SampleRate.Rate96 => 96,
        _ => throw new ArgumentOutOfRangeException(nameof(sampleRate)),
    };
}
