/*
 * Exposes a settable callback that returns a view's screen bounds in dp, or null when they are not
 * available.
 */
using System;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace OneApp.Controls.Effects;

public class ViewScreenBoundsEffect : RoutingEffect
{
    public Func<Rect?> GetScreenBoundsOnNativeCallbackAsDp { get; set; }
}
