/*
 * App-side noise-control modes, where members from AncOnly onward are aliases sharing an earlier
 * member's value.
 */
namespace OneApp.Syrotec.Api.Anc;

public enum BaldwinAncTransparencyMode
{
    Transparency,
    Off,
    Anc,
    AdaptiveAnc,
    AncNA,
    VoiceCall,
    AncAndTransparencyOff,
    AncOnly = Anc,
    OwnVoice = VoiceCall,
    MaximumNoiseCancellation = Anc,
    Neutral = Off,
    Transparent = Transparency,
    NCOff = Off,
    NCOn = Anc
}
