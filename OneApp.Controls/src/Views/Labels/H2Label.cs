/*
 * Applies the shared label style, exposes the label as a level-2 heading, and adds an
 * AutoSizeToFit bindable flag that defaults to false.
 */
using OneApp.Controls.Styles.Labels;

namespace OneApp.Controls.Views.Labels;

public class H2Label : LabelBase
{
    public bool AutoSizeToFit
    {
        get => (bool)GetValue(AutoSizeProperty);
        set => SetValue(AutoSizeProperty, value);
    }

    public H2Label()
    {
        LabelStyles.ApplyStyle(this);
        
        SemanticProperties.SetHeadingLevel(this, SemanticHeadingLevel.Level2);
    }

    /// <summary>
    /// The bindable name is AutoSizeToFit but the field is AutoSizeProperty, so code bindings must
    /// use this field.
    /// </summary>
    public static readonly BindableProperty AutoSizeProperty =
        BindableProperty.Create(nameof(AutoSizeToFit), typeof(bool), typeof(H2Label), false, BindingMode.TwoWay);
}
