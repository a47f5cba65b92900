/*
 * Shows and toggles hi-res audio on a Syrotec product by mapping a switch to one of two sample
 * rates. Initialization reads a ProductInfo JSON from the navigation parameters, resolves the
 * product by its JabberId, reads the current rate under a loading scope, and sets the switch. Load
 * subscribes to switch and reachability events, and unload removes both. A switch change writes
 * the new rate, then either commits the cached state or reverts the switch and shows an error. A
 * missing product info, an unresolvable or disconnected product, or a non-Syrotec product all show
 * an error and navigate back.
 */
using System.Text.Json;
using OneApp.Syrotec.Interfaces;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Events;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Logging;
using OneApp.Strings;
using static OneApp.Core.Models.Product.SpatialAudio.SpatialAudioValues;

namespace OneApp.ViewModels.ProductControl.SoundControl.AdvancedSound;

public class HiResAudioViewModel : ContentArchetypeViewModel
{
    public const string ProductInfoKey = "ProductInfoKey";
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(HiResAudioViewModel));

    private readonly IAppServices _appServices;
    /// <summary>
    /// Holds the product list and resolves it on first access through ProductManager.
    /// </summary>
    private readonly Lazy<IProductList> _productManager;

    private ProductInfo? _productInfo;
    private IProduct? _product;

    /// <summary>
    /// The last state the device confirmed. It is compared with the switch to skip redundant writes
    /// and restored into the switch after a failed write.
    /// </summary>
    private bool _isHiResAudioEnabled;

    public HiResAudioViewModel(IAppServices appServices, Lazy<IProductList> productList)
    {
        _appServices = appServices;
        _productManager = productList;

        PageTitle = FeatureResources.GeneralHiResAudio;

        // The switch starts off until initialization reads the real rate from the device.
        HiResAudioSwitchViewModel = new SwitchActionCellViewModel(
            FeatureResources.GeneralEnablePlaceholder.SafeFormat(FeatureResources.GeneralHiResAudio),
            false);
    }

    public SwitchActionCellViewModel HiResAudioSwitchViewModel { get; }

    public string HiResAudioDescription => FeatureResources.HiResAudioDescription.ReplaceBreakKeywordsWithNewLines();

    private IProductList ProductManager => _productManager.Value;

    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // A missing key makes the dictionary indexer throw. JSON that is the literal null
        // deserializes to null and takes the error path below.
        _productInfo = JsonSerializer.Deserialize<ProductInfo>(parameters[ProductInfoKey]);

        if (_productInfo is null)
        {
            ExitOnSomeError();
            return;
        }

        // A null result fails the type pattern below and so ends in ExitOnSomeError.
        _product = ProductManager.ResolveByJabberId(_productInfo.JabberId);

        using (PageLoader.CreateLoadingScope())
        {
            if (_product is ISyrotecProduct syrotecProduct && syrotecProduct.IsConnected)
            {
                // Convert throws ArgumentOutOfRangeException for a null rate or any rate other
                // than the two mapped ones. The cached state is set before the switch, so a change
                // handler sees equal values and writes nothing.
                _isHiResAudioEnabled = Convert(await syrotecProduct.SyrotecSpatialAudio.GetSampleRateAsync());
                HiResAudioSwitchViewModel.Value = _isHiResAudioEnabled;
            }
            else
            {
                ExitOnSomeError();
            }
        }
    }

    protected override Task OnDerivedLoadAsync()
    {
        HiResAudioSwitchViewModel.ValueChanged += OnHiResAudioSwitchChanged;
        if (_product != null)
        {
            // _product is null when initialization exited before resolving it, so only the switch
            // handler is attached then.
            _product.IsReachableChanged += OnIsReachableChanged;
        }
        return base.OnDerivedLoadAsync();
    }

    protected override Task OnDerivedUnloadAsync()
    {
        HiResAudioSwitchViewModel.ValueChanged -= OnHiResAudioSwitchChanged;
        if (_product != null)
        {
            _product.IsReachableChanged -= OnIsReachableChanged;
        }
        return base.OnDerivedUnloadAsync();
    }

    /// <summary>
    /// If the product is disconnected, nothing is written and the switch keeps the user's new value
    /// while the cache stays unchanged. Setting the switch back on failure re-enters this handler
    /// if that raises ValueChanged, and the equality guard then returns.
    /// </summary>
    private async void OnHiResAudioSwitchChanged(object? sender, bool e)
    {
        if(_isHiResAudioEnabled == HiResAudioSwitchViewModel.Value)
            return;

        if (_product is ISyrotecProduct syrotecProduct && syrotecProduct.IsConnected)
        {
            bool result = await syrotecProduct.SyrotecSpatialAudio.ChangeSampleRateAsync(Convert(HiResAudioSwitchViewModel.Value));
            if (!result)
            {
                _appServices.Notification.ShowNotification(new NotificationMessage(
                    FeatureResources.GeneralSomethingWentWrongEnablingPlacehodler.SafeFormat(FeatureResources.GeneralHiResAudio),
                    NotificationType.Error));
                // Sets the switch back to the last confirmed state after a failed write; the cached
                // state keeps its last confirmed value.
                HiResAudioSwitchViewModel.Value = _isHiResAudioEnabled;
            }
            else
            {
                _isHiResAudioEnabled = HiResAudioSwitchViewModel.Value;
                _logger.Debug(() => $"OnHiResAudioSwitchChanged {result}");
            }
        }
    }

    /// <summary>
    /// An unreachable product disables the switch, and it is re-enabled when the product becomes
    /// reachable again.
    /// </summary>
    private void OnIsReachableChanged(object? sender, ProductEventArgs eventArgs) =>
        HiResAudioSwitchViewModel.IsEnabled = eventArgs.Product.IsReachable;

    /// <summary>
    /// Shows a generic error and leaves the page; it is used whenever the product or its state
    /// cannot be obtained.
    /// </summary>
    private void ExitOnSomeError()
    {
        _appServices.Notification.ShowNotification(new NotificationMessage(FeatureResources.GeneralError, NotificationType.Error));
        _appServices.Navigation.GoBack();
    }

    /// <summary>
    /// Lpcm_24_96 reads as enabled and Lpcm_16_44_1 as disabled; anything else, including null,
    /// throws.
    /// </summary>
    private bool Convert(SampleRate? sampleRate)
    {
        return sampleRate switch
        {
            SampleRate.Lpcm_16_44_1 => false,
            SampleRate.Lpcm_24_96 => true,
            _ => throw new ArgumentOutOfRangeException(nameof(sampleRate)),
        };
    }

    /// <summary>
    /// Both bool values are covered, so the switch needs no default arm; this is the inverse of the
    /// mapping above.
    /// </summary>
    private SampleRate Convert(bool sampleRate)
    {
        return sampleRate switch
        {
            false => SampleRate.Lpcm_16_44_1,
            true => SampleRate.Lpcm_24_96,
        };
    }
}
