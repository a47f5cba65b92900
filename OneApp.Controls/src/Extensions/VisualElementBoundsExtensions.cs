/*
 * Computes element positions and placement for touch hit-testing and popups. Absolute bounds come
 * from adding up offsets along the parent chain. Screen bounds come from a ViewScreenBoundsEffect
 * attached on demand. A placement helper chooses a left or right edge, and below or above, from
 * the screen size in dp. A task helper waits until an element has a positive size.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;
using OneApp.Controls.Effects;
using OneApp.Extensions;

namespace OneApp.Controls.Extensions;

public static class VisualElementBoundsExtensions
{
    /// <summary>
    /// The element must have opacity above zero and be visible. Only Released touches count, so
    /// presses and moves always give false.
    /// </summary>
    public static bool IsBeingTouched(this VisualElement visualElement, TouchBOEventArgs args)
    {
        if (visualElement is { Opacity: > 0d, IsVisible: true }
            && args.Type is TouchBOActionType.Released)
        {
            return visualElement.GetAbsoluteBounds().Contains(args.PointerScreenLocationAsDp);
        }

        return false;
    }

    /// <summary>
    /// The radius is half the width, so it suits round or square elements.
    /// </summary>
    public static (double x, double y, double radius) GetCenterCoordinates(this VisualElement visualElement)
    {
        var bounds = visualElement.GetAbsoluteBounds();

        var x = bounds.X + (bounds.Width / 2);
        var y = bounds.Y + (bounds.Height / 2);

        return (x, y, bounds.Width / 2);
    }

    /// <summary>
    /// Adds each ancestor's X plus TranslationX, and Y plus TranslationY, until the first parent
    /// that is not a VisualElement. Scale and rotation are not applied. Width and height stay the
    /// element's own.
    /// </summary>
    private static Rect GetAbsoluteBounds(this VisualElement visualElement)
    {
        var x = visualElement.X + visualElement.TranslationX;
        var y = visualElement.Y + visualElement.TranslationY;
        var width = visualElement.Width;
        var height = visualElement.Height;

        var parent = visualElement.Parent;

        while (parent is VisualElement parentVisualElement)
        {
            x += parentVisualElement.X + parentVisualElement.TranslationX;
            y += parentVisualElement.Y + parentVisualElement.TranslationY;
            parent = parentVisualElement.Parent;
        }

        return new Rect(x, y, width, height);
    }

    /// <summary>
    /// Attaches the bounds effect the first time so that the bounds lookup below has an effect to
    /// read. When no bounds are available, Rect.Zero is returned.
    /// </summary>
    public static Rect GetViewRect(this VisualElement visualElement)
    {
        if (visualElement?.Effects.OfType<ViewScreenBoundsEffect>().Any() is false)
        {
            visualElement.Effects.Add(new ViewScreenBoundsEffect());
        }

        var bounds = visualElement.GetScreenBoundsFromEffect();

        if (bounds == null)
        {
            return Rect.Zero;
        }

        return bounds.Value;
    }

    public static (Point position, bool belowViewRect) GetBestPlacementPoint(this Rect origin, Rect relativeTo)
    {
        // Pixel size divided by density gives dp. For example, 1080 by 2400 px at density 3 is a
        // 360 by 800 dp screen.
        double screenWidth = DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density;
        double screenHeight = DeviceDisplay.MainDisplayInfo.Height / DeviceDisplay.MainDisplayInfo.Density;

        // On a 360 dp screen, an origin at X 20 and width 100 has centre 70, below 180, so the
        // result is left-aligned at 20. At X 250 its right edge (350) minus the placed width is
        // used, so the result is right-aligned.
        var x = origin.X + origin.Width/2 < screenWidth / 2
            ? origin.X
            : (origin.X + origin.Width) - relativeTo.Width;

        double y;
        bool below;

        // The point goes below the origin when the whole height fits on screen, otherwise above
        // it.
        if (origin.Y + origin.Height + relativeTo.Height <= screenHeight)
        {
            y = origin.Y + origin.Height;
            below = true;
        }
        else
        {
            y = origin.Y - relativeTo.Height;
            below = false;
        }

        // The point is shifted by relativeTo's own X and Y so that it is expressed relative to
        // that rectangle.
        return (new Point(x - relativeTo.X, y - relativeTo.Y), below);
    }

    /// <summary>
    /// Returns a completed task when the element already has a positive width and height. Otherwise
    /// the task stays pending until SizeChanged reports one, with no timeout.
    /// </summary>
    public static Task EnsureMeasured(this VisualElement element)
    {
        if (element is not null && element.Width > 0 && element.Height > 0)
            return Task.CompletedTask;

        var tcs = new TaskCompletionSource<bool>();

        void handler(object s, EventArgs e)
        {
            if (element.Width > 0 && element.Height > 0)
            {
                // The handler removes itself once it has succeeded, so the element does not keep
                // it alive, and TrySetResult tolerates a repeated call.
                element.SizeChanged -= handler;
                tcs.TrySetResult(true);
            }
        }

        element.SizeChanged += handler;

        return tcs.Task;
    }
}
