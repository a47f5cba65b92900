/*
 * Backs a battery health page for one product. On view initialization it resolves the product from
 * a JSON-encoded jabber id parameter, works out charge-limit support from the product type and
 * software version, fills the capacity and health labels from freshly fetched health info, then
 * positions the slider from the cached battery info. Moving the slider runs ChangeChargingLimit
 * through the relay command. That method writes the limit to the device, updates the estimated
 * play time, publishes an analytics message and re-reads battery info after a pause.
 */
using System.Text.Json;
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.ViewModels.Labels;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Sliders.HeroSliders.Variants;
using OneApp.Controls.ViewModels.Text;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product.Battery;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product.Power;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Logging;
using OneApp.Strings;

namespace OneApp.PageModels.Features.Products.InfoDetails.ProductAboutViewModels;

public class ProductBatteryHealthPageViewModel : ContentArchetypeViewModel
{
    /// <summary>
    /// Navigation parameter key; its value must be present and be a JSON string literal, quotes
    /// included, because it is deserialized as a string.
    /// </summary>
    public const string JabberIdKey = "JabberIdKey";
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ProductBatteryHealthPageViewModel));
    private readonly ITinyMessengerHub _tinyMessagerHub;
    private readonly Lazy<IProductList> _productManager;
    private IProduct? _product;
    private bool _supportsChargeLimit;

    public InfoActionCellViewModel MaximumCapacity { get; } = new InfoActionCellViewModel(FeatureResources.BatteryHealthMaximumCapacity);
    public InfoActionCellViewModel BatteryHealthActionCellVM { get; } = new InfoActionCellViewModel(FeatureResources.BatteryHealthTitle);
    public BodyTextViewModel ChargeLimitTimeLeftLabelVM { get; } = new BodyTextViewModel();
    public LabelViewModel ChargeLimitExplanationLabelVM { get; } = new LabelViewModel(isMultiline: true);
    public LabelViewModel BatteryHealthInfoLabelVM { get; } = new LabelViewModel(isMultiline: true);

    public ProductBatteryHealthPageViewModel(ITinyMessengerHub tinyMessengerHub, Lazy<IProductList> productManager)
    {
        _tinyMessagerHub = tinyMessengerHub;
        _productManager = productManager;
        SetupUiElements();
    }

    public bool SupportsChargeLimit
    {
        get => _supportsChargeLimit;
        private set => Set(ref _supportsChargeLimit, value);
    }

    /// <summary>
    /// Assigned in SetupUiElements, which the constructor calls, so it is never null once
    /// construction finishes.
    /// </summary>
    public HeroChargeLimitSliderViewModel ChargingLimitSliderViewModel { get; set; } = null!;

    private IProductList ProductManager => _productManager.Value;

    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        PageTitle = FeatureResources.BatteryAndChargingTitle;

        // The indexer is used rather than TryGetValue, so a missing key throws instead of falling
        // back to the empty string.
        var jabberIdValue = parameters[JabberIdKey] ?? string.Empty;
        var jabberId = JsonSerializer.Deserialize<string>(jabberIdValue);

        _product = ProductManager.ResolveByJabberId(jabberId);

        // If no product matches the id, the labels keep their defaults and the base initialization
        // is skipped.
        if (_product is not null)
        {
            // Comparing to true turns a null ProductType into false, and a missing software
            // version is checked as Version 0.0.
            SupportsChargeLimit = _product.ProductType?.Capabilities.PortableAudioCapabilities.SupportsChargingLimit(
                                     _product.ProductInfo?.ProductSoftwareVersion() ?? new Version()) == true;

            // Health info is awaited before the slider update, which reads only the battery
            // manager's cached CurrentBatteryInfo.
            await GetBatteryHealthInfoAsync(_product);
            UpdateSliderFromBatteryInfo();

            if (_product.IsEarbudProduct())
            {
                BatteryHealthActionCellVM.Title = FeatureResources.BatteryHealthLabelEarbuds;
                MaximumCapacity.Title = FeatureResources.BatteryHealthMaximumCapacityEarbuds;
            }

            await base.OnViewInitializedAsync(parameters);
        }
    }

    private void UpdateSliderFromBatteryInfo()
    {
        // The slider and play time stay at their defaults until battery info with a charge limit is available.
        if (_product?.BatteryManager?.CurrentBatteryInfo?.ChargeLimit == null)
        {
            return;
        }

        var currentChargeLimit = _product.BatteryManager.CurrentBatteryInfo.ChargeLimit.Value;
        ChargingLimitSliderViewModel.SetSlideValueFromCode(currentChargeLimit);
        SetRemainingTimeBasedOnChargeLimit(currentChargeLimit);
    }

    private void SetupUiElements()
    {
        // Wiring the command here routes every slider change into ChangeChargingLimit.
        ChargingLimitSliderViewModel = new HeroChargeLimitSliderViewModel
        {
            ChargerLimitChangedCommand = new RelayCommand<int>(ChangeChargingLimit)
        };

        ChargeLimitExplanationLabelVM.Text = FeatureResources.BatteryChargeTimeLimitExplanationText;
    }

    private void SetRemainingTimeBasedOnChargeLimit(int chargeLimit)
    {
        var remainingTime = GetRemainingTime(chargeLimit);
        var formattedTimeLeft = FormatTimeSpan(remainingTime);
        ChargeLimitTimeLeftLabelVM.MetaSpanText = new(FeatureResources.BatteryChargePlayTimeLeft.SafeFormat(formattedTimeLeft));
    }

    private async Task GetBatteryHealthInfoAsync(IProduct product)
    {
        // The loading indicator stays up until this scope is disposed when the method returns, so
        // it covers the await.
        using var pageLoader = PageLoader.CreateLoadingScope();
        var batteryInfo = await product.BatteryManager.GetBatteryHealthInfoAsync();

        if (batteryInfo == null)
        {
            _logger.Warn("Failed getting battery info");
            return;
        }

        // For example, a capacity of 85 shows as "85 %", with health Normal and the good-condition
        // text.
        MaximumCapacity.InfoValue = $"{batteryInfo.BatteryCapacityPercent} %";
        BatteryHealthActionCellVM.InfoValue = GetBatteryHealthMessage(batteryInfo.BatteryCapacityPercent);
        BatteryHealthInfoLabelVM.Text = GetBatteryInfoActionCellHealthMessage(batteryInfo.BatteryCapacityPercent);
    }

    /// <summary>
    /// This is async void because it is a command handler, so callers cannot observe its exceptions
    /// and the catch below keeps them inside.
    /// </summary>
    private async void ChangeChargingLimit(int chargeLimit)
    {
        try
        {
            if (_product?.BatteryManager is IProductAdaptiveBatteryManager adaptiveBatteryManager)
            {
                var chargeLimitChanged = await adaptiveBatteryManager.SetChargeLimitAsync(chargeLimit);

                if (chargeLimitChanged)
                {
                    // The play-time estimate changes only after the device accepts the new limit.
                    SetRemainingTimeBasedOnChargeLimit(chargeLimit);
                    _tinyMessagerHub.Publish(new BatteryChargeLimitChangedAnalyticsMessage(_product.ProductInfo, chargeLimit));
                    // This scope spans both the delay and the refresh, so the indicator shows for
                    // at least two seconds.
                    using var pageLoader = PageLoader.CreateLoadingScope();

                    // Charge limit update needs some extra time before triggering battery refresh.
                    await Task.Delay(2000);
                    // Refreshes battery info after the change; the returned value is not used
                    // here.
                    await _product.BatteryManager.GetBatteryInfoAsync();
                }
                else
                {
                    _logger.Error("Failed setting charge limit");
                }
            }
            else
            {
                _logger.Debug(() => $"Product does not support charge limit changes");
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, $"Exception occured during charge limit change");
        }
    }

    private string FormatTimeSpan(TimeSpan time)
    {
        // The cast truncates total hours, so 210 minutes formats as "3h 30m" and 270 as "4h 30m".
        return $"{(int)time.TotalHours}h {time.Minutes}m";
    }

    private TimeSpan GetRemainingTime(int batteryPercentage)
    {
        // Integer division counts whole 5% steps below 100, and each step removes 15 minutes from
        // 270. A limit of 80 gives 4 steps and 210 minutes, and 83 gives 3 steps and 225 minutes.
        int numberOfFives = (100 - batteryPercentage) / 5;
        int minutes = (270 - (numberOfFives * 15));

        return TimeSpan.FromMinutes(minutes);
    }

    private string GetBatteryHealthMessage(double percentage)
    {
        // The threshold is inclusive: 80 counts as normal, while 79.9 is poor.
        if (percentage >= 80)
        {
            return FeatureResources.GeneralNormal;
        }

        return FeatureResources.BatteryHealthPoor;
    }

    private string GetBatteryInfoActionCellHealthMessage(double percentage)
    {
        // Uses the same inclusive 80% threshold as GetBatteryHealthMessage, so the two labels
        // always agree.
        if (percentage >= 80)
        {
            return FeatureResources.BatteryHealthInGoodCondition;
        }

        return FeatureResources.BatteryHealthDeclining;
    }
}
