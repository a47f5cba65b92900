/*
 * Builds the product sound settings screen as one vertical stack of six sections: your setup,
 * source settings, playback, volume, equalizer and multiroom. The constructor calls one setup
 * method per section, and each method appends a header and its rows to the shared _container, so
 * call order decides on-screen order. Header text and some header visibility bind by path to
 * page-model properties. Each row instead gets a child view model from the page model as its own
 * BindingContext. The finished stack becomes the page content through Container.
 */
using OneApp.Controls.Domain.Commands;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Sliders;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings;
using Microsoft.Maui.Controls;

namespace OneApp.Pages.Products.Settings
{
    public class ProductSoundSettingsPage : ContentArchetype
    {
        /// <summary>
        /// The setup methods read this to get child view models and to build binding paths with
        /// nameof. It is assigned before any setup method runs, because each of them dereferences
        /// it.
        /// </summary>
        private ProductSoundSettingsPageModel _viewModel;

        /// <summary>
        /// This is the single stack that every section appends to. It is created at field
        /// initialisation, so it exists before the constructor's setup calls add children.
        /// </summary>
        private StackLayout _container = new StackLayout();

        public ProductSoundSettingsPage(ProductSoundSettingsPageModel viewModel)
            : base(viewModel)
        {
            _viewModel = viewModel;

            // These calls run in the visual order of the sections from top to bottom, so moving a
            // call moves that whole section.
            SetupYourSetup();
            SetupSourceSettings();
            SetupPlayback();
            SetupVolume();
            SetupEqualizer();
            SetupMultiroom();

            // Zero spacing leaves row separation to the rows themselves. The bottom margin of
            // SharedDimens.Spacing16 only pads below the last section.
            _container.Spacing = 0;
            _container.Margin = new Microsoft.Maui.Thickness(0, 0, 0,
                SharedDimens.Spacing16);

            // This is assigned after all children are added. The stack is the same instance either
            // way, so anything added later would still show.
            Container = _container;
        }

        /// <summary>
        /// The header binds its subtitle to YourSetupTitle and hides itself when YourSetupVisible
        /// is false. The five rows below get no visibility binding from this method.
        /// </summary>
        private void SetupYourSetup()
        {
            var yourSetupHeader = new SectionHeaderView();
            // String paths resolve against the page's inherited binding context, and nameof keeps
            // them in step when a view-model property is renamed.
            yourSetupHeader.SetBinding(SectionHeaderView.SubTitleProperty, nameof(_viewModel.YourSetupTitle));
            yourSetupHeader.SetBinding(VisualElement.IsVisibleProperty, nameof(_viewModel.YourSetupVisible));
            _container.Children.Add(yourSetupHeader);

            // Setting BindingContext on the cell overrides the inherited one, so the cell's
            // internal bindings read this row view model rather than the page model.
            var connectedSpeakers = new CommandActionCell
            {
                BindingContext = _viewModel.ConnectedSpeakersCell
            };
            _container.Children.Add(connectedSpeakers);

            var listeningPosition = new CommandActionCell
            {
                BindingContext = _viewModel.ListeningPositionCell
            };
            _container.Children.Add(listeningPosition);

            var stereoPair = new CommandActionCell
            {
                BindingContext = _viewModel.StereoPairCell
            };
            _container.Children.Add(stereoPair);

            var fakeSpeaker = new CommandActionCell
            {
                BindingContext = _viewModel.FakeConnectedSpeakersCell
            };
            _container.Children.Add(fakeSpeaker);

            var speakerConnection = new CommandActionCell
            {
                BindingContext = _viewModel.SpeakerConnectionCell
            };
            _container.Children.Add(speakerConnection);
        }

