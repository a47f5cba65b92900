/*
 * Setup-flow page that shows a microphone image and instructions. On confirm, it checks the
 * product's room-compensation microphones and records any error in the shared setup parameters
 * before moving on. When no setup parameters exist, the page skips its phase on load instead of
 * showing normally.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Models.Product.RoomCompensation;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;

namespace OneApp.PageModels.Products.Settings.ListeningPosition
{
    internal class ListeningPositionMicrophonePageModel : ImageTextArchetypeViewModel
    {
        public ListeningPositionMicrophonePageModel()
        {
            FooterViewModel.UseSecondaryButton(FeatureResources.GeneralConfirm, new RelayCommand(Next));
        }

        protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
        {
            PageTitle = FeatureResources.ListeningPositionMicrophoneTitle;
            FormattedText = new(FeatureResources.ListeningPositionMicrophoneDescription);
            // Null-conditional access lets initialization run even when there are no setup
            // parameters.
            ProductInfo = SetupConductor.Parameters?.Product?.ProductInfo;
            ProductImageType = Core.Models.Images.ProductImageType.ProductFamilyMicrophone;
            ImageAspect = Core.Models.Common.ImageAspect.Wide;
            return base.OnViewInitializedAsync(parameters);
        }

        protected override Task OnDerivedLoadAsync()
        {
            // Without parameters there is no product to query in Next, so the whole phase is
            // skipped.
            if (SetupConductor.Parameters == null)
            {
                SetupConductor.SkipCurrentPhaseAsync();
                return Task.CompletedTask;
            }
            return base.OnDerivedLoadAsync();
        }

        private async void Next()
        {
            var micInfo = await SetupConductor.Parameters.Product.RoomCompensation.GetMicrophoneInfoAsync();
            var states = await SetupConductor.Parameters.Product.RoomCompensation.GetMicrophoneInputStatesAsync();

            // Microphones being off takes precedence. If some are off and others are in error, the
            // state is ErrorMicrophonesOff.
            if (micInfo.AnyMicrophonesOff)
            {
                SetupConductor.Parameters.RoomCompensationErrorState = AdvancedRoomCompensationState.ErrorMicrophonesOff;
            }
            else if (states.Any(x => x == MicrophoneState.Error))
            {
                SetupConductor.Parameters.RoomCompensationErrorState = AdvancedRoomCompensationState.ErrorMicrophones;
            }
            else
            {
                // The state is cleared when no problem is found, so an error from an earlier pass
                // does not carry forward.
                SetupConductor.Parameters.RoomCompensationErrorState = null;
            }

            // The flow advances in every case; any error travels only through
            // RoomCompensationErrorState.
            await SetupConductor.NextComponentAsync();
        }
    }
}
