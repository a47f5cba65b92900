/*
 * Builds the channel selection step: a two-row grid with a description on top and a stereo pair
 * control filling the rest. The control swaps positions through SwapSpeakerPositionsCommand and
 * plays sound on each side. Its two products are bound to MainSpeaker and OtherSpeaker, so changes
 * to those properties update it.
 */
using OneApp.Controls.Styles;
using OneApp.Controls.Views.StereoPair;
using OneApp.Controls.Views.Text;
using OneApp.Converters.ValueConverters.ProductSetup.StereoPair;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.ProductSetup.StereoPair;
using Microsoft.Maui.Controls;

namespace OneApp.Pages.ProductSetup.StereoPair
{

    public class StereoPairMozartSelectChannelsPage : FixedArchetype
    {
        private StereoPairMozartSelectChannelsViewModel _viewModel;
        private Grid _container = new Grid();
        private BodyTextView _description = new BodyTextView();
        private StereoPairControl _stereoPairControl = new StereoPairControl();

        public StereoPairMozartSelectChannelsPage(StereoPairMozartSelectChannelsViewModel model) : base(model)
        {
            _viewModel = model;
            SetupDesign();
        }

        private void SetupDesign()
        {
            // Container
            _container.RowDefinitions = new RowDefinitionCollection
            {
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Star }
            };

            // Description
            _description.SetBinding(BodyTextView.TextProperty, nameof(StereoPairMozartSelectChannelsViewModel.TopDescriptionText));
            // Grid.Add takes column first and then row, so (0, 0) puts the description in row 0
            // and (0, 1) below puts the control in row 1.
            _container.Add(_description, 0, 0);

            // Stereo Control
            _stereoPairControl.VerticalOptions = LayoutOptions.Center;
            _stereoPairControl.HasSmallImage = true;
            // The commands are copied from the view model now and are not bound.
            _stereoPairControl.SwapCommand = _viewModel.SwapSpeakerPositionsCommand;
            _stereoPairControl.FirstPlayCommand = _viewModel.PlaySoundOnLeftSpeakerCommand;
            _stereoPairControl.SecondPlayCommand = _viewModel.PlaySoundOnRightSpeakerCommand;
            _stereoPairControl.SetBinding(StereoPairControl.FirstProductProperty, nameof(StereoPairMozartSelectChannelsViewModel.MainSpeaker));
            _stereoPairControl.SetBinding(StereoPairControl.SecondProductProperty, nameof(StereoPairMozartSelectChannelsViewModel.OtherSpeaker));
            _container.Add(_stereoPairControl, 0, 1);

            Container = _container;
        }
    }
}
