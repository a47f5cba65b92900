/*
 * Displays an icon as a glyph from an icon font. Setting FontImage looks up the glyph string and a
 * readable description through FontImageHelper, then applies them to Text and to the accessibility
 * description. ClickCommand hands its command to one shared tap gesture and marks the label as a
 * button for accessibility. When the command is non-null, it also registers an Android
 * accessibility action that runs the same command.
 */
using System.Windows.Input;
using OneApp.Controls.Behaviors;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Controls.Views.Custom;
using OneApp.Core.Models.FontImage;
using OneApp.Styles;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;

namespace OneApp.Views.Labels;

/// <summary>
/// Represents a Label that shows itself as an image
/// </summary>
public class FontImageLabel : Label
{
    /// <summary>
    /// Created once and added in the constructor. ClickCommand only swaps its Command, so repeated
    /// sets never add more gestures.
    /// </summary>
    private TapGestureRecognizer _tapGesture = new TapGestureRecognizer();

    /// <summary>
    /// Initializes the font image label.
    /// </summary>
    public FontImageLabel()
    {
        // Auto scaling is off and the size is fixed at 24, so the glyph keeps one size whatever
        // the system font scale is.
        this.FontAutoScalingEnabled = false;
        this.FontFamily = "RalvinexIcons";
        this.FontSize = 24;

        GestureRecognizers.Add(_tapGesture);
    }

    /// <summary>
    /// Identifies the FontImage property.
    /// </summary>
    public static readonly BindableProperty FontImageProperty = BindableProperty.Create(
        nameof(FontImage),
        typeof(FontImageEnum?),
        typeof(FontImageLabel),
        null,
        propertyChanged: OnFontImageChanged, defaultBindingMode: BindingMode.TwoWay);

    /// <summary>
    /// Sets the click command.
    /// </summary>
    /// <value>
    /// The click command.
    /// </value>
    public ICommand ClickCommand
    {
        set
        {
            _tapGesture.Command = value;
            AccessibilityHelper.SetAccessibilityRole(this, AccessibilityViewType.Button);
            if (value != null)
            {
                AccessibilityHelper.SetAndroidAction(this, () =>
                {
                    // Mirrors the tap path: CanExecute is checked with a null parameter before the
                    // command runs.
                    if (value.CanExecute(null))
                    {
                        value.Execute(null);
                    }
                });
            }
        }
    }

    /// <summary>
    /// Gets or sets the image identifier.
    /// </summary>
    public FontImageEnum FontImage
    {
        get { return (FontImageEnum)GetValue(FontImageProperty); }
        set { SetValue(FontImageProperty, value); }
    }

    private static void OnFontImageChanged(BindableObject bindable, object oldValue, object newValue)
    {
        // Null or non-enum values fall through, leaving the previous Text and description in
        // place.
        if (bindable is FontImageLabel control && newValue is FontImageEnum v)
        {
            control.Text = FontImageHelper.GetImageString(v);
            AccessibilityHelper.SetDescription(control, FontImageHelper.GetReadableFontImageString(v));
        }
    }
}
