namespace OneApp.Core.Enums.Sheets;

/// <summary>
/// The introduction sheets the app shows once.
/// </summary>
public enum IntroductionSheetEnum
{
    Longpress,
    NewHomeScreenExperience,
    DigitalPowerLink,
    HomesData
}
