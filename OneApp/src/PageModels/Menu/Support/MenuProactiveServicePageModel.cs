/*
 * A settings page for the proactive-service switch, plus a description with terms and privacy
 * links that open in the browser. On initialisation, unless the user is coming from sign-up, the
 * page loads the account options and sets the switch from ProactiveSupport. The change handler is
 * attached only while the page is loaded. It writes the new value into that same options object
 * and updates the account-options cache without awaiting. When the user comes from sign-up, the
 * options stay null, so switch changes are not stored.
 */
using System.Text.Json;
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Constants;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Accounts;
using OneApp.Core.Models.Common.Text;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Strings;
using Microsoft.Maui.ApplicationModel;

namespace OneApp.PageModels.Menu.Support;

public class MenuProactiveServicePageModel : ContentArchetypeViewModel
{
    /// <summary>
    /// This key expects a JSON boolean value, "true" or "false".
    /// </summary>
    public const string ComingFromSignUpKey = nameof(ComingFromSignUpKey);
    
    private readonly IAppManagers _appManagers;
    private readonly SwitchActionCellViewModel _allowProactiveServiceSwitch;
    private readonly FormattedText _allowProactiveServiceDescription;
    private readonly string _description;
    
    private AccountOptions? _accountOptions;

    public MenuProactiveServicePageModel(
        IAppManagers appManagers)
    {
        _appManagers = appManagers;
        PageTitle = FeatureResources.PageTitleSeeMoreExtendedSupport;
        // The two resource texts are joined by a blank line into one description.
        string allowProactiveServiceMessageText = FeatureResources.AcceptTermsRemoteDiagnosticsProactiveText + "\n\n" + FeatureResources.AcceptTermsRemoteDiagnosticsInfo;
        // Break keywords become new lines. Text tagged as terms or privacy becomes a tappable link
        // bound to the matching URL command.
        _allowProactiveServiceDescription = new FormattedText(allowProactiveServiceMessageText.ReplaceBreakKeywordsWithNewLines())
            .SetLink(StringExtensions.TermsLinkTag, new RelayCommand(OpenTermsUrl))
            .SetLink(StringExtensions.PrivacyLinkTag, new RelayCommand(OpenPrivatePolicyUrl));
        _allowProactiveServiceSwitch = new SwitchActionCellViewModel(FeatureResources.ProactiveServiceEnableText);

        string descriptionText = FeatureResources.SeeMoreExtendedSupportText;
        _description = descriptionText.ReplaceBreakKeywordsWithNewLines();
    }

    public SwitchActionCellViewModel AllowProactiveServiceSwitch => _allowProactiveServiceSwitch;
    public FormattedText AllowProactiveServiceDescription => _allowProactiveServiceDescription;
    public string DescriptionTitle => FeatureResources.ProactiveServiceWhatIsProactiveService;
    public string Description => _description;

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // The parameter must be present and hold a JSON boolean, or this line throws.
        bool isComingFromSignUp = JsonSerializer.Deserialize<bool>(parameters[ComingFromSignUpKey]);
        if (!isComingFromSignUp)
        {
            _accountOptions = _appManagers.Account.GetAccountOptions();
            if (_accountOptions is not null)
            {
                // A null ProactiveSupport maps to false through default.
                _allowProactiveServiceSwitch.Value = _accountOptions.ProactiveSupport ?? default;
            }
        }
        
        return base.OnViewInitializedAsync(parameters);
    }

    protected override Task OnDerivedLoadAsync()
    {
        // Subscribing on load and unsubscribing on unload keeps one handler per loaded instance,
        // so repeated loads do not save twice.
        _allowProactiveServiceSwitch.ValueChanged += OnSwitchChanged;
        return base.OnDerivedLoadAsync();
    }
    
    protected override Task OnDerivedUnloadAsync()
    {
        _allowProactiveServiceSwitch.ValueChanged -= OnSwitchChanged;
        return base.OnDerivedUnloadAsync();
    }

    /// <summary>
    /// oldValue is not used; the handler reads the switch's current Value instead.
    /// </summary>
    private void OnSwitchChanged(object? sender, bool oldValue)
    {
        if (_accountOptions is not null)
        {
            _accountOptions.ProactiveSupport = _allowProactiveServiceSwitch.Value;
            // The cache update is not awaited, so its failures are not observed here.
            _ = _appManagers.Account.UpdateAccountOptionsCacheAsync(_accountOptions);
        }
    }
    
    private void OpenPrivatePolicyUrl()
    {
        _ = Browser.OpenAsync(LicenseConstants.PrivacyUrl);
    }
    
    private void OpenTermsUrl()
    {
        _ = Browser.OpenAsync(LicenseConstants.TermsUrl);
    }
}
