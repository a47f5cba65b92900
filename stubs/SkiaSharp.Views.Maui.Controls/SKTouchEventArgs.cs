// Stand-in for SkiaSharp.Views.Maui (not served): one touch on a canvas view: which finger, what
// happened, where (in canvas pixels); the handler sets Handled to keep receiving that finger.
using SkiaSharp;

namespace SkiaSharp.Views.Maui;

public class SKTouchEventArgs : EventArgs
{
    public SKTouchEventArgs(long id, SKTouchAction actionType, SKPoint location)
    {
        Id = id;
        ActionType = actionType;
        Location = location;
    }

    public long Id { get; }

    public SKTouchAction ActionType { get; }

    public SKPoint Location { get; }

    public bool Handled { get; set; }
}
