/*
 * Shows the "product added" page that offers voice assistant setup. Both footer buttons continue
 * the setup flow and pass a parameter saying whether the voice assistant step should be skipped:
 * Done skips it and the setup button does not. Product info for the page is copied from the setup
 * parameters when the view initialises.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using OneApp.Controls.ViewModels;
using OneApp.Controls.ViewModels.Buttons;
using OneApp.Controls.ViewModels.Buttons.Base;
using OneApp.Core.Extensions;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Enums;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;
using OneApp.Utilities.Commands;

namespace OneApp.PageModels.Features.ProductSetup.Generic;

public class SetupCompleteVoiceAssistantViewModel : ImageContentArchetypeViewModel
{
    public SetupCompleteVoiceAssistantViewModel()
    {
        PageTitle = FeatureResources.ProductAddedGoogleHeaderLabel;

        FooterViewModel.IsStatic = true;
        FooterViewModel.UseSecondaryButton(
            FeatureResources.ProductAddedAlexaSetupButtonLabel, new GuardedRelayCommand(OpenVoiceAssistant));
        FooterViewModel.UsePrimaryButton(FeatureResources.GeneralDone, new GuardedRelayCommand(Skip));
    }

    public override IconAppearence IconAppearance => IconAppearence.Circle;
    public override BackButtonTypesEnum BackButtonType => BackButtonTypesEnum.Next;
    /// <summary>
    /// A new FormattedText is built on every read of this property.
    /// </summary>
    public FormattedText BodyText => new FormattedText(
        FeatureResources.ProductAddedAlexaSetupCompleteBody.ReplaceBreakKeywordsWithNewLines(), false);

    #region protected methods

    protected override Task OnViewInitializedAsync(
        IDictionary<string, string> parameters)
    {
        ProductInfo = SetupConductor.Parameters.ProductInfo;
        return base.OnViewInitializedAsync(parameters);
    }
    #endregion

    #region commands

    private void Skip() => PerformNextComponent(shouldSkipVoiceAssistant: true);

    private void OpenVoiceAssistant() => PerformNextComponent(false);

    /// <summary>
    /// Both commands go through here, so the skip flag is the only difference between them; the
    /// conductor call is not awaited.
    /// </summary>
    private void PerformNextComponent(bool shouldSkipVoiceAssistant)
    {
        SkipVoiceAssistantParameter param = CreateSkipVoiceAssistantParameter(shouldSkipVoiceAssistant);
        SetupConductor.NextComponentAsync(param);
    }
    #endregion
}
