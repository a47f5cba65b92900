/*
 * Backs the final Google Home setup page, which greets the user by the product's display name. Its
 * Next button publishes a personalize analytics message and then advances the setup conductor. The
 * product's colour and type are copied from the conductor parameters when the view initializes.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Content.Color;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product;
using OneApp.Application.Helpers;
using OneApp.Strings;
using OneApp.Layouts.Archetypes;
using OneApp.Utilities.Messengers;

namespace OneApp.PageModels.Features.ProductSetup.Google;
public class GoogleHomeCompletedPageModel : ImageContentArchetypeViewModel
{
    /// <summary>
    /// Lazy, so the messenger hub is only resolved when StartPersonalize first publishes.
    /// </summary>
    private readonly Lazy<ITinyMessengerHub> _tinyMessengerHub;
    private ColorMetadata _color;

    public GoogleHomeCompletedPageModel(Lazy<ITinyMessengerHub> tinyMessengerHub)
    {
        PageTitle = FeatureResources.PageTitleGoogleHomeCompleted;
        _tinyMessengerHub = tinyMessengerHub;
        StartPersonalizeCommand = new RelayCommand(StartPersonalize);

        FooterViewModel.IsStatic = true;
        FooterViewModel.UsePrimaryButton(FeatureResources.GeneralNext, StartPersonalizeCommand);
    }

    public override BackButtonTypesEnum BackButtonType => BackButtonTypesEnum.ExitConfirmation;

    public ColorMetadata Color
    {
        get => _color;
        private set => Set(ref _color, value);
    }
    public RelayCommand StartPersonalizeCommand { get; }

    /// <summary>
    /// Rebuilt on every read from the conductor's product display name, so SetupConductor and its
    /// ProductSetup must already be set. The formatted title and the body are joined by
    /// TempTextHelper.KeepConcat.
    /// </summary>
    public FormattedText BodyContent
    {
        get
        {
            var name = SetupConductor.Parameters.ProductSetup.DisplayName;
            var title = FeatureResources.WelcomeOnboardingTitle.SafeFormat(name);
            var body = FeatureResources.WelcomeOnboardingBodyText;

            return new FormattedText(TempTextHelper.KeepConcat(title, body));
        }
    }

    private ITinyMessengerHub TinyMessengerHub => _tinyMessengerHub.Value;

    protected override Task OnViewInitializedAsync(System.Collections.Generic.IDictionary<string, string> parameters)
    {
        // GetValueOrDefault gives a default colour when the parameters carry none, and its Id sets
        // the product asset colour.
        Color = SetupConductor.Parameters.Color.GetValueOrDefault();
        ProductAssetColorId = Color.Id;
        ProductType = SetupConductor.Parameters.ProductSetup.ProductType;

        return base.OnViewInitializedAsync(parameters);
    }

    private async void StartPersonalize()
    {
        TinyMessengerHub.Publish(GvaSetupAnalyticsMessage.Personalize);
        await SetupConductor.NextComponentAsync();
    }
}
