/*
 * Immutable x and y offsets of a pan, set once in the constructor.
 */
namespace OneApp.Core.Models.Common;

public class PanType
{
    public PanType(float x, float y)
    {
        X = x;
        Y = y;
    }

    public float X { get; private set; }

    public float Y { get; private set; }
}
