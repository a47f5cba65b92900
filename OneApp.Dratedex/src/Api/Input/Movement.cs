using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Input;

/// <summary>
/// A pointer movement or scroll, in steps along each axis.
/// </summary>
public class Movement
{
    public Movement(int deltaX, int deltaY)
    {
        DeltaX = deltaX;
        DeltaY = deltaY;
    }

    [JsonPropertyName("x")]
    public int DeltaX { get; }

    [JsonPropertyName("y")]
    public int DeltaY { get; }
}