        private void SetupSourceSettings()
        {
            var sourceSettingsHeader = new SectionHeaderView();
            sourceSettingsHeader.SetBinding(SectionHeaderView.SubTitleProperty, nameof(_viewModel.SourceSettingsTitle));
            sourceSettingsHeader.SetBinding(VisualElement.IsVisibleProperty, nameof(_viewModel.SourceSettingVisible));
            _container.Children.Add(sourceSettingsHeader);

            var sources = new CommandActionCell
            {
                BindingContext = _viewModel.SourcesCell
            };
            _container.Children.Add(sources);

            // SignalInfo is used as a row view model in the same way as the *Cell properties, even
            // though it lacks that suffix.
            var signalInfoCell = new CommandActionCell
            {
                BindingContext = _viewModel.SignalInfo
            };
            _container.Children.Add(signalInfoCell);
        }

        /// <summary>
        /// The playback header binds only its title and has no IsVisible binding, so it stays shown
        /// whatever the view model's flags are. Switch rows use SwitchActionCell and command rows
        /// use CommandActionCell, and some rows are followed by a description.
        /// </summary>
        private void SetupPlayback()
        {
            var playbackHeader = new SectionHeaderView();
            playbackHeader.SetBinding(SectionHeaderView.SubTitleProperty, nameof(_viewModel.PlaybackTitle));
            _container.Children.Add(playbackHeader);

            var fadeInSwitchCell = new SwitchActionCell
            {
                BindingContext = _viewModel.FadeInSwitchCell
            };
            _container.Children.Add(fadeInSwitchCell);

            var lineInSensitivityCell = new CommandActionCell
            {
                BindingContext = _viewModel.LineInSensitivityCell
            };
            _container.Children.Add(lineInSensitivityCell);

            var lowLatencyLineInSwitchCell = new SwitchActionCell
            {
                BindingContext = _viewModel.LowLatencyLineInSwitchCell
            };
            _container.Children.Add(lowLatencyLineInSwitchCell);

            // The description text comes from the page model, but its visibility mirrors the
            // switch cell above through a binding whose source is that cell instance. The text
            // therefore disappears whenever the cell is hidden. The cell must be created first
            // because the binding refers to it.
            var lowLatencyLineDescription = new DescriptionView();
            lowLatencyLineDescription.SetBinding(Label.TextProperty, nameof(_viewModel.LowLatencyLineInDescription));
            lowLatencyLineDescription.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(VisualElement.IsVisible), source: lowLatencyLineInSwitchCell));
            _container.Children.Add(lowLatencyLineDescription);

            var loudnessSwitchCell = new SwitchActionCell
            {
                BindingContext = _viewModel.LoudnessSwitchCell
            };
            _container.Children.Add(loudnessSwitchCell);

