/*
 * Shows a marketing-consent switch between two link cells whose commands open the privacy and
 * terms URLs through the injected browser service. The constructor builds all three cells and
 * wires the static footer's primary button to Next. Next reads the switch value at tap time and
 * hands control to the setup conductor.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Controls.ViewModels;
using OneApp.Controls.ViewModels.Buttons;
using OneApp.Controls.ViewModels.Buttons.Base;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Constants;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.FontImage;
using OneApp.Layouts.Archetypes;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Strings;

namespace OneApp.PageModels.Features.ProductSetup.Common;

/// <summary>
/// Marketing consent screen; the switch decides whether the flow moves to the next component or
/// skips the rest of this phase.
/// </summary>
public class PushMarketingPermissionsViewModel : ContentArchetypeViewModel
{
    private readonly Application.Interfaces.Services.Browser.IBrowserService _browserService;

    /// <summary>
    /// These are read from resources once, when the instance is created; being get-only, they raise
    /// no change notification afterwards.
    /// </summary>
    public string BodyText { get; } = FeatureResources.PushNotificationBOOffersDescriptionSetupFlow;
    public string PrimaryButtonText { get; } = FeatureResources.GeneralNext;
    private CommandActionCellViewModel _privacyPolicyCellViewModel;
    private CommandActionCellViewModel _termsOfUseCellViewModel;
    private SwitchActionCellViewModel _acceptMarketingCellViewModel;

    public PushMarketingPermissionsViewModel(Application.Interfaces.Services.Browser.IBrowserService browserService)
    {
        _browserService = browserService;
        PageTitle = FeatureResources.PushMarketingPermissionPageTitle;

        // The cells are built in the constructor, so the bound properties are non-null before the
        // view binds to them.
        _privacyPolicyCellViewModel = new CommandActionCellViewModel(
            FeatureResources.RegisterSentencePrivacyPolicy, new RelayCommand(OpenPrivatePolicyUrl), rightFontImage: FontImageEnum.OffSiteLink, showDividerLine: true);
        _termsOfUseCellViewModel = new CommandActionCellViewModel(
            FeatureResources.RegisterSentenceTerms, new RelayCommand(OpenTermsUrl), rightFontImage: FontImageEnum.OffSiteLink, showDividerLine: true);
        // The switch starts off, so consent has to be turned on explicitly.
        _acceptMarketingCellViewModel = new SwitchActionCellViewModel(
            FeatureResources.PushNotificationBOOffersCheckboxTitle, false);

        FooterViewModel.IsStatic = true;
        FooterViewModel.UsePrimaryButton(PrimaryButtonText, new RelayCommand(Next));
    }

    #region properties

    /// <summary>
    /// Set raises a change notification. Next reads the backing field, so a cell assigned through
    /// this setter is the one whose Value decides the route.
    /// </summary>
    public SwitchActionCellViewModel AcceptMarketingCellViewModel
    {
        get => _acceptMarketingCellViewModel;
        set => Set(ref _acceptMarketingCellViewModel, value);
    }

    public CommandActionCellViewModel PrivacyPolicyCellViewModel
    {
        get => _privacyPolicyCellViewModel;
        set => Set(ref _privacyPolicyCellViewModel, value);
    }

    public CommandActionCellViewModel TermsOfUseCellViewModel
    {
        get => _termsOfUseCellViewModel;
        set => Set(ref _termsOfUseCellViewModel, value);
    }

    public override BackButtonTypesEnum BackButtonType => BackButtonTypesEnum.Next;
    #endregion properties

    #region commands

    /// <summary>
    /// This is async void because RelayCommand wraps a plain Action. Conductor exceptions go
    /// unobserved, and nothing here stops a second tap from starting another call while the first
    /// is still pending.
    /// </summary>
    private async void Next()
    {
        // Only accepted consent continues the phase; declining skips its remaining components.
        if (_acceptMarketingCellViewModel.Value)
        {
            await SetupConductor.NextComponentAsync();
        }
        else
        {
            await SetupConductor.SkipCurrentPhaseAsync();
        }
    }

    /// <summary>
    /// async void: exceptions raised while opening the browser are not observed by the command.
    /// </summary>
    private async void OpenPrivatePolicyUrl()
    {
        await _browserService.OpenUrlInBrowserAsync(LicenseConstants.PrivacyUrl);
    }

    /// <summary>
    /// Like the privacy link, any exception raised while opening the browser is not observed by the
    /// command.
    /// </summary>
    private async void OpenTermsUrl()
    {
        await _browserService.OpenUrlInBrowserAsync(LicenseConstants.TermsUrl);
    }
    #endregion commands
}
