/*
 * Left or right side of a speaker in stereo pair setup.
 */
namespace OneApp.PageModels.Features.ProductSetup.StereoPair;

public enum SpeakerSide
{
    Left,
    Right
}
