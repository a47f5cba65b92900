/*
 * Stand types: None and Unknown are both -1, and Left is 3, Right 4.
 */
namespace OneApp.Core.Models.Product.TVStand;

public enum StandType
{
    None = -1,
    WallBracketLeft = 0,
    WallBracketRight = 1,
    FloorStand = 2,
    Unknown = None,
    Left = 3,
    Right
}
