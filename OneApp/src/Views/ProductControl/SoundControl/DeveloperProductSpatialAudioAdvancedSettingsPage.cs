/*
 * Builds a developer settings page for spatial audio as one vertical stack. Children appear in the
 * order they are added: four sliders, then a bound status label followed by its switch for spatial
 * equaliser, room compensation, HOP, stereo virtualizer and sample rate. Each control gets a child
 * view model from the page view model as binding context. The status labels bind by name to text
 * properties on the page's own context. The stereo virtualizer status label is shown on every
 * platform, but its switch is added only on iOS.
 */
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.Common;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Sliders;
using OneApp.Layouts.Archetypes;
using OneApp.ViewModels.ProductControl.SoundControl;

namespace OneApp.Views.ProductControl.SoundControl
{
    public class DeveloperProductSpatialAudioAdvancedSettingsPage : ContentArchetype
    {
        public DeveloperProductSpatialAudioAdvancedSettingsPage(DeveloperProductSpatialAudioAdvancedSettingsPageViewModel pageViewModel)
            : base(pageViewModel)
        {
            PrepareUI(pageViewModel);
        }

        private void PrepareUI(DeveloperProductSpatialAudioAdvancedSettingsPageViewModel pageViewModel)
        {
            // Children are separated by 16-unit gaps, and the margin insets the whole stack 16
            // units left and right with no vertical margin.
            var stackLayout = new StackLayout
            {
                Spacing = SharedDimens.Spacing16,
                Margin = new Thickness(SharedDimens.Spacing16, 0)
            };

            // Sliders appear top to bottom in this order: virtual speaker, virtual ear, center
            // reverb, reverb.
            stackLayout.Children.Add(new FloatingSlider
            {
                BindingContext = pageViewModel.VirtualSpeakerSliderViewModel
            });

            stackLayout.Children.Add(new FloatingSlider
            {
                BindingContext = pageViewModel.VirtualEarSliderViewModel
            });

            stackLayout.Children.Add(new FloatingSlider
            {
                BindingContext = pageViewModel.CenterReverbSliderViewModel
            });

            stackLayout.Children.Add(new FloatingSlider
            {
                BindingContext = pageViewModel.ReverbSliderViewModel
            });

            // Every status label uses the same MaxLines and margin settings. The two-value
            // Thickness(16, 0) used on some labels equals the four-value (16, 0, 16, 0) used here.
            var spatialEqualiserStatusLabel = new B12Label
            {
                MaxLines = 0,
                Margin = new Thickness(SharedDimens.Spacing16, 0, SharedDimens.Spacing16, 0)
            };
            spatialEqualiserStatusLabel.SetBinding(Label.TextProperty, nameof(pageViewModel.SpatialEqualiserStatusText));
            stackLayout.Children.Add(spatialEqualiserStatusLabel);

            stackLayout.Children.Add(new SwitchActionCell
            {
                BindingContext = pageViewModel.SpatialEqualiserSwitchViewModel
            });

            var roomCompensationStatusLabel = new B12Label
            {
                MaxLines = 0,
                Margin = new Thickness(SharedDimens.Spacing16, 0, SharedDimens.Spacing16, 0)
            };
            roomCompensationStatusLabel.SetBinding(Label.TextProperty, nameof(pageViewModel.RoomCompensationStatusText));
            stackLayout.Children.Add(roomCompensationStatusLabel);
            
            stackLayout.Children.Add(new SwitchActionCell
            {
                BindingContext = pageViewModel.RoomCompensationSwitchViewModel
            });

            var enableHOPStatusLabel = new B12Label
            {
                MaxLines = 0,
                Margin = new Thickness(SharedDimens.Spacing16, 0)
            };
            enableHOPStatusLabel.SetBinding(Label.TextProperty, nameof(pageViewModel.EnableHOPStatusText));
            stackLayout.Children.Add(enableHOPStatusLabel);
            stackLayout.Children.Add(new SwitchActionCell
            {
                BindingContext = pageViewModel.EnableHOPViewModel
            });

            var stereoVirtualizerStatusLabel = new B12Label
            {
                MaxLines = 0,
                Margin = new Thickness(SharedDimens.Spacing16, 0, SharedDimens.Spacing16, 0)
            };
            stereoVirtualizerStatusLabel.SetBinding(Label.TextProperty, nameof(pageViewModel.StereoVirtualizerStatusText));
            stackLayout.Children.Add(stereoVirtualizerStatusLabel);

            // The force-stereo-virtualizer switch is added only on iOS. On other platforms, the
            // stereo virtualizer status label is followed directly by the sample-rate status
            // label.
            if(Device.RuntimePlatform == Device.iOS)
                stackLayout.Children.Add(new SwitchActionCell
                {
                    BindingContext = pageViewModel.ForceStereoVirtualizerViewModel
                });

            var sampleRateIs96StatusLabel = new B12Label
            {
                MaxLines = 0,
                Margin = new Thickness(SharedDimens.Spacing16, 0)
            };
            sampleRateIs96StatusLabel.SetBinding(Label.TextProperty, nameof(pageViewModel.SampleRateIs96StatusText));
            stackLayout.Children.Add(sampleRateIs96StatusLabel);

            stackLayout.Children.Add(new SwitchActionCell
            {
                BindingContext = pageViewModel.SampleRate96SwitchViewModel
            });

            // Container is assigned only after all children are in place, so the page receives the
            // finished stack.
            Container = stackLayout;
        }
    }
}
