/*
 * Holds battery readings for a product's primary or right battery, its left battery and its
 * charging case, along with accessible labels and a charger alert. Two values are derived from
 * others. Changing IsLeftAndRightProduct re-announces the primary label. Changing
 * CurrentChargerError recomputes HasAlert. ResetBatteryInfo clears the readings and flags, but it
 * leaves CurrentProduct and ShouldShowRemainingPlayTime as they are.
 */
using System.Windows.Input;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Product.Battery;
using OneApp.Core.Models;
using OneApp.Core.Models.Product.Power;
using OneApp.Strings;

namespace OneApp.ViewModels.ProductControl.Battery;

public class RalvinexControlProductBatteryInfoViewModel : ControlViewModelBase
{
    private BatteryInfo? _primaryOrRightBattery;
    private BatteryInfo? _secondaryOrLeftBattery;
    private BatteryInfo? _caseBattery;
    private bool _remainingTimeSupported;
    private bool _isLeftAndRightProduct;
    private ChargerErrorsEnum _currentChargerError;
    private bool _hasAlert;
    private bool _shouldShowRemainingPlayTime;
    private IProduct? _currentProduct;

    // This property is required from the parent, as it allows the control to access the actions performed in the modal sheet - such as going to support chapters.
    public ICommand? AlertActionCommand { get; set; }

    /// <summary>
    /// ShouldShowRemainingPlayTime has a private setter, so this toggle is the only way outside
    /// code can change it.
    /// </summary>
    public void ToggleShouldShowRemainingPlayTime()
    {
        ShouldShowRemainingPlayTime = !ShouldShowRemainingPlayTime;
    }

    public IProduct CurrentProduct
    {
        // Reading this before a product is assigned yields null. The null-forgiving operator only
        // silences the nullable warning.
        get => _currentProduct!;
        set
        {
            Set(ref _currentProduct, value);
        }
    }

    /// <summary>
    /// This property is computed and has no backing field. A product with left and right units gets
    /// the right-battery label, and any other product gets the general battery title.
    /// </summary>
    public string PrimaryOrRightBatteryLabel => IsLeftAndRightProduct ? FeatureResources.VoiceOverRightbattery : FeatureResources.BatteryTitle;
    public string SecondaryOrLeftBatteryLabel => FeatureResources.VoiceOverLeftbattery;
    public string CaseBatteryLabel => FeatureResources.VoiceOverCasebattery;

    public bool IsLeftAndRightProduct
    {
        get => _isLeftAndRightProduct;
        set
        {
            // The label depends on this flag, so its change is raised here. Otherwise bound views
            // would keep the old label text.
            if (Set(ref _isLeftAndRightProduct, value))
                RaisePropertyChanged(nameof(PrimaryOrRightBatteryLabel));
        }
    }

    public bool RemainingTimeSupported
    {
        get => _remainingTimeSupported;
        set => Set(ref _remainingTimeSupported, value);
    }

    public bool ShouldShowRemainingPlayTime
    {
        get => _shouldShowRemainingPlayTime;
        private set => Set(ref _shouldShowRemainingPlayTime, value);
    }

    public BatteryInfo? PrimaryOrRightBattery
    {
        get => _primaryOrRightBattery;
        set => Set(ref _primaryOrRightBattery, value);
    }

    public BatteryInfo? SecondaryOrLeftBattery
    {
        get => _secondaryOrLeftBattery;
        set => Set(ref _secondaryOrLeftBattery, value);
    }

    public BatteryInfo? CaseBattery
    {
        get => _caseBattery;
        set => Set(ref _caseBattery, value);
    }

    public ChargerErrorsEnum CurrentChargerError
    {
        get => _currentChargerError;
        set
        {
            if (Set(ref _currentChargerError, value))
            {
                // HasAlert is recomputed only when the error actually changes. For example, going
                // from None to any other value sets it true, and going back to None sets it false.
                HasAlert = _currentChargerError != ChargerErrorsEnum.None;
            }
        }
    }

    public bool HasAlert
    {
        get => _hasAlert;
        private set => Set(ref _hasAlert, value);
    }

    /// <summary>
    /// Clears every reading and returns the label and alert state to their single-battery, no-error
    /// defaults.
    /// </summary>
    public void ResetBatteryInfo()
    {
        PrimaryOrRightBattery = null;
        SecondaryOrLeftBattery = null;
        CaseBattery = null;
        IsLeftAndRightProduct = false;
        RemainingTimeSupported = false;
        // If the error is already None, no change is reported. HasAlert is then already false, so
        // nothing is lost.
        CurrentChargerError = ChargerErrorsEnum.None;
    }
}
