/*
 * Immutable position, size and tier of one circle; the three-argument constructor sets TierLevel
 * to 3, and the four-argument one takes it from the caller.
 */
namespace OneApp.Core.Models.Common;

public class ConcentricCircleProperties
{
    public ConcentricCircleProperties(float x, float y, float size)
    {
        X = x;
        Y = y;
        Size = size;
        TierLevel = 3;
    }

    public ConcentricCircleProperties(float x, float y, float size, int tierLevel)
    {
        X = x;
        Y = y;
        Size = size;
        TierLevel = tierLevel;
    }

    public int TierLevel { get; }

    public float X { get; }

    public float Y { get; }

    public float Size { get; }
}
