/*
 * A fixed setup page that stacks two rows with no gap between them: a command cell for the bracket
 * type and a switch cell for local volume. Each cell takes its own sub-view-model from the page
 * model as its binding context.
 */
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.ProductControl.SoundControl;
using Microsoft.Maui.Controls;
using OneApp.Controls;

namespace OneApp.Pages.ProductSetup.Sound
{
    public class EdgeSoundSensitivityPage : FixedArchetype
    {
        private EdgeSoundSensitivityPageModel _viewModel;

        public EdgeSoundSensitivityPage(EdgeSoundSensitivityPageModel viewModel) : base(viewModel)
        {
            _viewModel = viewModel;
            // This must run after _viewModel is set, because SetupDesign reads BracketTypeCell and
            // LocalVolumeCell from it. The cells keep whatever objects those properties return at
            // this moment, since BindingContext is assigned directly and not bound.
            SetupDesign();
        }

        private void SetupDesign()
        {
            var container = new StackLayout
            {
                Spacing = 0,
                Children =
                {
                    new CommandActionCell { BindingContext = _viewModel.BracketTypeCell },
                    new SwitchActionCell { BindingContext = _viewModel.LocalVolumeCell },
                }
            };

            Container = container;
        }
    }
}
