using OneApp.Controls.Views.Labels;

namespace OneApp.Controls.Views.ListItems;

/// <summary>
/// Headline cell to be used in catalog and signpost
/// <para>
/// Introduced in product-app 2.0
/// API INTRODUCED: 2_0
/// </para>
/// </summary>
public class HeadlineView : H2Label
{
    public static readonly BindableProperty LowSpacingProperty = BindableProperty.Create(
        propertyName: nameof(LowSpacing),
        returnType: typeof(bool),
        declaringType: typeof(HeadlineView),
        defaultValue: false,
        defaultBindingMode: BindingMode.OneWay);

    private bool _usingTempMarginFix;

    public HeadlineView()
    {
        SetPaddingOrMargin();
    }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="HeadlineView"/> should have low spacing.
    /// </summary>
    public bool LowSpacing
    {
        get => (bool)GetValue(LowSpacingProperty);
        set => SetValue(LowSpacingProperty, value);
    }

    /// <summary>
    /// Moves the spacing from Padding to Margin. Once turned on, it stays on for this instance.
    /// </summary>
    public void SetUseTempMarginFix()
    {
        _usingTempMarginFix = true;
        SetPaddingOrMargin();
    }

    protected override void OnPropertyChanged(string? propertyName = null)
    {
        base.OnPropertyChanged(propertyName);
        // Reapplies the spacing so the mode set at construction or by SetUseTempMarginFix is kept.
        if (propertyName == nameof(LowSpacing))
        {
            SetPaddingOrMargin();
        }
    }

    private void SetPaddingOrMargin()
    {
        // Low spacing drops the bottom inset only: 16 on the left, top and right, 0 on the bottom.
        Thickness paddingValue = LowSpacing ? new(16, 16, 16, 0) : new(16);
        if (_usingTempMarginFix)
        {
            // Clears any padding set earlier so the spacing is not applied twice.
            Padding = 0;
            Margin = paddingValue;
        }
        else
        {
            Padding = paddingValue;
        }
    }
}
