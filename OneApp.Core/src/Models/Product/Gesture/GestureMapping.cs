/*
 * Maps a gesture on a component in a context to an action, with a near-tap setting. Equality and
 * hash use only component, context and gesture. Two mappings that differ only in action or
 * near-tap setting are therefore equal, and a set or dictionary treats them as the same entry. The
 * With methods change this instance in place and return it, while CloneWith builds a new instance.
 */
using OneApp.Core.Models.Common;
using System;

namespace OneApp.Core.Models.Product.Gesture;

public class GestureMapping : Equatable<GestureMapping>
{
    public GestureMapping(GestureComponent buttonComponent, GestureType buttonGesture, GestureContext buttonContext, GestureAction buttonAction = GestureAction.Unknown, NearTapDetectionSetting nearTapSetting = NearTapDetectionSetting.None)
    {
        Component = buttonComponent;
        Gesture = buttonGesture;
        Context = buttonContext;
        Action = buttonAction;
        NearTapSetting = nearTapSetting;
    }

    public GestureComponent Component { get; }

    public GestureType Gesture { get; }

    public GestureContext Context { get; }

    public GestureAction Action { get; private set; }

    public NearTapDetectionSetting NearTapSetting { get; private set; }

    /// <summary>
    /// Changes this instance rather than copying it; a mapping already used as a key keeps its
    /// hash, since NearTapSetting is not part of it.
    /// </summary>
    public GestureMapping WithNearTapSetting(NearTapDetectionSetting setting)
    {
        NearTapSetting = setting;
        return this;
    }

    public GestureMapping WithAction(GestureAction newAction)
    {
        Action = newAction;
        return this;
    }

    /// <summary>
    /// Each argument left null falls back to the original's value, and the near-tap setting is
    /// always copied. Example: CloneWith(m, action: a) keeps m's gesture and context and sets
    /// action a.
    /// </summary>
    public static GestureMapping CloneWith(GestureMapping original, GestureType? gesture = null, GestureContext? context = null, GestureAction? action = null)
    {
        return new GestureMapping(original.Component, gesture ?? original.Gesture, context ?? original.Context, action ?? original.Action, original.NearTapSetting);
    }

    public override string ToString()
    {
        return $"{Component}-{Gesture}-{Context}-{Action}";
    }

    public override bool Equals(GestureMapping other)
    {
        if (other is null)
        {
            return false;
        }

        // Action and NearTapSetting are deliberately left out of the comparison.
        return other.Component == Component && other.Context == Context && other.Gesture == Gesture;
    }

    public override int GetHashCode()
    {
        return GetHashCode(Component, Context, Gesture);
    }
}
