/*
 * Value type holding the stand's current angle and an optional target angle.
 */
namespace OneApp.Core.Models.Product.TVStand;

public struct StandAngles(float current, float? target = null)
{
    public float CurrentAngle { get; } = current;
    public float? TargetAngle { get; } = target;
}
