namespace OneApp.Core.Models.Product.TVStand;

public enum StandEndstopDirection
{
    /// <summary>
    /// The two directions swap which angle, 0 or 180 degrees, counts as left and right.
    /// </summary>
    CounterClockWise = 0, // vision engine (tuned) -> swivel positions are 'left' (0[deg]) and 'right' (180[deg])
    ClockWise = 1, // vision engine (tuned) -> swivel positions are 'left' (180[deg]) and 'right' (0[deg])
}
