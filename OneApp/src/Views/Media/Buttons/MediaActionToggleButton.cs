/*
 * Extends the action button so that, when the view model asks for it, the border background
 * follows the toggle state: yellow when toggled, the normal style colour otherwise.
 */
using CommunityToolkit.Maui.Converters;
using Microsoft.Maui.Controls;
using OneApp.Controls.Factory;
using OneApp.Styles;
using OneApp.ViewModels.Media.ActionButton;

namespace OneApp.Views.Media.Buttons
{
    public class MediaActionToggleButton : MediaActionButton
    {
        public MediaActionToggleButton(MediaActionToggleButtonViewModel viewModel)
            : base(viewModel)
        {
            // Without this flag the button keeps the fixed colour set by the base class.
            if (viewModel.ChangeBackgroundWhenToggled)
            {
                Content.SetBinding(VisualElement.BackgroundColorProperty, nameof(MediaActionToggleButtonViewModel.IsToggled), BindingMode.Default, new BoolToObjectConverter
                {
                    TrueObject = RalvinexColors.RalvinexYellow,
                    FalseObject = DefaultBackgroundColor,
                });
            }
        }
    }
}
