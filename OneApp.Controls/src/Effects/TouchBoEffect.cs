/*
 * Carries touch events from an effect to shared code. Subscribers get an id, action type, local
 * location, screen position in dp and a contact flag for each touch.
 */
using System;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Platform;

namespace OneApp.Controls.Effects;

public class TouchBOEffect : RoutingEffect
{
    public event TouchBOActionEventHandler TouchAction;

    /// <summary>
    /// The element becomes the event sender. With no subscribers the call does nothing.
    /// </summary>
    public void OnTouchAction(Element element, TouchBOEventArgs args)
    { 
         TouchAction?.Invoke(element, args);
    }
}

/// <summary>
/// Immutable data for one touch event. The Id tells apart pointers that are touching at the same
/// time.
/// </summary>
public class TouchBOEventArgs : EventArgs
{
    public TouchBOEventArgs(long id, TouchBOActionType type, Point location, Point pointerScreenLocationAsDp, bool isInContact)
    {        
        Id = id;
        Type = type;
        Location = location;
        PointerScreenLocationAsDp = pointerScreenLocationAsDp;
        IsInContact = isInContact;
    }

    public long Id { get; }
    public TouchBOActionType Type { get; }
    public Point Location { get; }
    /// <summary>
    /// Screen position in device-independent units. VisualElementBoundsExtensions.IsBeingTouched
    /// compares this against an element's summed bounds.
    /// </summary>
    public Point PointerScreenLocationAsDp { get; }
    public bool IsInContact{ get; }

    /// <summary>
    /// Bounds are relative to the view's parent, so this is only meaningful when Location uses the
    /// parent's coordinate space.
    /// </summary>
    public bool IsThisViewInParentTouch(View view)
        => view.Bounds.Contains(this.Location);
}
