// Stand-in for SkiaSharp.Views.Maui.Controls (not served): a view its subclasses and PaintSurface
// handlers draw on with SkiaSharp. InvalidateSurface paints into a real raster SKSurface of the
// view's size (one canvas pixel per unit), on the view's dispatcher when it has one, else at once;
// a view without a size yet is painted when it gets one. Touches come from the platform, which
// this machine lacks; OnTouch passes them to the Touch handlers.
using Microsoft.Maui.Controls;
using Microsoft.Maui.Dispatching;
using SkiaSharp;

namespace SkiaSharp.Views.Maui.Controls;

public class SKCanvasView : View
{
    private bool _paintQueued;

    public event EventHandler<SKPaintSurfaceEventArgs>? PaintSurface;

    public event EventHandler<SKTouchEventArgs>? Touch;

    public bool EnableTouchEvents { get; set; }

    public void InvalidateSurface()
    {
        var dispatcher = FindDispatcher();
        if (dispatcher is null)
        {
            Paint();
            return;
        }

        if (_paintQueued)
        {
            return;
        }

        _paintQueued = true;
        dispatcher.Dispatch(() =>
        {
            _paintQueued = false;
            Paint();
        });
    }

    private IDispatcher? FindDispatcher()
    {
        try
        {
            return Dispatcher;
        }
        catch (InvalidOperationException)
        {
            // Neither this thread nor the application has a dispatcher.
            return null;
        }
    }

    protected virtual void OnPaintSurface(SKPaintSurfaceEventArgs e) => PaintSurface?.Invoke(this, e);

    protected virtual void OnTouch(SKTouchEventArgs e) => Touch?.Invoke(this, e);

    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);
        InvalidateSurface();
    }

    private void Paint()
    {
        var width = (int)Math.Ceiling(Width > 0 ? Width : WidthRequest);
        var height = (int)Math.Ceiling(Height > 0 ? Height : HeightRequest);
        if (width <= 0 || height <= 0)
        {
            return;
        }

        var info = new SKImageInfo(width, height, SKImageInfo.PlatformColorType, SKAlphaType.Premul);
        using var surface = SKSurface.Create(info);
        if (surface is null)
        {
            return;
        }

        OnPaintSurface(new SKPaintSurfaceEventArgs(surface, info));
        surface.Flush();
    }
}
