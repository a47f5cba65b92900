/*
 * Shows an intro screen for measuring speaker distances, with a title, a description and a tall
 * illustration without side margins, and returns control to the setup flow when the user starts.
 */
using Microsoft.Maui.Controls;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Enums;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;

namespace OneApp.PageModels.Products.Settings.ListeningPosition.Edit;

public class ListeningPositionEditDistanceInfoPageModel : ImageTextArchetypeViewModel
{
    #region Properties

    public override bool TopContentHasSideMargins => false;

    #endregion Properties

    public ListeningPositionEditDistanceInfoPageModel()
    {
        // Begin simply advances the setup conductor to its next component; this page holds no
        // state of its own.
        FooterViewModel.UsePrimaryButton(FeatureResources.GeneralBegin, new Command(Next));
        
        PageTitle = FeatureResources.MeasureSpeakerDistances;
        FormattedText = new FormattedText(FeatureResources.MeasureSpeakerDistancesDescription);
        
        ExternalSpeakerAssetName = "ListeningPositionDistanceIntro";
        ImageAspect = ImageAspect.Tall;
    }

    /// <summary>
    /// Declared async void so it fits the Action that Command takes; the button returns at once,
    /// without waiting for the setup flow to move to its next step.
    /// </summary>
    private async void Next()
    { 
        await SetupConductor.NextComponentAsync(null);
    }
}
