// Stand-in for SkiaSharp.Views.Maui (not served): what a canvas view hands its painters: the
// surface to draw on and its size and format.
using SkiaSharp;

namespace SkiaSharp.Views.Maui;

public class SKPaintSurfaceEventArgs : EventArgs
{
    public SKPaintSurfaceEventArgs(SKSurface surface, SKImageInfo info)
    {
        Surface = surface;
        Info = info;
    }

    public SKSurface Surface { get; }

    public SKImageInfo Info { get; }
}
