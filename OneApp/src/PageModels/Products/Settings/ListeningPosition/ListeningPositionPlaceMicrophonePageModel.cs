/*
 * Setup-flow page that shows how to place the microphone, using a wide image and a description.
 * Its confirm button only advances to the next setup component and records nothing.
 */
using CommunityToolkit.Mvvm.Input;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;

namespace OneApp.PageModels.Products.Settings.ListeningPosition
{
    public class ListeningPositionPlaceMicrophonePageModel : ImageTextArchetypeViewModel
    {
        public ListeningPositionPlaceMicrophonePageModel()
        {
            FooterViewModel.UseSecondaryButton(FeatureResources.GeneralConfirm, new RelayCommand(Next));
        }

        /// <summary>
        /// Opts out of the side margins the archetype applies to top content.
        /// </summary>
        public override bool TopContentHasSideMargins => false;

        protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
        {
            PageTitle = FeatureResources.ListeningPositionPlaceMicrophoneTitle;
            FormattedText = new(FeatureResources.ListeningPositionPlaceMicrophoneDescription);
            ProductInfo = SetupConductor.Parameters?.Product?.ProductInfo;
            ProductImageType = Core.Models.Images.ProductImageType.PlaceMicrophone;
            ImageAspect = Core.Models.Common.ImageAspect.Wide;
            return base.OnViewInitializedAsync(parameters);
        }

        private void Next()
        {
            SetupConductor.NextComponentAsync();
        }
    }
}
