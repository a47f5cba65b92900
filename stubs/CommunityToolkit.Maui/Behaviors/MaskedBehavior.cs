// Stand-in for CommunityToolkit.Maui (not served): formats an input view's text by a mask as it is
// typed. In the mask each 'X' takes the next typed character; any other character is a literal
// inserted where it stands (e.g. "XXX-XXX" turns "123456" into "123-456").
using Microsoft.Maui.Controls;

namespace CommunityToolkit.Maui.Behaviors;

public class MaskedBehavior : BaseBehavior<InputView>
{
    private const char UnmaskedCharacter = 'X';

    public static readonly BindableProperty MaskProperty =
        BindableProperty.Create(nameof(Mask), typeof(string), typeof(MaskedBehavior), propertyChanged: OnMaskChanged);

    private bool _applying;

    public string? Mask
    {
        get => (string?)GetValue(MaskProperty);
        set => SetValue(MaskProperty, value);
    }

    protected override void OnAttachedTo(InputView bindable)
    {
        base.OnAttachedTo(bindable);
        bindable.TextChanged += OnTextChanged;
        ApplyMask();
    }

    protected override void OnDetachingFrom(InputView bindable)
    {
        bindable.TextChanged -= OnTextChanged;
        base.OnDetachingFrom(bindable);
    }

    private static void OnMaskChanged(BindableObject bindable, object oldValue, object newValue) =>
        ((MaskedBehavior)bindable).ApplyMask();

    private void OnTextChanged(object? sender, TextChangedEventArgs e) => ApplyMask();

    private void ApplyMask()
    {
        var view = View;
        var mask = Mask;
        if (_applying || view is null || string.IsNullOrEmpty(mask) || string.IsNullOrEmpty(view.Text))
        {
            return;
        }

        var masked = Format(view.Text, mask);
        if (masked == view.Text)
        {
            return;
        }

        _applying = true;
        try
        {
            view.Text = masked;
        }
        finally
        {
            _applying = false;
        }
    }

    private static string Format(string text, string mask)
    {
        var literals = mask.Where(c => c != UnmaskedCharacter).ToHashSet();
        var typed = new Queue<char>(text.Where(c => !literals.Contains(c)));
        var result = new System.Text.StringBuilder(mask.Length);

        foreach (var maskChar in mask)
        {
            if (typed.Count == 0)
            {
                break;
            }

            result.Append(maskChar == UnmaskedCharacter ? typed.Dequeue() : maskChar);
        }

        return result.ToString();
    }
}
