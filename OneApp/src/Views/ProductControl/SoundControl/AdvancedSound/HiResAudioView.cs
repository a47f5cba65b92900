/*
 * Builds a Hi-Res Audio settings screen with a switch cell above a bound description, and sets
 * that stack as the page's Container during construction.
 */
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.ViewModels.ProductControl.SoundControl.AdvancedSound;

namespace OneApp.Views.ProductControl.SoundControl.AdvancedSound
{
    public class HiResAudioView : ContentArchetype
    {
        public HiResAudioView(HiResAudioViewModel viewModel)
            : base(viewModel)
        {
            PrepareUI(viewModel);
        }

        private void PrepareUI(HiResAudioViewModel viewModel)
        {
            // The switch cell gets its own child view model as binding context, so its bindings
            // resolve there rather than against the page's view model.
            var switchActionCell = new SwitchActionCell
            {
                BindingContext = viewModel.HiResAudioSwitchViewModel
            };

            var descriptionLabel = new DescriptionView();
            descriptionLabel.SetBinding(Label.TextProperty, nameof(viewModel.HiResAudioDescription));

            var stackLayout = new StackLayout();

            stackLayout.Children.Add(switchActionCell);
            stackLayout.Children.Add(descriptionLabel);

            Container = stackLayout;
        }

    }
}
