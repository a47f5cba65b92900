/*
 * States a gesture mapping applies to; Maestro_Ready shares Music's value, 1.
 */
namespace OneApp.Play.Api.Gestures;

public enum HardwareUIPlayStatesEnum
{
    Unknown,
    Music,
    Call,
    SingleEarbud,
    Maestro_Ready = Music
}
