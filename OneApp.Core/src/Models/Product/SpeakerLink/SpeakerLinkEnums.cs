namespace OneApp.Core.Models.Product.SpeakerLink;

/// <summary>
/// Describes the secondary speaker channel as index 
/// </summary>
public enum SpeakerLinkChannel
{
    /// <summary>
    /// Left is zero, so an unset channel reads as Left rather than None.
    /// </summary>
    Left,
    Right,
    All,

    /// <summary>
    /// Represents left,right or all of the secondary speakers.  
    /// Default speaker channel.
    /// Use the lowest unused index.
    /// Use all indexes if more than two are available.
    /// If no other is available use ALL
    /// Use when the product does NOT give the channel.
    /// </summary>
    Any,

    None,
    Center,
    Both,
    Mono,
    Unknown,
    NONE = None,
    // The stereo pair's channel page: the speaker on the left plays the left channel, the one on the right the right.
    Stereo = Left,
    RightRear = Right
}

public enum SpeakerLinkHealth
{
    Unknown,
    Good,
    Warning,
    Bad,
}

public enum SpeakerLinkNetworkMode
{
    Unknown,
    /// <summary>
    /// Ethernet covers every speaker in the group, including idle ones connected to the primary.
    /// </summary>
    Ethernet,// only ethernet for all of the speakers in the group, also for the ones that are not currently in use for anything, but connected to the primary speaker
    Wifi, // only wifi for all of the speakers in the group
    /// <summary>
    /// Hybrid means the group mixes connection types.
    /// </summary>
    Hybrid,// several connections are used in the group. Typically, ethernet for the speakers in use, and any wifi connected speakers.
    None
}

public enum SpeakerLinkRole
{
    /// <summary>
    /// None is zero, so an unset role reads as no link role.
    /// </summary>
    None,
    Primary,
    Secondary,
    Standalone
}

public enum SpeakerLinkType
{
    Unknown,
    Secondary,
    Standalone,
    Stereo,
    Surround,
    None
}
