/*
 * Steps of the connected-speaker identification flow.
 */
namespace OneApp.PageModels.ConnectedSpeakers;

public enum IdentificationState
{
    Unknown,
    ChoosePrimaryType,
    ReadyForSoundTest,
    SoundPlayingNoneSelected,
    SoundPlayingSelected,
    SoundPlayingTwoSelected,
    SelectPrimary,
    SelectDaisyChain,
    Loading,
    PartiallyDone,
    Done,
    /// <summary>
    /// Has the same value as SoundPlayingTwoSelected, so the two names are interchangeable and
    /// cannot both be switch cases.
    /// </summary>
    SoundPlayingPrimarySelected = SoundPlayingTwoSelected
}
