/*
 * Gestures an earbud can detect, each tap kind split into right and left, with Unknown as 0.
 */
namespace OneApp.Play.Api.Gestures;

public enum HardwareUIPlayGesturesEnum
{
    Unknown,
    RightTap,
    LeftTap,
    RightHold,
    LeftHold,
    RightTapAndHold,
    LeftTapAndHold,
    RightDoubleTap,
    LeftDoubleTap,
    RightTripleTap,
    LeftTripleTap,
    Maestro_BothGestures,
}
