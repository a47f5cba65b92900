/*
 * Builds an explanatory page about spatial audio. It starts with an intro text, then has sections
 * for virtualise, immersive, audio formats and head tracking, and ends with a learn-more button.
 * Section titles are bound by name, while body texts, the button text and the button command are
 * read from the view model once while building. The audio formats section lists five command
 * cells, each bound to its own cell view model.
 */
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.Common;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.ViewModels.ProductControl.SoundControl;

namespace OneApp.Views.ProductControl.SoundControl
{
    public class SpatialAudioInfoPage : ContentArchetype
    {
        private SpatialAudioInfoPageModel _viewModel;
        /// <summary>
        /// Initialized at its declaration, so the stack already exists when the constructor calls
        /// CreateDesign.
        /// </summary>
        private AppStackLayout _contentStack = new(StackOrientation.Vertical);

        public SpatialAudioInfoPage(SpatialAudioInfoPageModel viewModel) : base(viewModel)
        {
            _viewModel = viewModel;

            CreateDesign();
        }

        private void CreateDesign()
        {
            // Container is set before any child is added; later additions still show because the
            // same stack instance is displayed.
            Container = _contentStack;

            // Body texts are passed as values when built, so they show the view model's text at
            // that moment rather than later changes.
            _contentStack.Children.Add(new BodyTextView(_viewModel.Description));

            var virtualiseHeader = new SectionHeaderView();
            virtualiseHeader.SetBinding(SectionHeaderView.TitleProperty, nameof(_viewModel.Virtualise));
            _contentStack.Children.Add(virtualiseHeader);

            _contentStack.Children.Add(new BodyTextView(_viewModel.VirtualiseBody));

            var immersiveHeader = new SectionHeaderView();
            immersiveHeader.SetBinding(SectionHeaderView.TitleProperty, nameof(_viewModel.Immersive));
            _contentStack.Children.Add(immersiveHeader);

            _contentStack.Children.Add(new BodyTextView(_viewModel.ImmersiveBody));

            var audioFormatsHeader = new SectionHeaderView();
            audioFormatsHeader.SetBinding(SectionHeaderView.TitleProperty, nameof(_viewModel.AudioFormatsHeader));
            _contentStack.Children.Add(audioFormatsHeader);

            _contentStack.Children.Add(new CommandActionCell { BindingContext = _viewModel.TidalInBOAppCell });
            _contentStack.Children.Add(new CommandActionCell { BindingContext = _viewModel.TidaliOSAppCell });
            _contentStack.Children.Add(new CommandActionCell { BindingContext = _viewModel.TidalAndroidAppCell });
            _contentStack.Children.Add(new CommandActionCell { BindingContext = _viewModel.AppleMusiciOSCell });
            _contentStack.Children.Add(new CommandActionCell { BindingContext = _viewModel.AppleMusicAndroidCell });

            var headTrackingHeader = new SectionHeaderView();
            headTrackingHeader.SetBinding(SectionHeaderView.TitleProperty, nameof(_viewModel.HeadTracking));
            _contentStack.Children.Add(headTrackingHeader);

            _contentStack.Children.Add(new BodyTextView(_viewModel.HeadtrackingBody));

            // The margin leaves 20 units above and 32 below the button, with none at the sides.
            _contentStack.Children.Add(new SmallSecondaryButton
            {
                Text = _viewModel.LearnMoreText,
                Command = _viewModel.LearnMoreCommand,
                Margin = new Thickness(0, 20, 0, 32)
            });
        }

    }
}
