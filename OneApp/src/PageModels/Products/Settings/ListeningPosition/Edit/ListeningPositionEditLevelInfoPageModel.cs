/*
 * Presents the introduction to adjusting speaker levels with a title, a formatted description and
 * a square image. Its Begin button hands control to the setup conductor's next component.
 */
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Common.Text;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;

namespace OneApp.PageModels.Products.Settings.ListeningPosition.Edit
{
    public class ListeningPositionEditLevelInfoPageModel : ImageTextArchetypeViewModel
    {
        public ListeningPositionEditLevelInfoPageModel()
        {
            FooterViewModel.UsePrimaryButton(FeatureResources.GeneralBegin, new Command(Next));
            PageTitle = FeatureResources.AdjustSpeakerLevels;

            FormattedText = new(FeatureResources.AdjustSpeakerLevelsDescription);
            // The image is selected by asset name, not by a product image type.
            ExternalSpeakerAssetName = "ListeningPositionLevelsIntro";
            ImageAspect = ImageAspect.Square;
        }

        /// <summary>
        /// Returning false overrides the archetype so its top content is laid out without side
        /// margins.
        /// </summary>
        public override bool TopContentHasSideMargins => false;

        /// <summary>
        /// Begin advances the setup flow without saving anything.
        /// </summary>
        private async void Next()
        {
            await SetupConductor.NextComponentAsync();
        }
    }
}
