/*
 * Shows whether push notifications are permitted and lets the user opt in or out of marketing
 * pushes. On load it asks the permission manager for the push permission and writes Enabled or
 * Disabled into the status cell. It then subscribes to the checkbox and sets the box from the
 * stored marketing preference; unload removes that subscription. Checkbox changes go to the
 * marketing permissions manager without blocking, and failures are only logged. The terms and
 * privacy link tags in the description open their URLs in the browser.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Interfaces.Services.Browser;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Constants;
using OneApp.Core.Extensions;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Images;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Logging;
using OneApp.SharedPlatforms.Interfaces.Permissions;
using OneApp.SharedPlatforms.Models.Permissions;
using OneApp.Strings;
using OneApp.Utilities.Threading;

namespace OneApp.PageModels.Menu.Settings;

public class MenuPushNotificationsViewModel : ContentArchetypeViewModel
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("MenuPushNotificationsViewModel");
    private readonly IBrowserService _browserService;
    private readonly IPermissionManager _permissionManager;
    private readonly IMarketingPermissionsManager _marketingPermissionManager;
    private string _description;
    private CommandActionCellViewModel _pushNotificationStatus;
    private string _pushNotifcationStatusDescription;
    private string _offersTitle;
    private string _offersDescription;

    public MenuPushNotificationsViewModel(IBrowserService browserService, IPermissionManager permissionManager,
        IMarketingPermissionsManager marketingPermissionManager)
    {
        _browserService = browserService;
        _permissionManager = permissionManager;
        _marketingPermissionManager = marketingPermissionManager;

        PageTitle = FeatureResources.PushNotificationTitle;
        _description = FeatureResources.PushNotificationDescription;
        // The status cell starts as Disabled and keeps that value until the permission check on
        // load updates it.
        _pushNotificationStatus = new CommandActionCellViewModel
            (FeatureResources.PushNotificationStatusTitle, null, value: FeatureResources.GeneralDisabled);
        _pushNotifcationStatusDescription = FeatureResources.PushNotificationStatusDescription;
        _offersTitle = FeatureResources.PushNotificationBOOffersTitle;
        _offersDescription = FeatureResources.PushNotificationBOOffersDescription;
        // The checkbox starts unchecked until load fills in the stored marketing preference.
        AcceptToReceiveCheckbox = new CheckboxActionCellViewModel(FeatureResources.PushNotificationBOOffersCheckboxTitle, false);
        AcceptToReceiveDescription = new FormattedText(FeatureResources.PushNotificationBOOffersCheckboxDescription)
            .SetLink(StringExtensions.TermsLinkTag, new RelayCommand(OnTermsClicked))
            .SetLink(StringExtensions.PrivacyLinkTag, new RelayCommand(OnPrivacyClicked));
    }

    public string Description => _description;

    public CommandActionCellViewModel PushNotificationStatus => _pushNotificationStatus;

    public string PushNotifcationStatusDescription => _pushNotifcationStatusDescription;

    public string OffersTitle => _offersTitle;

    public string OffersDescription => _offersDescription;
    public CheckboxActionCellViewModel AcceptToReceiveCheckbox { get; }
    public FormattedText AcceptToReceiveDescription { get; }

    /// <summary>
    /// A public async void wrapper that lets callers refresh the status cell without awaiting it.
    /// </summary>
    public async void DeteriminePermissionState() => await DeterminePermissionStateAsync();

    protected override async Task OnDerivedLoadAsync()
    {
        await DeterminePermissionStateAsync();
        // The handler is attached before the stored value is assigned, so a ValueChanged raised by
        // that assignment also reaches OnValueChanged.
        AcceptToReceiveCheckbox.ValueChanged += OnValueChanged;
        AcceptToReceiveCheckbox.Value = await _marketingPermissionManager.IsPushMarketingEnabledAsync();
    }

    /// <summary>
    /// Detaching here pairs with the attach in load, so repeated loads do not stack handlers.
    /// </summary>
    protected override Task OnDerivedUnloadAsync()
    {
        AcceptToReceiveCheckbox.ValueChanged -= OnValueChanged;
        return base.OnDerivedUnloadAsync();
    }

    private async Task DeterminePermissionStateAsync()
    {
        var type = PermissionTypesEnum.PushNotification;
        var result = await _permissionManager.TryRequestPermissionIfNeededAsync(type);
        

        // Only a granted status shows Enabled; every other status shows Disabled.
        if (result.PermissionStatus.IsGranted)
        {
            _pushNotificationStatus.InfoValue = FeatureResources.GeneralEnabled;
        }
        else
        {
            _pushNotificationStatus.InfoValue = FeatureResources.GeneralDisabled;
        }
    }

    /// <summary>
    /// The current checkbox value is sent in the background. On failure only the error message is
    /// logged, and the checkbox is not reverted.
    /// </summary>
    private void OnValueChanged(object? sender, bool value)
    {
        BackgroundTask.RunNonBlocking(_marketingPermissionManager.SetPushNotificationMarketingPermissionAsync(AcceptToReceiveCheckbox.Value), error =>
        {
            _logger.Error(error.Message);
        });
    }

    /// <summary>
    /// Bound to the privacy link tag in AcceptToReceiveDescription; OnTermsClicked below does the
    /// same for the terms tag.
    /// </summary>
    private async void OnPrivacyClicked()
    {
        await _browserService.OpenUrlInBrowserAsync(LicenseConstants.PrivacyUrl);
    }

    private async void OnTermsClicked()
    {
        await _browserService.OpenUrlInBrowserAsync(LicenseConstants.TermsUrl);
    }
}
