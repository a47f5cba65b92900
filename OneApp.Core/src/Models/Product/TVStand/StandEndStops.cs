/*
 * Holds the stand's two end stops, one for each rotation direction.
 */
namespace OneApp.Core.Models.Product.TVStand;

public class StandEndStops(StandEndstop clockWise, StandEndstop counterClockWise)
{
    public StandEndstop ClockWise { get; } = clockWise;

    public StandEndstop CounterClockWise { get;} = counterClockWise;
}
