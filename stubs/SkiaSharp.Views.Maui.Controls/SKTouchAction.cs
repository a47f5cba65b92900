// Stand-in for SkiaSharp.Views.Maui (not served): the kinds of touch a canvas view reports.
namespace SkiaSharp.Views.Maui;

public enum SKTouchAction
{
    Pressed,
    Moved,
    Released,
    Cancelled,
    Exited
}