            var loudnessDescription = new DescriptionView();
            loudnessDescription.SetBinding(Label.TextProperty, nameof(_viewModel.LoudnessDescription));
            loudnessDescription.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(VisualElement.IsVisible), source: loudnessSwitchCell));
            _container.Children.Add(loudnessDescription);

            var roomCompensationCell = new CommandActionCell
            {
                BindingContext = _viewModel.RoomCompensationCell
            };
            _container.Children.Add(roomCompensationCell);

            var roomCompensationDescription = new DescriptionView();
            roomCompensationDescription.SetBinding(Label.TextProperty, nameof(_viewModel.RoomCompensationDescription));
            // This uses the same pattern for a command cell: the description follows
            // roomCompensationCell's IsVisible.
            roomCompensationDescription.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(VisualElement.IsVisible), source: roomCompensationCell));
            _container.Children.Add(roomCompensationDescription);


            var drateDexPlacementCell = new CommandActionCell
            {
                BindingContext = _viewModel.DRATEDEXPlacementCell
            };
            _container.Children.Add(drateDexPlacementCell);

            var audioQualityCell = new CommandActionCell
            {
                BindingContext = _viewModel.AudioQuality
            };
            _container.Children.Add(audioQualityCell);
        }

        /// <summary>
        /// Like playback, the volume header has no visibility binding. Default and maximum volume
        /// use FloatingSlider while balance uses SettingSlider, and each slider takes its own view
        /// model as BindingContext.
        /// </summary>
        private void SetupVolume()
        {
            var volumeHeader = new SectionHeaderView();
            volumeHeader.SetBinding(SectionHeaderView.SubTitleProperty, nameof(_viewModel.VolumeTitle));
            _container.Children.Add(volumeHeader);

            var defaultVolumeSlider = new FloatingSlider
            {
                BindingContext = _viewModel.DefaultVolumeSliderViewModel
            };
            _container.Children.Add(defaultVolumeSlider);

            var maxVolumeSlider = new FloatingSlider
            {
                BindingContext = _viewModel.MaxVolumeSliderViewModel
            };
            _container.Children.Add(maxVolumeSlider);

            var balanceSlider = new SettingSlider
            {
                BindingContext = _viewModel.BalanceSliderViewModel
            };
            _container.Children.Add(balanceSlider);
        }

        /// <summary>
        /// The header hides when EqualizerVisible is false, but the treble and bass sliders get no
        /// visibility binding from this method.
        /// </summary>
        private void SetupEqualizer()
        {
            var equalizerHeader = new SectionHeaderView();
            equalizerHeader.SetBinding(SectionHeaderView.SubTitleProperty, nameof(_viewModel.EqualizerTitle));
            equalizerHeader.SetBinding(VisualElement.IsVisibleProperty, nameof(_viewModel.EqualizerVisible));
            _container.Children.Add(equalizerHeader);

            var treble = new SettingSlider
            {
                BindingContext = _viewModel.TrebleSliderViewModel
            };
            _container.Children.Add(treble);

            var bass = new SettingSlider
            {
                BindingContext = _viewModel.BassSliderViewModel
            };
            _container.Children.Add(bass);

        }

        /// <summary>
        /// Each multiroom switch is followed by a description tied to that switch's visibility, as
        /// in the playback section. The latency row has no description.
        /// </summary>
        private void SetupMultiroom()
        {
            var multiroomHeader = new SectionHeaderView();
            multiroomHeader.SetBinding(SectionHeaderView.SubTitleProperty, nameof(_viewModel.MultiroomTitle));
            multiroomHeader.SetBinding(VisualElement.IsVisibleProperty, nameof(_viewModel.MultiroomVisible));
            _container.Children.Add(multiroomHeader);

            var allowMultiroomCell = new SwitchActionCell
            {
                BindingContext = _viewModel.AllowMultiroom
            };
            _container.Children.Add(allowMultiroomCell);

            var allowMultiroomDescription = new DescriptionView();
            allowMultiroomDescription.SetBinding(Label.TextProperty, nameof(_viewModel.AllowMultiroomDescription));
            // The source here is allowMultiroomCell rather than the page model, so visibility
            // follows that row's IsVisible and not a view-model flag.
            allowMultiroomDescription.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(VisualElement.IsVisible), source: allowMultiroomCell));
            _container.Children.Add(allowMultiroomDescription);

            var allowAirPlayInMultiroomCell = new SwitchActionCell
            {
                BindingContext = _viewModel.AllowAirplayInMultiroom
            };
            _container.Children.Add(allowAirPlayInMultiroomCell);

            var allowAirplayMultiroomDescription = new DescriptionView();
            allowAirplayMultiroomDescription.SetBinding(Label.TextProperty, nameof(_viewModel.AllowAirplayMultiroomDescription));
            allowAirplayMultiroomDescription.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(VisualElement.IsVisible), source: allowAirPlayInMultiroomCell));
            _container.Children.Add(allowAirplayMultiroomDescription);

            var multiroomLatencyCell = new CommandActionCell()
            {
                BindingContext = _viewModel.MultiroomLatencyCell
            };
            _container.Children.Add(multiroomLatencyCell);
        }
    }
}
