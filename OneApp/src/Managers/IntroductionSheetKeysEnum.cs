namespace OneApp.Managers;

/// <summary>
/// Storage keys of the introduction sheets' shown-state: the member names are the keys
/// IntroductionSheetManager stores under, so they must not be renamed.
/// </summary>
public enum IntroductionSheetKeysEnum
{
    HomesData,
    LongpressShown,
    NewHomeScreenExperienceShown,
    DPLShown
}
