/*
 * Builds a developer page that shows spatial audio status text and switches, all drawn from one
 * view model. The constructor passes the view model to the base class, then PrepareUI assembles a
 * vertical stack and sets it as Container. Three status labels bind their text by property name,
 * so they update through the binding context they inherit from the page. The snackbar view and
 * both switch cells each take a child view model from it as their own binding context.
 */
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Snackbars;
using OneApp.Layouts.Archetypes;
using OneApp.ViewModels.ProductControl.SoundControl;

namespace OneApp.Pages.Menu.Developer.Certification;

public class DeveloperSpatialAudioSettingsPage : ContentArchetype
{
    public DeveloperSpatialAudioSettingsPage(DeveloperSpatialAudioSettingsViewModel viewModel) : base(viewModel)
    {
        PrepareUI(viewModel);
    }

    private void PrepareUI(DeveloperSpatialAudioSettingsViewModel viewModel)
    {
        var stereoVirtualizerLabel = new B12Label
        {
            MaxLines = 0,
            Margin = new Thickness(SharedDimens.Spacing16, 0)
        };
        // The binding path is only the property name, so it resolves against whatever binding
        // context this label inherits from the page.
        stereoVirtualizerLabel.SetBinding(Label.TextProperty, nameof(DeveloperSpatialAudioSettingsViewModel
            .StereoVirtualizerStatusText));

        var dolbyAudioForWearablesLabel = new B12Label
        {
            MaxLines = 0,
            Margin = new Thickness(SharedDimens.Spacing16, 0)
        };
        dolbyAudioForWearablesLabel.SetBinding(Label.TextProperty, nameof(DeveloperSpatialAudioSettingsViewModel
            .DolbyAudioForWearablesStatusText));

        var headTrackingLabel = new B12Label
        {
            MaxLines = 0,
            Margin = new Thickness(SharedDimens.Spacing16, 0)
        };
        headTrackingLabel.SetBinding(Label.TextProperty, nameof(DeveloperSpatialAudioSettingsViewModel.HeadTrackingStatusText));

        var container = new StackLayout
        {
            Spacing = SharedDimens.Spacing16,
            Margin = new Thickness(SharedDimens.Spacing16, 0),
            Children =
            {
                new H3Label
                {
                    // Read once, when the page is built: later changes to DAX3StatusText do not
                    // reach this heading, unlike the bound labels below.
                    Text = viewModel.DAX3StatusText,
                    MaxLines = 0,
                    Margin = new Thickness(SharedDimens.Spacing16, 0)
                },
                new MelteFenSnackbarView
                {
                    BindingContext = viewModel.AtmosCardViewModel
                },
                stereoVirtualizerLabel,
                dolbyAudioForWearablesLabel,
                headTrackingLabel,
                new SwitchActionCell
                {
                    BindingContext = viewModel.DolbyAudioForWearablesSwitchViewModel
                },
                new SwitchActionCell
                {
                    BindingContext = viewModel.HeadTrackingSwitchViewModel
                }
            }
        };

        // The finished stack becomes the page's Container only after all children are added.
        Container = container;
    }
}
