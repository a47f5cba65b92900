/*
 * Backs a static information page about spatial audio. Its texts come from FeatureResources, and
 * each link cell or the learn-more command opens a fixed help page in the external browser. The
 * browser service behind them is resolved lazily on first use.
 */
using System.Windows.Input;
using OneApp.Application.Interfaces.Services.Browser;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Text;
using OneApp.Core.Extensions;
using OneApp.Core.Models.FontImage;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Strings;

using CommunityToolkit.Mvvm.Input;

namespace OneApp.ViewModels.ProductControl.SoundControl;

public class SpatialAudioInfoPageModel : ContentArchetypeViewModel
{
    /// <summary>
    /// Resolved on first access through BrowserService, so constructing the page does not create
    /// the browser service.
    /// </summary>
    private readonly Lazy<IBrowserService> _browserService;

    public SpatialAudioInfoPageModel(Lazy<IBrowserService> browserService)
    {
        _browserService = browserService;

        PageTitle = FeatureResources.GeneralSpatialAudio;

        Description = new BodyTextViewModel();
        Description.Text = FeatureResources.SpatialAudioInfoPageBodyDescription;

        VirtualiseBody = new BodyTextViewModel();
        VirtualiseBody.Text = FeatureResources.SpatialAudioInfoPageVirtualiseDescription;

        ImmersiveBody = new BodyTextViewModel();
        // Only this body text is passed through ReplaceBreakKeywordsWithNewLines before display;
        // the other sections use the resource text as it is.
        ImmersiveBody.Text = FeatureResources.SpatialAudioInfoPageImmersiveDescription.ReplaceBreakKeywordsWithNewLines();

        HeadtrackingBody = new BodyTextViewModel();
        HeadtrackingBody.Text = FeatureResources.SpatialAudioInfoPageHeadTrackingDescription;

        // Link labels are fixed strings rather than FeatureResources entries. Each cell runs its
        // own handler and shows an external-link icon on the right.
        TidalInBOAppCell = new CommandActionCellViewModel("TIDAL x SOLTEVO App", new RelayCommand(TidalInBOAppSelected), rightFontImage: FontImageEnum.ExternalLink);

        TidaliOSAppCell = new CommandActionCellViewModel("TIDAL (iOS)", new RelayCommand(TidaliOSAppSelected), rightFontImage: FontImageEnum.ExternalLink);

        TidalAndroidAppCell = new CommandActionCellViewModel("TIDAL (Android)", new RelayCommand(TidalAndroidAppSelected), rightFontImage: FontImageEnum.ExternalLink);

        AppleMusiciOSCell = new CommandActionCellViewModel("Apple Music (iOS)", new RelayCommand(AppleMusiciOSSelected), rightFontImage: FontImageEnum.ExternalLink);

        AppleMusicAndroidCell = new CommandActionCellViewModel("Apple Music (Android)", new RelayCommand(AppleMusicAndroidSelected), rightFontImage: FontImageEnum.ExternalLink);
    }

    public BodyTextViewModel Description { get; }
    public BodyTextViewModel VirtualiseBody { get; }
    public BodyTextViewModel ImmersiveBody { get; }
    public BodyTextViewModel HeadtrackingBody { get; }

    /// <summary>
    /// Expression-bodied, so each read of the property creates a new RelayCommand bound to
    /// OnLearnMoreSelected.
    /// </summary>
    public ICommand LearnMoreCommand => new RelayCommand(OnLearnMoreSelected);

    public string LearnMoreText => FeatureResources.GeneralLearnMoreOnWebsite;
    public string Virtualise => FeatureResources.GeneralVirtualize;
    public string Immersive => FeatureResources.GeneralImmersive;
    public string AudioFormatsHeader => FeatureResources.SpatialAudioInfoPageAppsHeader;
    public string HeadTracking => FeatureResources.GeneralHeadTracking;
    public CommandActionCellViewModel TidalInBOAppCell { get; }
    public CommandActionCellViewModel TidaliOSAppCell { get; }
    public CommandActionCellViewModel TidalAndroidAppCell { get; }
    public CommandActionCellViewModel AppleMusiciOSCell { get; }
    public CommandActionCellViewModel AppleMusicAndroidCell { get; }

    private IBrowserService BrowserService => _browserService.Value;

    /// <summary>
    /// Each handler awaits the browser open. Being async void and started by a RelayCommand, the
    /// command returns without waiting for the page to open.
    /// </summary>
    private async void TidalInBOAppSelected()
    {
        await BrowserService.OpenUrlInBrowserAsync("https://support.vendor.example/hc/sections/24437151557009-TIDAL");
    }

    private async void TidaliOSAppSelected()
    {
        await BrowserService.OpenUrlInBrowserAsync("https://support.vendor.example/hc/articles/21149539145873");
    }

    private async void TidalAndroidAppSelected()
    {
        await BrowserService.OpenUrlInBrowserAsync("https://support.vendor.example/hc/articles/19395226679313");
    }

    private async void AppleMusiciOSSelected()
    {
        // Opens the same page as TidaliOSAppSelected.
        await BrowserService.OpenUrlInBrowserAsync("https://support.vendor.example/hc/articles/21149539145873");
    }

    private async void AppleMusicAndroidSelected()
    {
        // Opens the same page as TidalAndroidAppSelected.
        await BrowserService.OpenUrlInBrowserAsync("https://support.vendor.example/hc/articles/19395226679313");
    }

    private async void OnLearnMoreSelected()
    {
        // Target of LearnMoreCommand, which is used for the learn-more-on-website link.
        await BrowserService.OpenUrlInBrowserAsync("https://support.vendor.example/hc/en-us/sections/24437151557009-TIDAL");
    }
}
