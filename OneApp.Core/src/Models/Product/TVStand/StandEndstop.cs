/*
 * One end stop with an optional id and a direction; only its angle can change after construction.
 */
using System;

namespace OneApp.Core.Models.Product.TVStand;

public class StandEndstop(Guid? id, float angle, StandEndstopDirection direction)
{
    public Guid? Id { get; } = id;
    public float Angle { get; set; } = angle;
    public StandEndstopDirection Direction { get; } = direction;
}
