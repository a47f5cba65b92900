using Android.Views;
using View = Android.Views.View;

namespace OneApp.Controls.Handlers;

/// <summary>
/// Outline of a native view as a rectangle over its whole size with rounded corners of the given
/// radius (in pixels); with ClipToOutline the view's content is clipped to it.
/// </summary>
public class CustomOutlineProvider : ViewOutlineProvider
{
    private readonly float _cornerRadius;

    public CustomOutlineProvider(double cornerRadius)
    {
        _cornerRadius = (float)cornerRadius;
    }

    public override void GetOutline(View view, Outline outline)
    {
        outline.SetRoundRect(0, 0, view.Width, view.Height, _cornerRadius);
    }
}
