/*
 * Shows a warning page before a case software update, lists the conditions as bullet text, and
 * advances the setup flow only when the earbuds' connection and charge state allow it. On view
 * initialization it builds the bullet text and reads battery info from the connected portable
 * product. When the primary button runs Next, it retries the connection up to three times if
 * needed and re-reads the state. It then either advances the setup conductor or shows a warning
 * notification. ReadPortableProductStateAsync writes _currentEarbudConnectionType and
 * _batteryChargingState, and Next reads them. Both fields keep their previous values whenever the
 * product is not connected or has no battery manager.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.Instructions;
using OneApp.Controls.ViewModels.Product;
using OneApp.Controls.ViewModels.Text;
using OneApp.Core.Constants;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Managers.Messaging;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Earbuds;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product.Battery;
using OneApp.Core.Models.Product.Power;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Layouts.Archetypes;
using OneApp.Logging;
using OneApp.SharedPortableAudio;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.Utilities.Extensions;

namespace OneApp.PageModels.Features.ProductSetup.SoftwareUpdate;

public class CaseUpdateWarningViewModel : ImageContentArchetypeViewModel
{
    #region Constructor

    public CaseUpdateWarningViewModel(Lazy<INotificationManager> notificationManager)
    {
        _notificationManager = notificationManager;
        PageTitle = OneApp.Strings.FeatureResources.ProductInfoCaseSoftwareLabel;

        // The primary button runs Next, which is the only path in this class that advances the
        // setup flow.
        FooterViewModel.UsePrimaryButton(OneApp.Strings.FeatureResources.BothSidesMustBeTurnedOnButtonTitle, new RelayCommand(Next));
    }

    #endregion

    #region Properties

    private readonly Lazy<INotificationManager> _notificationManager;
    /// <summary>
    /// Holds the enum's default value until a battery read succeeds in
    /// ReadPortableProductStateAsync.
    /// </summary>
    private EarbudsConnectionTypes _currentEarbudConnectionType;
    /// <summary>
    /// Starts as Unknown, so the bypass in Next, which needs both earbuds and Completed, cannot
    /// pass without a successful read.
    /// </summary>
    private BatteryChargeState _batteryChargingState = BatteryChargeState.Unknown;

    private FormattedText _bulletMessage;

    public FormattedText BulletMessage { get => _bulletMessage; set => Set(ref _bulletMessage, value); }

    /// <summary>
    /// The manager is resolved only on first use, which happens when Next shows a notification.
    /// </summary>
    private INotificationManager NotificationManager => _notificationManager.Value;

    /// <summary>
    /// Gets the current product as a <see cref="IPortableProduct"/> if possible
    /// </summary>
    private IPortableProduct? PortableProduct => SetupConductor?.Parameters?.Product as IPortableProduct;

    #endregion

    #region Methods

    #region Overrides

    /// <summary>
    /// Custom view load
    /// </summary>

    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        RaisePropertyChanged(nameof(ProductInfo));
        ProductInfo = SetupConductor?.Parameters?.ProductInfo;
        ProductImageType = ProductImageType.EldoraCaseLidOpen;
        BulletMessage = new FormattedText(OneApp.Strings.FeatureResources.BothSidesMustBeTurnedOnLabelHeader)
            .AddEmptyLine()
            .AddBullet(OneApp.Strings.FeatureResources.CasePreUpdateWarningBulletOne)
            .AddBullet(OneApp.Strings.FeatureResources.CasePreUpdateWarningBulletTwo)
            .AddBullet(OneApp.Strings.FeatureResources.CasePreUpdateWarningBulletThree);
        // Fills the connection and charging fields from the start, so Next has values even if its
        // own re-read is skipped.
        await ReadPortableProductStateAsync();
    }

    #endregion

    #region Actions

    private async void Next()
    {
        // The loading indicator covers the whole retry, read and navigation sequence and is
        // removed when the using block ends.
        using (PageLoader.CreateLoadingScope())
        {
            //if portable product not connected, try and connect again maybe few time
            var retries = 0;

            // The loop stops once the product is connected, once the product is missing, or after
            // three attempts. Each attempt is bounded by the ConnectionTimeOut25Seconds timeout,
            // so the worst case is three such waits.
            while (PortableProduct?.IsConnected == false && PortableProduct is not null && retries < 3)
            {
                await PortableProduct.ConnectionManager.Connect().WaitWithTimeoutAsync(x => x, PortableAudioConnectionTimeouts.ConnectionTimeOut25Seconds);
                retries++;
            }

            if (PortableProduct?.IsConnected == true)
            {
                // The fields are refreshed only when connected. Otherwise the decision below uses
                // the values from the last successful read.
                await ReadPortableProductStateAsync();
            }
            else
            {
                // The warning does not return early, so the bypass decision below still runs on
                // the last known state.
                NotificationManager.ShowNotification(new NotificationMessage(OneApp.Strings.FeatureResources.ConnectToWifiStatusConnectToProduct, NotificationType.Warning));
            }

            // For example, Both with Completed gives true, while Both with any other charging
            // state gives false.
            var allowsUpdateBypass = _currentEarbudConnectionType == EarbudsConnectionTypes.Both
               && _batteryChargingState == BatteryChargeState.Completed;

            // When single-earbud case updates are allowed, this replaces the check above. Any
            // connection type other than None passes, so SingleLeft with an Unknown charging state
            // advances.
            if (SetupConductor?.Parameters?.AllowsCaseUpdateWithSingleEarbud is true)
            {
                allowsUpdateBypass = _currentEarbudConnectionType != EarbudsConnectionTypes.None;
            }

            if (allowsUpdateBypass)
            {
                await SetupConductor?.NextComponentAsync();
            }
            else if(_currentEarbudConnectionType == EarbudsConnectionTypes.SingleLeft ||
                     _currentEarbudConnectionType == EarbudsConnectionTypes.SingleRight)
            {
                NotificationManager.ShowNotification(new NotificationMessage(OneApp.Strings.FeatureResources.CasePreUpdateWarningSingleEarbudOperation, NotificationType.Warning, duration: NotificationDuration.Long));
            }
            else
            {
                NotificationManager.ShowNotification(new NotificationMessage(OneApp.Strings.FeatureResources.CasePreUpdateWarningBulletOne, NotificationType.Warning, duration: NotificationDuration.Long));
            }
        };
    }

    private async Task ReadPortableProductStateAsync()
    {
        // The pattern captures the product once, so the reads below use the same instance instead
        // of re-evaluating the property.
        if (PortableProduct is { IsConnected: true } productConnected)
        {
            var batteryManager = productConnected.BatteryManager;
            if (batteryManager != null)
            {
                var batteryInfo = await batteryManager.GetBatteryInfoAsync();
                // Missing battery info maps to None, which never passes the checks in Next.
                _currentEarbudConnectionType = batteryInfo?.GetEarbudConnectionType() ?? EarbudsConnectionTypes.None;
                // Only the single or right battery's charging state counts toward the Completed
                // check.
                _batteryChargingState = batteryInfo?.SingleOrRightBatteryInfo?.ChargingState ?? BatteryChargeState.Unknown;
            }
        }
    }
    #endregion
    #endregion
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(CaseUpdateWarningViewModel));
}
