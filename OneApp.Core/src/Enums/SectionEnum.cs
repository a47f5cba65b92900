namespace OneApp.Core.Enums;

/// <summary>
/// The side of a headset a group of gesture controls belongs to. ChooseLeft and ChooseRight name
/// the same sides as Left and Right.
/// </summary>
public enum SectionEnum
{
    Undefined,
    Left,
    Right,
    ChooseLeft = Left,
    ChooseRight = Right
}
