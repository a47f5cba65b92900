/*
 * Setup-flow page where the user names a new or regrouped stereo pair. It reads the left, right
 * and primary speakers from the setup conductor's parameters. When regrouping, it prefills the
 * field with the primary's current name, and it warns if that name cannot be edited. Each edit
 * re-evaluates whether Save is enabled, which needs non-blank text. Saving writes the trimmed name
 * into the setup parameters and advances the conductor with a rename parameter.
 */
using System;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Tasks.Setup;
using OneApp.Controls.Extensions;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.FormField;
using OneApp.Controls.ViewModels.TuningFeatureLanding;
using OneApp.Core.Constants;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Messaging;
using OneApp.Layouts.Archetypes;
using OneApp.Logging;
using OneApp.PageModels.Features.ProductSetup;
using OneApp.Play.Strings;
using OneApp.Strings;
using OneApp.Utilities.Converters;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Product.SpeakerLink;
using OneApp.Core.Models.Setup;

namespace OneApp.PageModels.Features.ProductSetup.StereoPair;

public class StereoPairMozartNamingViewModel : FixedArchetypeModel
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(StereoPairMozartNamingViewModel));

    private readonly Lazy<INotificationManager> _notificationManager;

    /// <summary>
    /// Without a speaker-link pair group in the setup parameters, the left speaker falls back to
    /// the setup product and the right speaker stays null.
    /// </summary>
    private IProduct _leftSpeaker;
    private IProduct _rightSpeaker;
    private IProduct _primarySpeaker;

    public FormFieldViewModel NameVM { get; }

    public string DescriptionText => FeatureResources.StereoPairMozartHeaderTitle;

    private RelayCommand SavePairNameCommand { get; }

    private INotificationManager NotificationManager => _notificationManager.Value;

    public StereoPairMozartNamingViewModel(Lazy<INotificationManager> notificationManager)
    {
        _notificationManager = notificationManager;

        PageTitle = FeatureResources.StereoPairingTitle;

        var nameVM = new EntryInputViewModel
        {
            Placeholder = FeatureResources.StereoPairMozartPairNamePlaceholderText,
            ValueChangedCommand = new RelayCommand(Validate)
        };
        NameVM = new FormFieldViewModel(nameVM)
        {
            Title = FeatureResources.ChangeNamePlaceholder
        };

        // ValidateName is the CanExecute check; Validate re-raises it whenever the field changes.
        SavePairNameCommand = new RelayCommand(SavePairName, ValidateName);

        FooterViewModel.IsStatic = true;
        FooterViewModel.UsePrimaryButton(OneApp.Strings.FeatureResources.GeneralSave, SavePairNameCommand);
    }

    protected override Task OnViewInitializedAsync(System.Collections.Generic.IDictionary<string, string> parameters)
    {
        TaskParams.SpeakerLinkPairGroupParameter pairParams = SetupConductor.Parameters.SpeakerLinkPairGroup;
        _leftSpeaker = pairParams?.LeftSpeaker.Product ?? SetupConductor.Parameters.Product;
        _rightSpeaker = pairParams?.RightSpeaker.Product;
        // This parses as "role is Primary ? left : (right ?? setup product)". If the left
        // speaker's role is Primary, it is chosen. Otherwise the right speaker is chosen, or the
        // setup product if there is no right speaker. With no pair group, the null role fails the
        // pattern, the right speaker is null, and the setup product is used.
        _primarySpeaker = pairParams?.LeftSpeaker.SpeakerLinkRole.Role is SpeakerLinkRole.Primary ? _leftSpeaker : _rightSpeaker ?? SetupConductor.Parameters.Product;

        if (SetupConductor.Parameters.StartType == SetupStartType.Regrouping)
        {
            // Regrouping prefills the field with the primary's current friendly name.
            NameVM.Value = _primarySpeaker.FriendlyName;
        }

        // The check only shows a notification; it does not disable the field or the Save button.
        return CheckIfSpeakersCanBeRenamedAsync();
    }

    private async Task CheckIfSpeakersCanBeRenamedAsync()
    {
        if (_primarySpeaker != null)
        {
            var deviceInfo = await _primarySpeaker.DeviceInfo.GetDeviceInfoAsync();
            // The property pattern fails for a null device info, so no warning is shown in that
            // case.
            if (deviceInfo is { FriendlyNameIsEditable: false })
            {
                NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.RenameDisabledByApple, NotificationType.Error));
            }
        }
    }

    /// <summary>
    /// Failures in trimming, storing or advancing are caught, logged together with the entered and
    /// stored names, and shown as an error notification, leaving the user on this page.
    /// </summary>
    private async void SavePairName()
    {
        // Starts empty so the error log shows an empty name if Trim throws before assignment.
        var productName = string.Empty;
        try
        {
            productName = NameVM.Value.Trim();
            SetupConductor.Parameters.ProductInfo.FriendlyName = productName;

            var renameParameter = TaskParams.CreateRenameParameter(productName);
            await SetupConductor.NextComponentAsync(renameParameter);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "An error occurred while naming the pair");
            _logger.Error($"PrimarySpeakerName: {NameVM.Value}, productName: {productName},  SetupConductor.Parameters.ProductInfo.FriendlyName {SetupConductor.Parameters.ProductInfo?.FriendlyName}");
            NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.StereoPairMozartPairErrorNaming, NotificationType.Error));
        }
    }

    /// <summary>
    /// Runs on every value change of the entry, so the Save button re-queries ValidateName.
    /// </summary>
    private void Validate()
    {
        SavePairNameCommand.NotifyCanExecuteChanged();
    }

    private bool ValidateName()
    {
        // Whitespace-only names are rejected; accepted names are trimmed when saved.
        return !string.IsNullOrWhiteSpace(NameVM.Value);
    }
}
