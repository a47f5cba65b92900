/*
 * Shows an icon as a glyph of the RalvinexIcons font inside a Label. Setting FontImage maps the
 * enum, through FontImageHelper, to its glyph text and to a readable accessibility description.
 * ClickCommand drives a tap gesture and, on Android, an accessibility action.
 */
using System.Windows.Input;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Core.Models.FontImage;

namespace OneApp.Controls.Views.General;

public class FontImageView : Label
{
    private TapGestureRecognizer _tapGesture = new ();

    public FontImageView()
    {
        // Disabling auto-scaling keeps the glyph at size 24 whatever the user's text-size setting
        // is.
        FontAutoScalingEnabled = false;
        FontFamily = "RalvinexIcons";
        FontSize = 24d;

        GestureRecognizers.Add(_tapGesture);
    }

    public ICommand ClickCommand
    {
        set
        {
            _tapGesture.Command = value;

            if (value != null)
            {
                AccessibilityHelper.SetAndroidAction(this, () =>
                {
                    if (value.CanExecute(null))
                        value.Execute(null);
                });
            }
        }
    }

    /// <summary>
    /// The property type is nullable with a null default. OnFontImageChanged acts only when the new
    /// value is a FontImageEnum, so setting null leaves the current glyph and description in place.
    /// </summary>
    public static readonly BindableProperty FontImageProperty = BindableProperty.Create(nameof(FontImage), typeof(FontImageEnum?), typeof(FontImageView), default(FontImageEnum?), BindingMode.OneWay, null, OnFontImageChanged);

    public FontImageEnum FontImage
    {
        get => (FontImageEnum)GetValue(FontImageProperty);
        set => SetValue(FontImageProperty, value);
    }

    private static void OnFontImageChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is FontImageView fontImageView && newValue is FontImageEnum fontImageEnum)
        {
            fontImageView.Text = FontImageHelper.GetImageString(fontImageEnum);
            AccessibilityHelper.SetDescription(fontImageView, FontImageHelper.GetReadableFontImageString(fontImageEnum));
        }
    }
}
