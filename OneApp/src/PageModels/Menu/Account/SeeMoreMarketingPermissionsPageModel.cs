/*
 * Shows two formatted texts explaining marketing permissions, each with one tagged link that opens
 * a page in the external browser: the main text links to the privacy policy, and the reference
 * text links to an annual report page.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Services.Browser;
using OneApp.Core.Extensions;
using OneApp.Core.Models.Common.Text;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Strings;
using static OneApp.Core.Extensions.StringExtensions;

namespace OneApp.PageModels.Menu.Account;

public class SeeMoreMarketingPermissionsPageModel : ContentArchetypeViewModel
{
    private readonly Lazy<IBrowserService> _browserService;
    public SeeMoreMarketingPermissionsPageModel(Lazy<IBrowserService> browserService)
    {
        PageTitle = FeatureResources.PageTitleSeeMoreMarketingPermission;
        _browserService = browserService;

        // Break keywords in the resource string become real line breaks before the text is
        // wrapped.
        var text = FeatureResources.SeeMoreMarketingPermissionText.ReplaceBreakKeywordsWithNewLines();

        MainFormattedText = new FormattedText(text, false);
        // The span marked by PrivacyLinkTag, a constant from the statically imported
        // StringExtensions, runs the command when tapped.
        MainFormattedText.SetLink(PrivacyLinkTag, new RelayCommand(OpenPrivacyPolicy));

        var referenceText = FeatureResources.SeeMoreMarketingPermissionPrilaTorDescription;

        ReferenceFormattedText = new FormattedText(referenceText, false);
        ReferenceFormattedText.SetLink(AnnualReportLinkTag, new RelayCommand(OpenAnnualReport));
    }

    public FormattedText MainFormattedText { get; }

    public FormattedText ReferenceFormattedText { get; }

    private IBrowserService BrowserService => _browserService.Value;

    /// <summary>
    /// async void because it serves as a command target; the browser service is only resolved on
    /// the first tap.
    /// </summary>
    private async void OpenPrivacyPolicy()
    {
        await BrowserService.OpenUrlInBrowserAsync(Core.Constants.LicenseConstants.PrivacyUrl, AppBrowserLaunchMode.External);
    }

    private async void OpenAnnualReport()
    {
        await BrowserService.OpenUrlInBrowserAsync("https://investor.sample-vendor.example/financial-reports", AppBrowserLaunchMode.External);
    }
}
