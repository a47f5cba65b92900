/*
 * Raises simple up/down touch events through a routing effect, each with an action type and x/y
 * coordinates.
 */
using System;
using Microsoft.Maui.Controls;

namespace OneApp.Controls.Effects;

public class TouchUpDownEffect : RoutingEffect
{
    public event TouchActionEventHandler TouchAction;

    /// <summary>
    /// The element becomes the event sender. With no subscribers the call does nothing.
    /// </summary>
    public void OnTouchAction(Element element, TouchUpDownEventArgs args)
    { 
         TouchAction?.Invoke(element, args);
    }
}

/// <summary>
/// Immutable payload; X and Y are stored exactly as the raiser passes them.
/// </summary>
public class TouchUpDownEventArgs : EventArgs
{
    public TouchUpDownEventArgs(TouchUpDownActionType type, double x, double y)
    {
        ActionType = type;
        this.X = x;
        this.Y = y;
    }

    public TouchUpDownActionType ActionType { get; }
    public double X { get; }
    public double Y { get; }
}
