/*
 * Stand move directions, numbered None 0 through Undefined 7.
 */
namespace OneApp.Core.Models.Product.TVStand;

public enum SetupStandMoveDirection
{
    None,
    Left,
    Right,
    ClockwiseEnd,
    CounterClockwiseEnd,
    North,
    South,
    Undefined
}
