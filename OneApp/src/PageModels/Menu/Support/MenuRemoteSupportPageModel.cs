/*
 * Shows a consent page for remote diagnostics that either grants or revokes consent, depending on
 * the state loaded from the diagnostics manager. The constructor builds the static texts, the
 * consent checkbox and a footer hero button. OnDerivedLoadAsync then reads the current
 * AccountConsent, keeps it, and sets the title, the checkbox and the button label to match. The
 * one hero command goes through OnAllow to the enable or disable path, and both reuse the consent
 * period from the loaded AccountConsent, so loading must finish before the button is pressed. A
 * successful update goes back one page.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Interfaces.Services.Browser;
using OneApp.Controls.ViewModels.Buttons;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.ListItems;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Text;
using OneApp.Core.Constants;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Support;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Strings;

namespace OneApp.PageModels.Menu.Support;

public class MenuRemoteSupportPageModel : ContentArchetypeViewModel
{
    public BodyTextViewModel Description { get; } = new();
    private readonly IAllowRemoteDiagnosticsManager _diagnosticsManager;
    private readonly INavigationService _navigationService;
    private readonly INotificationManager _notificationManager;
    private readonly IBrowserService _browserService;
    
    public MenuRemoteSupportPageModel(IAllowRemoteDiagnosticsManager diagnosticsManager, INavigationService navigationService, INotificationManager notificationManager, IBrowserService browserService)
    {
        // This placeholder text is replaced in OnDerivedLoadAsync by the text that includes the
        // consent period in days.
        Description.Text = FeatureResources.AllowRemoteDiagnosticsInformationAllow.ReplaceBreakKeywordsWithNewLines();
        var accessText = new FormattedText(FeatureResources.AllowRemoteDiagnosticsInformationAccess.ReplaceBreakKeywordsWithNewLines());
        accessText.FormatBullets();
        AccessText = accessText;
        
        AllowRemoteSupportCellVM = new CheckboxActionCellViewModel(FeatureResources.AllowRemoteDiagnosticsConsentText, false);
        // Each change of the tick enables or disables the hero button, so granting consent needs
        // the box to be ticked first.
        AllowRemoteSupportCellVM.CheckedCommand = new Command<CheckboxActionCellViewModel>(OnCheckboxChecked);
        
        // The terms and privacy tags in the description become links whose commands open the
        // matching URL in the browser.
        AllowRemoteSupportDescription = new FormattedText(FeatureResources.AcceptTermsRemoteDiagnosticsInfo).
            SetLink(StringExtensions.TermsLinkTag, new RelayCommand(OpenTermsUrl)).
            SetLink(StringExtensions.PrivacyLinkTag, new RelayCommand(OpenPrivatePolicyUrl));        
        
        _allowCommand = new RelayCommand(OnAllow);

        _diagnosticsManager = diagnosticsManager;
        _navigationService = navigationService;
        _notificationManager = notificationManager;
        _browserService = browserService;

        // The footer has a single hero button. Its label starts as Allow, and the load step may
        // change it to Revoke.
        FooterViewModel.IsStatic = true;
        FooterViewModel.UseHeroButton(FeatureResources.GeneralAllow, _allowCommand, false);
    }
    
    public FormattedText AccessText { get; }
    public CheckboxActionCellViewModel AllowRemoteSupportCellVM { get; }
    public FormattedText AllowRemoteSupportDescription { get; }

    private ICommand? _allowCommand;
    /// <summary>
    /// This caches the loaded consent state. OnAllow reads it when the button is pressed to choose
    /// between granting and revoking.
    /// </summary>
    private bool _isAllowed;
    
    /// <summary>
    /// This is null until the load step finishes. Both update methods dereference it with ! to read
    /// the period in hours.
    /// </summary>
    private AccountConsent? _accountConsent;

    protected override async Task OnDerivedLoadAsync()
    {
        _accountConsent = await _diagnosticsManager.GetIsAllowedRemoteDiagnosticsAsync();
        _isAllowed = _accountConsent.HasConsent;
        
        PageTitle = _isAllowed ? FeatureResources.PageTitleAllowRemoteDiagnosticsRevoked : FeatureResources.PageTitleAllowRemoteDiagnostics;
        
        // When consent already exists, the checkbox is hidden and shown as ticked, because
        // revoking needs no confirmation. For that reason the Revoke button is enabled directly
        // below.
        AllowRemoteSupportCellVM.IsVisible = !_isAllowed;
        AllowRemoteSupportCellVM.Value = _isAllowed;
        
        if (!_isAllowed)
        {
            FooterViewModel.Hero.Text = FeatureResources.GeneralAllow;
        }
        else
        {
            FooterViewModel.Hero.Text = FeatureResources.GeneralRevoke;
            FooterViewModel.Hero.IsEnabled = true;
        }

        var text = FeatureResources.AcceptTermsRemoteDiagnosticsContentV2;
        // The period in days fills the format placeholder. For example, a value of 7 replaces {0}
        // with 7.
        text = string.Format(text, _accountConsent.ConsentPeriodInDays);
        
        Description.Text = text.ReplaceBreakKeywordsWithNewLines();
    }

    private void OnCheckboxChecked(CheckboxActionCellViewModel checkboxVM) => FooterViewModel.Hero.IsEnabled = checkboxVM.Value;
    
    /// <summary>
    /// Both branches start async void methods without awaiting them, so OnAllow returns before the
    /// update completes.
    /// </summary>
    private void OnAllow()
    {
        if (_isAllowed)
        {
            DisableRemoteDiagnosticsAsync();
        }
        else
        {
            EnableRemoteDiagnosticsAsync();
        }
    }
   
    private async void EnableRemoteDiagnosticsAsync()
    {
        // The loading scope stays open across the await and is disposed only when the method
        // exits.
        using var _ = PageLoader.CreateLoadingScope();

        // The page text shows the period in days, but the update is sent with the period in hours.
        // Both values come from the same AccountConsent.
        var result = await _diagnosticsManager.UpdateAllowRemoteDiagnosticsAsync(true, _accountConsent!.ConsentPeriodInHours);

        if (result)
        {
            _navigationService.GoBack(1);
        }
        else
        {
            _notificationManager.ShowNotification(new NotificationMessage(FeatureResources.GeneralErrorIsTheConnectionToTheSpeakerOK, NotificationType.Error));
        }
    }
    
    private async void DisableRemoteDiagnosticsAsync()
    {
        using var _ = PageLoader.CreateLoadingScope();
        
        // Revoking sends false together with the same period in hours that was loaded.
        var result = await _diagnosticsManager.UpdateAllowRemoteDiagnosticsAsync(false, _accountConsent!.ConsentPeriodInHours);

        if (result)
        {
            // The local state is cleared only after the manager reports success, and then the page
            // notifies the user and goes back one page.
            _isAllowed = false;
            _notificationManager.ShowNotification(new NotificationMessage(
                FeatureResources.AllowRemoteDiagnosticsDisableNotification, NotificationType.Info));
            
            _navigationService.GoBack(1);
        }
    }

    /// <summary>
    /// These link handlers are async void so they can be bound to the RelayCommand instances set up
    /// in the constructor.
    /// </summary>
    private async void OpenPrivatePolicyUrl()
    {
        await _browserService.OpenUrlInBrowserAsync(LicenseConstants.PrivacyUrl);
    }

    private async void OpenTermsUrl()
    {
        await _browserService.OpenUrlInBrowserAsync(LicenseConstants.TermsUrl);
    }
}
