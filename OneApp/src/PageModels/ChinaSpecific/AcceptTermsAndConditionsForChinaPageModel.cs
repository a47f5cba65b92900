/*
 * Shows the China-specific updated-terms page with four opt-in switches. The general, overseas and
 * shared-group switches gate the accept and disagree buttons, and the marketing switch stays
 * optional. Accepting saves all four choices, marks the user as being in China and navigates back.
 * Disagreeing first asks for confirmation: a positive answer accepts everything, and a negative
 * one quits the app. The two link commands open the Chinese privacy policy or terms page through a
 * boolean flag.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Core;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Models;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Enums;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Strings;

namespace OneApp.PageModels.ChinaSpecific;

[ExcludeFromCodeCoverage]
public class AcceptTermsAndConditionsForChinaPageModel : ContentArchetypeViewModel
{
    private readonly Lazy<INavigationService> _navigationService;
    private readonly Lazy<IStorageService> _storageService;
    private readonly Lazy<IDialogService> _dialogService;
    
    private bool _isGeneralTermsAccepted;
    private bool _isOverseasTermsAccepted;
    private bool _isShareWithRalvinexGroupTermsAccepted;
    private bool _isMarketingAccepted;

    public AcceptTermsAndConditionsForChinaPageModel(
        Lazy<INavigationService> navigationService,
        Lazy<IStorageService> storageService,
        Lazy<IDialogService> dialogService)
    {
        PageTitle = FeatureResources.PageTitleAcceptUpdatedTerms;

        _navigationService = navigationService;
        _storageService = storageService;
        _dialogService = dialogService;

        // The accept button's CanExecute is CanContinue. It is only re-checked when
        // OnAcceptedTermsUpdated calls ChangeCanExecute.
        AcceptUpdatedTermsCommand = new Command(AcceptUpdatedTerms, CanContinue);
        // The disagree command wraps the async prompt in an async lambda, because the Command
        // action is fire-and-forget.
        DisagreeTermsCommand = new Command(async () => await ShowPromptBeforeQuitingAsync(), CanDisagree);
        OpenTermsUrlCommand = new Command(NavigateToTermsAndConditionsForChina);
        OpenPrivacyPolicyUrlCommand = new Command(NavigateToPrivatePolicyForChina);

        // Tags in the general terms text become tappable spans that run the terms or privacy
        // command.
        GeneralTermsText = new FormattedText(FeatureResources.TermsTextForChina);
        GeneralTermsText.SetLink(StringExtensions.TermsLinkTag, OpenTermsUrlCommand);
        GeneralTermsText.SetLink(StringExtensions.PrivacyLinkTag, OpenPrivacyPolicyUrlCommand);

        OverseasTermsText = new FormattedText(FeatureResources.TermsTextForChina2);
        // The overseas text links its privacy tag to the privacy command, so tapping it opens the
        // privacy policy page.
        OverseasTermsText.SetLink(StringExtensions.PrivacyLinkTag, OpenPrivacyPolicyUrlCommand);
        ShareTermsText = new FormattedText(FeatureResources.TermsTextForChina3);
        MarketingText = new FormattedText(FeatureResources.RegisterLabelMarketing);

        // The footer's main button is accept and its secondary button is disagree, and both share
        // the command instances whose CanExecute changes with the switches.
        FooterViewModel.UseHeroButton(AcceptTermsButtonText, AcceptUpdatedTermsCommand);
        FooterViewModel.UseSecondaryButton(DisagreeTermsButtonText, DisagreeTermsCommand);
    }

    public FormattedText GeneralTermsText { get; set; }
    public FormattedText OverseasTermsText { get; set; }
    public FormattedText ShareTermsText { get; set; }
    public FormattedText MarketingText { get; set; }
    
    public override BackButtonTypesEnum BackButtonType => BackButtonTypesEnum.ClosePage;
    
    public Command AcceptUpdatedTermsCommand { get; }
    public Command OpenTermsUrlCommand { get; }
    public Command OpenPrivacyPolicyUrlCommand { get; }
    public Command DisagreeTermsCommand { get; }
    
    public string AcceptTermsButtonText => FeatureResources.AcceptTermsButtonAccept;
    public string DisagreeTermsButtonText => FeatureResources.DisagreeToTerms; 
    
    public bool IsGeneralTermsAccepted
    {
        get => _isGeneralTermsAccepted;
        set
        {
            Set(ref _isGeneralTermsAccepted, value);
            // The notify comes after Set so that CanContinue reads the new value when the buttons
            // re-query it.
            OnAcceptedTermsUpdated();
        }
    }

    public bool IsOverseasTermsAccepted
    {
        get => _isOverseasTermsAccepted;
        set
        {
            Set(ref _isOverseasTermsAccepted, value);
            OnAcceptedTermsUpdated();
        }
    }
    
    public bool IsShareWithRalvinexGroupTermsAccepted
    {
        get => _isShareWithRalvinexGroupTermsAccepted;
        set
        {
            Set(ref _isShareWithRalvinexGroupTermsAccepted, value);
            OnAcceptedTermsUpdated();
        }
    }
    
    public bool IsMarketingAccepted
    {
        get => _isMarketingAccepted;
        // This setter does not notify the commands, which matches CanContinue ignoring marketing.
        set => Set(ref _isMarketingAccepted, value);
    }

    private INavigationService NavigationService => _navigationService.Value;
    private IStorageService StorageService => _storageService.Value;
    private IDialogService DialogService => _dialogService.Value;

    private void AcceptUpdatedTerms()
    {
        // A loading indicator stays visible while the preferences are written and navigation back
        // starts, and it is disposed when the block ends.
        using (PageLoader.CreateLoadingScope())
        {
            // Each switch is saved under its own preference key. The marketing choice is saved
            // even when it is false.
            StorageService.SavePreference("UserHasAcceptedChineseGeneralTermsKey", IsGeneralTermsAccepted);
            StorageService.SavePreference("UserHasAcceptedChineseOverseaTermsKey", IsOverseasTermsAccepted);
            StorageService.SavePreference("UserHasAcceptedChineseShareWithRalvinexGroupTermsKey",
                IsShareWithRalvinexGroupTermsAccepted);
            StorageService.SavePreference("UserHasAcceptedChineseMarketingKey", IsMarketingAccepted);
            // This flag is always saved as true here, whatever the switches hold.
            StorageService.SavePreference("UserIsInChinaStorageKey", true);
        
            NavigationService.GoBack();
        }
    }

    /// <summary>
    /// true selects the privacy policy and false selects the terms. The display page reads this
    /// flag through its ShowPrivacyOrTermsKey parameter.
    /// </summary>
    private void NavigateToPrivatePolicyForChina() 
        => NavigationService.NavigateToChinesePrivacyPolicyOrTermsAndConditions(true);
    
    private void NavigateToTermsAndConditionsForChina() 
        => NavigationService.NavigateToChinesePrivacyPolicyOrTermsAndConditions(false);

    private void OnAcceptedTermsUpdated()
    {
        AcceptUpdatedTermsCommand.ChangeCanExecute();
        DisagreeTermsCommand.ChangeCanExecute();
    }
    
    private bool CanContinue()
    {
        // All three required switches must be on. For example, general and overseas on with
        // shared-group off gives false, so the accept button is disabled.
        return IsGeneralTermsAccepted && IsOverseasTermsAccepted && IsShareWithRalvinexGroupTermsAccepted;
    }

    private bool CanDisagree()
    {
        // The result is the exact opposite of CanContinue, so at any moment only one of the accept
        // and disagree buttons is enabled.
        return !CanContinue();
    }
    
    private async Task ShowPromptBeforeQuitingAsync()
    {
        // The nullable result separates three outcomes: true for the accept button, false for the
        // disagree button, and null when neither was chosen.
        var response = await DialogService.ShowPromptNullableAsync(
            FeatureResources.AcceptUpdatedTermsContentIfUserIsInChina.ReplaceBreakKeywordsWithNewLines(), 
            string.Empty, 
            FeatureResources.AcceptTermsButtonAccept,
            FeatureResources.DisagreeToTerms);

        switch (response)
        {
            case true:
                // Each setter raises ChangeCanExecute. Once all three are true, CanContinue holds,
                // and executing the accept command saves the preferences and goes back. The
                // marketing choice keeps whatever value it had.
                IsGeneralTermsAccepted = true;
                IsOverseasTermsAccepted = true;
                IsShareWithRalvinexGroupTermsAccepted = true;
                AcceptUpdatedTermsCommand.Execute(null);
                return;
            // Only an explicit disagree quits the application. A null response matches no case, so
            // the page simply stays open.
            case false when response is not null:
                Microsoft.Maui.Controls.Application.Current?.Quit();
                break;
        }
    }
}
