namespace OneApp.Controls.Views.Sliders;

/// <summary>
/// Settings slider whose value text floats above the end of the filled track.
/// </summary>
public class FloatingSlider : SettingSlider
{
    protected override void SetupLayout()
    {
        base.SetupLayout();
        ValueView.HorizontalOptions = LayoutOptions.Start;
        Grid.SetColumn((BindableObject)ValueView, 0);
    }

    protected override void SetWidth()
    {
        base.SetWidth();
        ValueView.TranslationX = Math.Max(0, WidthPrValue * (Value - MinValue) - ValueView.Width);
    }
}
