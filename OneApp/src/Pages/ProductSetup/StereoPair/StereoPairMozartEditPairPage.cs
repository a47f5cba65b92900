/*
 * Shows the edit screen for a stereo pair: a description bound to SpeakerSelectedText above a
 * stereo pair control. The control's swap command and two play commands are taken from the view
 * model once. The two speakers are bound, so the control follows PrimarySpeaker and
 * SecondarySpeaker as they change.
 */
using CommunityToolkit.Maui;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.StereoPair;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.ProductSetup.StereoPair;
using Microsoft.Maui.Controls;
using Microsoft.Maui;

namespace OneApp.Pages.ProductSetup.StereoPair
{
    public class StereoPairMozartEditPairPage : FixedArchetype
    {
        private StereoPairMozartEditPairViewModel _viewModel;

        public StereoPairMozartEditPairPage(StereoPairMozartEditPairViewModel model) : base(model)
        {
            _viewModel = model;
            SetupDesign();
        }

        private void SetupDesign()
        {
            // Main Label
            var descriptionText = new BodyTextView();
            descriptionText.SetBinding(BodyTextView.TextProperty, nameof(StereoPairMozartEditPairViewModel.SpeakerSelectedText));

            // The commands are read at construction, so replacing those command properties later
            // does not reach the control. The SharedDimens.Spacing64 top margin separates the
            // control from the description.
            var stereoControl = new StereoPairControl()
            {
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, SharedDimens.Spacing64, 0, 0),
                SwapCommand = _viewModel.SwapAudioChannelsCommand,
                HasSmallImage = true,
                FirstPlayCommand = _viewModel.PlaySoundOnLeftSpeakerCommand,
                SecondPlayCommand = _viewModel.PlaySoundOnRightSpeakerCommand
            };
            // The first product pairs with PlaySoundOnLeftSpeakerCommand and the second with
            // PlaySoundOnRightSpeakerCommand, so PrimarySpeaker occupies the first slot.
            stereoControl.SetBinding(StereoPairControl.FirstProductProperty, nameof(StereoPairMozartEditPairViewModel.PrimarySpeaker));
            stereoControl.SetBinding(StereoPairControl.SecondProductProperty, nameof(StereoPairMozartEditPairViewModel.SecondarySpeaker));

            Container = new StackLayout
            {
                Children =
                {
                    descriptionText,
                    stereoControl
                }
            };
        }
    }
}
