/*
 * Lays a show/hide password label over a FormFieldView in one grid cell. Both children inherit the
 * grid's binding context, which must expose TogglePasswordCommand and ActionViewModel.IsPassword.
 * The label's text follows IsPassword, and both a tap and the Android accessibility action run the
 * toggle command.
 */
using CommunityToolkit.Maui.Converters;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Controls.Views.Labels;
using OneApp.Strings;

namespace OneApp.Controls.Views.ListItems.FormField;

/// <summary>
///     Sets up a form field view for passwords or else it behaves like <see cref="FormFieldView" />.
/// </summary>
public class FormPasswordView : Grid
{
    public FormPasswordView()
    {
        // The form field is added to cell (0,0) before the label, so the label sits on top of it,
        // pinned to the top right by its options and margin.
        var passwordView = new FormFieldView();

        // Action field
        this.Add(passwordView, row: 0, column: 0); // Needs to be first, otherwise learn-to-swipe doesnt work later

        // Then setup the show/hide button
        var showPasswordText = new B21Label
        {
            Margin = new Thickness(0, 16, 16, 0),
            HorizontalOptions = LayoutOptions.End,
            HorizontalTextAlignment = TextAlignment.End,
            VerticalOptions = LayoutOptions.Start,
        };

        var tapGestureRecognizer = new TapGestureRecognizer();
        tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, nameof(OneApp.Controls.ViewModels.FormField.FormPasswordViewModel.TogglePasswordCommand));

        showPasswordText.SetBinding(
            AccessibilityBehaviour.AndroidCommandProperty,
            nameof(OneApp.Controls.ViewModels.FormField.FormPasswordViewModel.TogglePasswordCommand));
        
        showPasswordText.GestureRecognizers.Add(tapGestureRecognizer);
        AccessibilityHelper.SetAccessibilityRole(showPasswordText, AccessibilityViewType.Button);

        // While IsPassword is true and the text is masked, the label offers "show"; once it is
        // false, it offers "hide".
        showPasswordText.SetBinding(
            Label.TextProperty,
            "ActionViewModel.IsPassword",
            BindingMode.OneWay,
            converter: new BoolToObjectConverter()
            {
                TrueObject = FeatureResources.ControlEditTextLayoutShowPassword,
                FalseObject = FeatureResources.ControlEditTextlayoutHidePassword
            });
        
        this.Add(showPasswordText, row: 0, column: 0);
    }
}
