namespace OneApp.SharedPortableAudio.Models.Power;

/// <summary>
/// This set of bytes state the power status of the different CPUs and the accessories.
/// </summary>
public enum PowerStatus : byte
{
    /// <summary>
    /// Byte values are read from the device as they are, so they must not be renumbered.
    /// </summary>
    CompletelyOff = 0,
    On,
    [Obsolete]
    StandbyLow = 2,
    [Obsolete]
    StandbyHigh = 3,
    /// <summary>
    /// Written by the app to keep the product from powering down; the next free code.
    /// </summary>
    AlwaysOn = 4,
    /// <summary>
    /// 255 marks a power status that is not defined for a CPU or accessory.
    /// </summary>
    NotDefined = 255
}
