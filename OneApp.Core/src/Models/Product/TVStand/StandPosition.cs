/*
 * Named stand position at an angle. A null id becomes Guid.Empty, so Id itself is never null.
 */
using System;

namespace OneApp.Core.Models.Product.TVStand;

public class StandPosition(Guid? id, float angle, string friendlyName)
{
    public Guid Id { get; } = id ?? Guid.Empty;

    public float Angle { get; } = angle;

    public string FriendlyName { get; } = friendlyName;
}
