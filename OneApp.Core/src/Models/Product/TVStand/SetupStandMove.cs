/*
 * Immutable request to turn the stand by an angle in a direction.
 */
namespace OneApp.Core.Models.Product.TVStand;

public class SetupStandMove(float angle, SetupStandMoveDirection direction)
{
    public float Angle { get; } = angle;

    public SetupStandMoveDirection Direction { get; } = direction;
}
