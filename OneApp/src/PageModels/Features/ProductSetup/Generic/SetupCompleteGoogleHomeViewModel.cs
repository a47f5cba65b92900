/*
 * Shows the "product added" page at the end of setup, offering Google Home or Chromecast follow-up
 * steps. When the view initialises it sets the product image and colour, then chooses the body
 * text and footer buttons. The first matching case wins: an added pair, hidden Google content, a
 * device reporting a high enough Chromecast version, or the default Google Cast text. Each button
 * advances the setup flow, passing flags that say whether the later Google and newer Google Cast
 * steps should be skipped.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Factories;
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Providers;
using OneApp.Controls.ViewModels;
using OneApp.Controls.ViewModels.Buttons;
using OneApp.Controls.ViewModels.Buttons.Base;
using OneApp.Core.Constants;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.ChromeCast;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Content.Color;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Strings.Constants;
using OneApp.Utilities.Commands;
using OneApp.Core.Interfaces;

namespace OneApp.PageModels.Features.ProductSetup.Generic;

public class SetupCompleteGoogleHomeViewModel : ImageTextArchetypeViewModel
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SetupCompleteGoogleHomeViewModel));
    private readonly ISheetManager _sheetManager;
    private readonly IDialogService _dialogService;
    private IProduct _product;

    public SetupCompleteGoogleHomeViewModel(ISheetManager sheetManager, IDialogService dialogService)
    {
        PageTitle = FeatureResources.ProductAddedGoogleHeaderLabel;
        _sheetManager = sheetManager;
        _dialogService = dialogService;

        FooterViewModel.IsStatic = true;

        // These buttons are placeholders; EvaluateSetupCompleteTypeAsync sets the hero and
        // secondary button text and commands again in every case.
        FooterViewModel.UseHeroButton(FeatureResources.GeneralDone, new GuardedRelayCommand(Skip));
        FooterViewModel.UseSecondaryButton(
            FeatureResources.ProductAddedGoogleButtonLabel, new RelayCommand(OpenGoogleHome));
    }

    public override IconAppearence IconAppearance => IconAppearence.Circle;
    public override BackButtonTypesEnum BackButtonType => BackButtonTypesEnum.Next;
    public FormattedText BodyText { get; private set; }

    #region protected methods

    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        _product = SetupConductor.Parameters?.Product;
        ProductType = _product?.ProductType;
        ProductAssetColorId = SetupConductor.Parameters?.Color?.Id;
        // A second product selects the twin image; a single product gets the front image.
        ProductImageType = SetupConductor.Parameters?.SecondProduct != null
            ? ProductImageType.TwinProduct
            : ProductImageType.Front;

        FooterViewModel.UseContainer = true;
        // The body text and footer stay at their constructor values until this asynchronous
        // evaluation finishes.
        await EvaluateSetupCompleteTypeAsync();
    }
    #endregion

    #region commands

    private async Task EvaluateSetupCompleteTypeAsync()
    {
        // An added pair ends setup with a single Done button; the secondary button is hidden.
        if (SetupConductor.Parameters?.SetupPair.PairAdded == true)
        {
            FormattedText = new FormattedText(FeatureResources.ProductAddedPairedBodyLabel, true).ConvertBoldTagsToSpan();
            FooterViewModel.Hero.Text = FeatureResources.GeneralDone;
            FooterViewModel.Hero.Command = new GuardedRelayCommand(Skip);
            FooterViewModel.Secondary.IsVisible = false;
            return;
        }

        // When Google content should be hidden, the "already set up" text is shown with the
        // product's display name, and only Done remains.
        if (SetupConductor.Parameters?.ShouldHideGoogleContent == true)
        {
            FormattedText = new FormattedText(
                FeatureResources.ProductAddedGoogleAlreadySetupLabel.SafeFormat(ProductType?.DisplayName), true).
                ConvertBoldTagsToSpan();
            FooterViewModel.Hero.Text = FeatureResources.GeneralDone;
            FooterViewModel.Hero.Command = new GuardedRelayCommand(Skip);
            FooterViewModel.Secondary.IsVisible = false;
            return;
        }

        // The device is asked for its Chromecast info only when both the product and its type are
        // known; otherwise the default text below is used.
        if (_product != null && ProductType != null)
        {
            ChromeCastSetupInfo chromeCastSetupInfo = await _product.Sources.ChromeCast.GetChromeCastSetupInfoAsync();
            _logger.Info("this is the chromecast version: " + (chromeCastSetupInfo?.CastVersion ?? "no castversion found"));
            Version converted = ChromecastVersionInfoExtension.Convert(chromeCastSetupInfo, _logger);
            // A cast version at or above the Chromecast2Version constant gets the "already set up"
            // text. Its secondary button then leads to the newer Google Cast activation instead of
            // Google Home.
            if (converted >= MozartConstants.Chromecast2Version) {
                FormattedText = new FormattedText(
                    FeatureResources.ProductAddedGoogleAlreadySetupLabel.SafeFormat(ProductType.DisplayName), false);
                FooterViewModel.Hero.Text = FeatureResources.GeneralDone;
                FooterViewModel.Hero.Command = new GuardedRelayCommand(Skip);
                FooterViewModel.Secondary.Text = FeatureResources.GoogleCast20Activate;
                FooterViewModel.Secondary.Command = new RelayCommand(OpenNewGoogleChromecast);
                return;
            }
        }

        // This is the default for every case not handled above: the Google Cast setup text with a
        // Google Home secondary button.
        FormattedText = new FormattedText(
            FeatureResources.ProductAddedGoogleCastSetupLabel.ReplaceBreakKeywordsWithNewLines(), true).
            ConvertBoldTagsToSpan();
        FooterViewModel.Hero.Text = FeatureResources.GeneralDone;
        FooterViewModel.Hero.Command = new GuardedRelayCommand(Skip);
        FooterViewModel.Secondary.Text = FeatureResources.ProductAddedGoogleButtonLabel;
        FooterViewModel.Secondary.Command = new RelayCommand(OpenGoogleHome);
    }

    /// <summary>
    /// Continues without skipping either Google step.
    /// </summary>
    private void OpenGoogleHome() =>
        SetupConductor.NextComponentAsync(CreateSkipComponentsParameter(skipGoogle: false, skipGoogle20: false));

    /// <summary>
    /// Continues and skips both Google steps.
    /// </summary>
    private void Skip() =>
        SetupConductor.NextComponentAsync(CreateSkipComponentsParameter(skipGoogle: true, skipGoogle20: true));

    /// <summary>
    /// Skips only the classic Google step and keeps the newer Google Cast step.
    /// </summary>
    private void OpenNewGoogleChromecast() =>
        SetupConductor.NextComponentAsync(CreateSkipComponentsParameter(skipGoogle: true, skipGoogle20: false));

    #endregion
}
