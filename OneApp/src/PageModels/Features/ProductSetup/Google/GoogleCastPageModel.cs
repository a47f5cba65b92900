/*
 * Backs the Google Cast opt-in page. Its body text has two tappable links that open Google's terms
 * and cast privacy pages in the system browser. Its footer buttons enable cast or decline it. Both
 * buttons end in ExecuteNextAsync and differ only in the skip-Google flag handed to the setup
 * conductor.
 */
using System;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Services.Browser;
using OneApp.Controls.Extensions;
using OneApp.Core.Extensions;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Images;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Strings;
using OneApp.Layouts.Archetypes;
using OneApp.Utilities.Commands;

namespace OneApp.PageModels.Features.ProductSetup.Google;

public class GoogleCastPageModel : ImageTextArchetypeViewModel
{
    private readonly IBrowserService _browserService;

    public GoogleCastPageModel(IBrowserService browserService)
    {
        PageTitle = "Google Cast";
        _browserService = browserService;
        FooterViewModel.IsStatic = true;
        FooterViewModel.UseSecondaryButton(FeatureResources.GoogleCastSetupNoThanks, new GuardedRelayCommand(NoThanks));
        FooterViewModel.UsePrimaryButton(FeatureResources.GoogleCastEnable, new GuardedRelayCommand(EnableCast));

        // BodyText builds a new FormattedText with fresh link commands on every read, so this
        // assignment fixes one instance for the page.
        FormattedText = BodyText;
        ImageType = Core.Models.Images.ImageType.ProductSetupGoogleCast;
    }

    public ArchetypeContentTypes ContentType => ArchetypeContentTypes.Text;

    /// <summary>
    /// Manual starts get the normal back button. Any other start type, or a missing conductor or
    /// parameters, gets an exit confirmation instead.
    /// </summary>
    public override BackButtonTypesEnum BackButtonType => SetupConductor?.Parameters?.StartType == SetupStartType.Manual ? BackButtonTypesEnum.Default : BackButtonTypesEnum.ExitConfirmation;

    public FormattedText BodyText
    {
        get
        {
            var bodyText = new FormattedText(FeatureResources.GoogleCastPrivacyPolicyText);
            // The link tags mark spans in the resource text, and each tag is bound to a command
            // that opens the matching URL.
            bodyText.SetLink(StringExtensions.TermsLinkTag, new RelayCommand(OpenTermsUrl));
            bodyText.SetLink(StringExtensions.PrivacyLinkTag, new RelayCommand(OpenPrivacyPolicyUrl));

            return bodyText;
        }
    }

    private async void EnableCast() => await ExecuteNextAsync();

    private async void NoThanks() => await ExecuteNextAsync(true);

    private async Task ExecuteNextAsync(bool shouldSkip = false) => await SetupConductor.NextComponentAsync(CreateSkipGoogleParameter(shouldSkip));

    private async void OpenPrivacyPolicyUrl() => await _browserService.OpenUrlInBrowserAsync("https://support.google.com/chromecastbuiltin/answer/6076570", AppBrowserLaunchMode.SystemPreferred);

    private async void OpenTermsUrl() => await _browserService.OpenUrlInBrowserAsync("https://www.google.com/policies/", AppBrowserLaunchMode.SystemPreferred);
}
