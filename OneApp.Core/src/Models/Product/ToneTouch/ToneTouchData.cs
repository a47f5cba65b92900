using System.Collections.Generic;
using OneApp.Core.Models.Product.Configurations;

namespace OneApp.Core.Models.Product.ToneTouch;

/// <summary>
/// DefaultPresetName: This is the name set in CS.
/// Name:
/// X: Centimeters: [0;300]
/// Y: Centimeters: [0;300]
/// Z: Centimeters: [0;300]
/// Index: 0 is presets set by user, 1 is default presets, 2 is movement, -1 don't care.
/// Equalizer: Array of 15 integers
/// Direction of presets. Degrees:  [90;270]
/// Placement: Used when we need to control roomcompensation, not always headrest. (Wall, HBal ...
/// </summary>
public class ToneTouchData() : Updatable<ToneTouchData>
{
    /// <summary>
    /// Id is part of identity together with Index and Placement, so the same Id with another Index
    /// counts as a different preset.
    /// </summary>
    public string? Id { get; set; }

    public string? DefaultPresetName { get; set; }

    public string? Name { get; set; }

    public float X { get; set; }

    public float Y { get; set; }

    public float Z { get; set; }

    public int Index { get; set; }

    public List<int>? Equalizer { get; set; }

    public Configurations.DirectivityState Direction { get; set; }
    
    public RoomCompensationPlacement Placement { get; set; }

    /// <summary>
    /// The directions a preset is read under, as values of Direction.
    /// </summary>
    public static class DirectionName
    {
        public const Configurations.DirectivityState Static = Configurations.DirectivityState.Static;
        public const Configurations.DirectivityState Dynamic = Configurations.DirectivityState.Dynamic;
    }

    public static class DirectivityState
    {
        public const Configurations.DirectivityState Wide = Configurations.DirectivityState.Wide;
    }

    /// <summary>
    /// Equality ignores name, coordinates, equalizer and direction, so an edited preset still
    /// matches its stored copy.
    /// </summary>
    public override bool Equals(ToneTouchData other) =>
        Equals(other, o => Equals(Id, o.Id) && 
                           Equals(Index, o.Index) &&
                           Equals(Placement, o.Placement));

    public override int GetHashCode() =>
        GetHashCode(Id, Index, Placement);

    /// <summary>
    /// Leaves Id, DefaultPresetName and Placement untouched, so the identity fields other than
    /// Index stay local after a merge.
    /// </summary>
    protected override void Merge(ToneTouchData fromServer)
    {
        Index = fromServer.Index;
        Name = fromServer.Name;
        X = fromServer.X;
        Y = fromServer.Y;
        Z = fromServer.Z;
        Direction = fromServer.Direction;
        Equalizer = fromServer.Equalizer;

    }
}

/// <summary>
/// Wrapper holding the list of presets.
/// </summary>
public class ToneTouchList
{
    public List<ToneTouchData>? ToneTouchPresets { get; set; }
}
