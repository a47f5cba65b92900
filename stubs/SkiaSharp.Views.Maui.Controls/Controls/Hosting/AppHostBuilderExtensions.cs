// Stand-in for SkiaSharp.Views.Maui.Controls (not served): the builder extension the app's start
// calls. The real one registers the platform handlers that draw canvas views; there are none here,
// since SKCanvasView paints by itself.
using Microsoft.Maui.Hosting;

namespace SkiaSharp.Views.Maui.Controls.Hosting;

public static class AppHostBuilderExtensions
{
    public static MauiAppBuilder UseSkiaSharp(this MauiAppBuilder builder) => builder;
}
