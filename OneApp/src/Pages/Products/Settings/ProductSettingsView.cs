/*
 * Adds two stacked buttons below the list of the product settings page: a primary action and a
 * product removal action. Each button binds its text, command and visibility to the page model by
 * property name. The two use separate visibility flags, NeedPrimaryButton and ButtonsVisible, so
 * either can be hidden on its own.
 */
using Microsoft.Maui.Controls;
using OneApp.Controls.Views.Buttons;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.Products.Settings;

namespace OneApp.Pages.Products.Settings {
    public class ProductSettingsView : ListArchetype {
        readonly ProductSettingsViewModel _viewModel;

        public ProductSettingsView(ProductSettingsViewModel viewModel) : base(viewModel) {
            _viewModel = viewModel;

            SetupBottomButtons();
        }

        void SetupBottomButtons() {
            // The margin gives 20 above and 24 below the buttons, and Spacing 0 stacks them with
            // no gap between them.
            var bottomStack = new VerticalStackLayout { Margin = new Thickness(0, 20, 0, 24), Spacing = 0 };

            // BottomContent is set before the buttons exist; they are added to this same layout
            // object afterwards.
            BottomContent = bottomStack;

            // The primary button is added first, so it sits above the removal button.
            SetupPrimaryButton(bottomStack);
            SetupSecondaryButton(bottomStack);
        }

        void SetupPrimaryButton(VerticalStackLayout bottomStack) {
            var button = new SmallPrimaryButton();

            bottomStack.Children.Add(button);

            button.SetBinding(Button.TextProperty, nameof(ProductSettingsViewModel.PrimaryButtonContent));
            button.SetBinding(Button.CommandProperty, nameof(ProductSettingsViewModel.PrimaryActionCommand));
            button.SetBinding(VisualElement.IsVisibleProperty, nameof(ProductSettingsViewModel.NeedPrimaryButton));
        }

        void SetupSecondaryButton(VerticalStackLayout bottomStack) {
            var button = new SmallSecondaryButton();

            bottomStack.Children.Add(button);

            button.SetBinding(Button.TextProperty, nameof(ProductSettingsViewModel.RemoveProductButtonContent));
            button.SetBinding(Button.CommandProperty, nameof(ProductSettingsViewModel.RemoveProductCommand));
            // The removal button's visibility follows ButtonsVisible, not the flag that controls
            // the primary button.
            button.SetBinding(VisualElement.IsVisibleProperty, nameof(ProductSettingsViewModel.ButtonsVisible));
        }
    }
}
