/*
 * Shows a Spotify welcome page with a fixed title, image and heading, plus two footer buttons. The
 * constructor builds the commands and then wires them into the footer. Each load relabels the hero
 * button according to whether the Spotify app is installed. The hero button always calls the
 * app-open method, whatever its label says. The secondary button opens a Spotify web page in the
 * browser.
 */
using OneApp.Application.Interfaces.Services.Browser;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Images;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;
using OneApp.Utilities.Extensions;
using System.Windows.Input;

namespace OneApp.PageModels.Music.Spotify;

public class SpotifyWelcomeViewModel : ImageTextArchetypeViewModel
{
    private const string SpotifyUrl = "https://www.spotify.com/us/connect/";

    private readonly IBrowserService _browserService;
    private readonly IExternalAppService _externalAppService;

    public SpotifyWelcomeViewModel(IBrowserService browserService, IExternalAppService externalAppService)
    {
        _browserService = browserService.ThrowIfParameterIsNull(nameof(browserService));
        _externalAppService = externalAppService.ThrowIfParameterIsNull(nameof(externalAppService));

        // The commands must exist before the footer calls below, because the footer receives these
        // instances and the get-only properties would otherwise still be null.
        OpenSpotifyCommand = new Command(OpenSpotify);
        LearnMoreCommand = new Command(LearnMore);

        PageTitle = FeatureResources.ProductSupportSpotifyReadyTitle;

        FooterViewModel.UseSecondaryButton(FeatureResources.GeneralLearnMore, LearnMoreCommand);
        // This label is only the starting value; OnDerivedLoadAsync overwrites it on every load.
        FooterViewModel.UseHeroButton(FeatureResources.GetSpotifyFree, OpenSpotifyCommand);

        ImageType = Core.Models.Images.ImageType.SpotifySafariIcon;
        FormattedText = new FormattedText(FeatureResources.SpotifyWelcomeHeadingText);
    }

    private ICommand LearnMoreCommand { get; }

    private ICommand OpenSpotifyCommand { get; }

    protected override Task OnDerivedLoadAsync()
    {
        // The install check is repeated on every load, so installing the app between visits
        // changes the label to the open text; the command behind the button stays the same.
        FooterViewModel.Hero.Text = _externalAppService.IsSpotifyInstalled() ? FeatureResources.SpotifyOpenAppText : FeatureResources.GetSpotifyFree;

        return base.OnDerivedLoadAsync();
    }

    private void OpenSpotify()
    {
        _externalAppService.OpenSpotifyApp();
    }

    /// <summary>
    /// Declared async void so it fits the parameterless delegate that Command takes.
    /// </summary>
    private async void LearnMore()
    {
        await _browserService.OpenUrlInBrowserAsync(SpotifyUrl);
    }
}
