/*
 * Earbuds page with two switches. One sets automatic play and pause, which maps onto the product's
 * wear-detection level. The other turns automatic standby on or off. On load, a connected
 * product's current values are read inside a loading scope, and only then are the change handlers
 * attached. Each switch change writes the new value to the product and publishes an analytics
 * message with the product info and the new value. Unload detaches the handlers, and errors are
 * logged rather than thrown.
 */
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.Extensions;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Logging;
using OneApp.Strings;

namespace OneApp.ViewModels.ProductControl.HeadsetControls.AutomaticOnOff;
public class ProductEarbudsAutoOnOffSettingsPageViewModel
    : ProductAutoOnOffSettingsPageViewModelBase
{
    /// <summary>
    /// A hub is injected directly for analytics messages, separate from the lazy hub the base class
    /// uses for notifications.
    /// </summary>
    private readonly ITinyMessengerHub _tinyMessengerHub;
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ProductEarbudsAutoOnOffSettingsPageViewModel));

    public ProductEarbudsAutoOnOffSettingsPageViewModel(
        Lazy<ITinyMessengerHub> messengerHub,
        IAppServices appServices,
        IProductManager productManager,
        ITinyMessengerHub tinyMessengerHub)
        : base(messengerHub, appServices, productManager)
    {
        _tinyMessengerHub = tinyMessengerHub;
        Unfinished.Maintenance.REFACTOR("Note! Do not override this, since it will add additional white space in page...");
        PageTitle = FeatureResources.GeneralWearDetection;

        // Both switches start off. They keep that value if the product is not connected at load.
        AutomaticPlayAndPauseSwitchViewModel = new(
            FeatureResources.ProductControlWearDetectionLabel,
            false,
            FeatureResources.AutoOnOffEarbudPlayPauseSwitchDescription);

        AutomaticStandbySwitchViewModel = new(
            FeatureResources.ProductControlAutomaticStandbySwitchTitle,
            false,
            FeatureResources.AutoOnOffEarbudStandbySwitchDescription);
    }

    public SwitchWithDescriptionActionCellViewModel AutomaticPlayAndPauseSwitchViewModel { get; }

    public SwitchWithDescriptionActionCellViewModel AutomaticStandbySwitchViewModel { get; }

    protected override async Task OnOnOffPageLoadAsync()
    {
        if (Product.IsConnected)
        {
            // The scope is disposed at the end of this block, so the loading state covers only the
            // reads.
            using var scope = PageLoader.CreateLoadingScope();

            await ReadCurrentValuesAsync();
        }

        // The handlers are attached after the initial values are assigned, so those assignments do
        // not reach the handlers. They are attached even when the product was not connected.
        AutomaticPlayAndPauseSwitchViewModel.ValueChanged += OnAutoPlayPauseChanged;
        AutomaticStandbySwitchViewModel.ValueChanged += OnAutoStandbySwitchChanged;
    }

    protected override Task OnOnOffPageUnloadAsync()
    {
        // Detaching here matches the attachment made on load. Without it, a later load would
        // attach a second copy of each handler.
        AutomaticPlayAndPauseSwitchViewModel.ValueChanged -= OnAutoPlayPauseChanged;
        AutomaticStandbySwitchViewModel.ValueChanged -= OnAutoStandbySwitchChanged;

        return Task.CompletedTask;
    }

    private async Task ReadCurrentValuesAsync()
    {
        // Any level other than OFF counts as on. For example, a non-default level reads as on, but
        // switching off and on again writes DEFAULT in its place.
        var isPlayPauseOn = await Product.WearDetection.GetWearDetectionLevelAsync() != Core.Models.Product.WearDetection.WearDetectionLevel.OFF;
        AutomaticPlayAndPauseSwitchViewModel.Value = isPlayPauseOn;

        var automaticStandbyResult = await Product.PowerStandBy.AutomaticStandbyEnabled.ValueTask;
        // The switch takes the Value of whatever result the product's cached standby setting
        // returns.
        AutomaticStandbySwitchViewModel.Value = automaticStandbyResult.Value;
    }

    /// <summary>
    /// Reads the switch's Value, not the event argument. The try/catch keeps exceptions inside this
    /// async void handler.
    /// </summary>
    private async void OnAutoPlayPauseChanged(object? sender, bool e)
    {
        try
        {
            var newLevel = AutomaticPlayAndPauseSwitchViewModel.Value
                ? Core.Models.Product.WearDetection.WearDetectionLevel.DEFAULT
                : Core.Models.Product.WearDetection.WearDetectionLevel.OFF;

            var setResult = await Product.WearDetection.SetWearDetectionLevelAsync(newLevel);
            // On failure, the switch keeps its new position and no analytics message is sent.
            if (!setResult)
            {
                _logger.Error("Failed setting wear detection");
                return;
            }

            _tinyMessengerHub.Publish(new PlayPauseOnOffAnalyticsMessage(Product.ProductInfo,
                AutomaticPlayAndPauseSwitchViewModel.Value));
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error changing play/pause (aka wear detection)");
        }
    }

    private async void OnAutoStandbySwitchChanged(object? sender, bool e)
    {
        try
        {
            // Unlike play and pause, no result is checked here, so analytics are published
            // whenever this call does not throw.
            await Product.PowerStandBy.SetAutomaticStandbyEnabledAsync(AutomaticStandbySwitchViewModel.Value);

            _tinyMessengerHub.Publish(new StandbyOnOffAnalyticsMessage(Product.ProductInfo,
            AutomaticStandbySwitchViewModel.Value));
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error changing auto standby");
        }
    }
}
